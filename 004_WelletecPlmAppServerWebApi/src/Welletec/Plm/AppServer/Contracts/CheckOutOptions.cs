/*
 * Serializable flag set passed as the scope argument of ICheckOutContract.GetSavedObjects.
 */
using System;
using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts
{
    [DataContract]
    [Flags]
    public enum CheckOutOptions : int
    {
        [EnumMember]
        Default = 0,

        /// <summary>
        /// Bit value 1; Default (0) means no flag is set.
        /// </summary>
        [EnumMember]
        Through = 1,
    }
}
