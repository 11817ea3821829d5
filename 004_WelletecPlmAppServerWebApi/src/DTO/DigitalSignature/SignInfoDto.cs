/*
 * Detailed signature row read through Column attributes. It holds the type, content version and
 * validity flag, the signer's login, full name and role, and the signing date. It also holds
 * certificate data: issuer, expiry, serial number, chain status and the raw body.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public sealed class SignInfoDto
    {
        [Column("_SIGN_TYPE")]
        public SignTypes SignType { get; set; }

        [Column("_SIGN_VERSION")]
        public SignContentVersions SignVersion { get; set; }

        [Column("_IS_VALID")]
        public bool IsValid { get; set; }

        [Column("_USER_NAME")]
        public string UserLogin { get; set; }

        [Column("_USER_FULLNAME")]
        public string UserFullName { get; set; }

        [Column("_ROLE")]
        public string SignRoleName { get; set; }

        [Column("_DATE")]
        public DateTime SignDate { get; set; }

        [Column("_ISSUER_NAME")]
        public string IssuerName { get; set; }

        /// <summary>
        /// ValidDate is the only nullable date here, so it can hold no expiry at all, while
        /// SignDate always holds a value.
        /// </summary>
        [Column("_VALID_TO")]
        public DateTime? ValidDate { get; set; }

        [Column("_SERIAL_NUMBER")]
        public string SerialNumber { get; set; }

        [Column("_CHAIN_STATUS")]
        public CertificateChainStatusFlags ChainStatus { get; set; }

        /// <summary>
        /// Тело сертификата.
        /// </summary>
        [Column("_CERTIFICATE")]
        public byte[] Certificate { get; set; }

    }
}
