/*
 * Carries one digital signature record: who signed and in what role, when, the sign type and
 * version, and certificate details including the raw certificate bytes.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class DigitalSignDto
    {
        [Column("_USER_NAME")]
        public string userName { get; set; }
        [Column("_USER_FULLNAME")]
        public string userFullname { get; set; }
        [Column("_ROLE")]
        public string role { get; set; }
        [Column("_DATE")]
        public DateTime date { get; set; }
        [Column("_SIGN_TYPE")]
        public int signType { get; set; }
        [Column("_SIGN_VERSION")]
        public int signVersion { get; set; }
        /// <summary>
        /// isValid and chainStatus are ints, not bools, so the values they take are set by whatever
        /// fills them.
        /// </summary>
        [Column("_IS_VALID")]
        public int isValid { get; set; }
        [Column("_ISSUER_NAME")]
        public string issuerName { get; set; }
        [Column("_SERIAL_NUMBER")]
        public string serialNumber { get; set; }
        /// <summary>
        /// date and validTo are non-nullable DateTime, so an unset value reads as
        /// DateTime.MinValue.
        /// </summary>
        [Column("_VALID_TO")]
        public DateTime validTo { get; set; }
        [Column("_CHAIN_STATUS")]
        public int chainStatus { get; set; }
        [Column("_CERTIFICATE")]
        public byte[] certificate { get; set; }
    }
}
