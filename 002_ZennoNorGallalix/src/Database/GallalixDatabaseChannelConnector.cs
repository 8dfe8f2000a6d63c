using System;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Links;
using ZennoNor.Logging;
using ZennoNor.Gallalix.Reports;

namespace ZennoNor.Gallalix.Database
{
    #region DBRecordState Enum

    /// <summary>
    /// Read-request states of one record, from NONE through REQ_MADE to an outcome; REQ_VALIDATING
    /// covers a search that stopped at the maximum record count.
    /// </summary>
    public enum DBRecState
    {
        NONE = 0,                   // initial state
        REQ_MADE,                   // read record request was made
        REQ_COMPLETE,               // completed request (includes any internal retries)
        REQ_SUCCESS,                // completed request successfully
        REQ_FAIL,                   // failed to read the record
        REQ_VALIDATING,             // validating the links for a complete search terminated due to max record count reached
    };

    #endregion DBRecordState Enum

}
