using System;

namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// The codes of the program's errors.
    /// </summary>
    public enum ExceptionCodes
    {
        CORDOVA_ERR_SYNC_CONFLICT_ENCOUNTERED
    }

    /// <summary>
    /// Data in the company file that the program cannot work with.
    /// </summary>
    public class HuxleyDataException : Exception
    {
        public HuxleyDataException(ExceptionCodes code, string message) : base(message)
        {
            Code = code;
        }

        public ExceptionCodes Code { get; }
    }
}
