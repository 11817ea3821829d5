/*
 * Exception that carries an integer error code next to its message; the code can be set only
 * through the constructor.
 */
using System;

namespace Welletec.Plm.AppServer.Common
{
    public class PdmException : Exception
    {
        public int ErrorCode { get; }
        
        public PdmException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }
    }
}
