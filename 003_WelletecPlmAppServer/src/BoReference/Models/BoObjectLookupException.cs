/*
 * Exception for failed object lookups that passes its message to the base Exception.
 */
using System;

namespace Welletec.Plm.AppServer.BoReference.Models
{
    public class BoObjectLookupException : Exception
    {
        public BoObjectLookupException(string message) : base(message)
        {
        }
    }
}
