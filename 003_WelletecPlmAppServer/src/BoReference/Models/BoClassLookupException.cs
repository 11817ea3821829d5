/*
 * Exception holding the class id that had no matching class source; it sets no message.
 */
using System;

namespace Welletec.Plm.AppServer.BoReference.Models
{
    public class BoClassLookupException : Exception
    {
        public string ClassId { get; }

        public BoClassLookupException(string classId)
        {
            ClassId = classId;
        }
    }
}
