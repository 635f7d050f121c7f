/*
 * Holds one API reply as four settable values: a status string, a numeric result code, a payload
 * of any shape and a message text.
 */
using System.Net;

namespace Meldator.Api
{
    /// <summary>
    /// Make sure that any negative response code corresponds to a WebRequest Protocol Error that is explained in the
    /// documentation (CPresto/Resources/Presto-v2-ApiDocs.html).
    /// </summary>
    internal class CApiResponse
    {
        #region Data Definitions

        /// <summary>
        /// Error codes run one after another from 100_000 to 100_012, and 0 is kept for success.
        /// </summary>
        public enum ResponseCode
        {
            SUCCESS = 0,
            MISSING_PARAMETER = 100_000,
            INVALID_PARAMETER = 100_001,
            NOT_FOUND = 100_002,
            READ_FAILED = 100_003,
            WRITE_FAILED = 100_004,
            RENAME_FAILED = 100_005,
            ALREADY_EXISTS = 100_006,
            DELETE_FAILED = 100_007,
            SEQUENCE_ERROR = 100_008,
            NO_RESPONSE = 100_009,
            UNSPECIFIED_ERROR = 100_010,
            UPDATE_FAILED = 100_011,
            SQL_FAILED = 100_012,
        };

        #endregion

        #region Constructor

        /// <summary>
        /// A new reply starts with status "error", code SUCCESS, no data and an empty message, so
        /// whoever builds the reply sets Status and Code explicitly.
        /// </summary>
        public CApiResponse()
        {
            Status = "error";
            Code = ResponseCode.SUCCESS;
            Data = null;
            Message = "";
        }

        #endregion

        #region Accessors

        public string Status { get; set; }
        public ResponseCode Code { get; set; }
        /// <summary>
        /// Declared dynamic, so members of whatever payload is assigned are resolved only at run
        /// time.
        /// </summary>
        public dynamic Data { get; set; }
        public string Message { get; set; }

        #endregion
    }
}
