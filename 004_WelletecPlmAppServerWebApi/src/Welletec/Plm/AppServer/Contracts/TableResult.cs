/*
 * Data contract with one untyped Value. The parameterless constructor allows any value, while the
 * constructor taking a value accepts only null, a string or a byte array.
 */
using System;
using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts
{
    [DataContract]
    public class TableResult
    {
        public TableResult()
        {
        }

        public TableResult(object value)
        {
            // Any other type, for example an int, throws an ArgumentException with no message.
            if (value != null && !(value is string) && !(value is byte[]))
            {
                throw new ArgumentException();
            }

            this.Value = value;
        }

        [DataMember]
        public object Value { get; set; }
    }
}
