/*
 * Sets fixed flags at construction: the public constructor combines InUse, Bit5 and HighWaterMark
 * and adds bit 0x40 when controller is true, while the private constructor keeps the flags it is
 * given.
 */
namespace ZennoNor.Gallalix
{
    public class ZennoNorGallalixDatabaseRecordcontrol : GallalixDatabaseRecordControl
    {
        # region Constructor
        public ZennoNorGallalixDatabaseRecordcontrol(bool controller)
            : base()
        {
            _flags = FlagFields.InUse | FlagFields.Bit5 | FlagFields.HighWaterMark;
            if (controller == true)
            {
                _flags = _flags | (FlagFields)0x40;
            }
        }

        private ZennoNorGallalixDatabaseRecordcontrol(FlagFields flags)
        {
            _flags = flags;
        }

        #endregion
    }
}
