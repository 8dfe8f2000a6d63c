/*
 * Pairs a database record with its link status, both fixed at construction, and lets the pair
 * stand in wherever a bare record is expected through an implicit conversion that hands back the
 * wrapped record.
 */
namespace ZennoNor.Gallalix.Database {
    public class DatabaseRecordInfo {
        /// <summary>
        /// The actual database record
        /// </summary>
        private GallalixDatabaseRecord _record;

        /// <summary>
        /// The status of the record there
        /// </summary>
        private LinkStatus _status;

        public DatabaseRecordInfo(GallalixDatabaseRecord record, LinkStatus status) {
            _record = record;
            _status = status;
        }

        public GallalixDatabaseRecord Record {
            get { return _record; }
        }

        public LinkStatus LinkStatus {
            get { return _status; }
        }

        /// <summary>
        /// The field is read directly, so converting a null instance throws NullReferenceException.
        /// </summary>
        public static implicit operator GallalixDatabaseRecord(DatabaseRecordInfo recordInfo)
        {
            return recordInfo._record;
        }
    }
}
