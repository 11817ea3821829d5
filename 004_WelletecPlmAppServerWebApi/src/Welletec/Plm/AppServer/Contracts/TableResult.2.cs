/*
 * Serializable holder for a single table cell value.
 */
using System;
using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts
{
    [DataContract]
    public class TableResult
    {
        /// <summary>
        /// Accepts only null, a string or a byte array; any other value, even a boxed int, throws
        /// ArgumentException.
        /// </summary>
        public TableResult(object value)
        {
            if (value == null || value is string || value is byte[])
            {
                Value = value;
                return;
            }
            throw new ArgumentException();
        }

        [DataMember]
        public object Value { get; set; }
    }
}
