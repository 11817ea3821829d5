/*
 * Signer row that reads the same six columns as the signer output DTOs. It renames the properties
 * to Login, SignRoleName and SignedDate, and types SignType as the SignTypes enum rather than an
 * int.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public sealed class SignerUserDto
    {
        [Column("_USER_ID")]
        public int Id { get; set; }

        [Column("_USER_NAME")]
        public string Login { get; set; }

        [Column("_USER_FULLNAME")]
        public string FullName { get; set; }

        [Column("_ROLE")]
        public string SignRoleName { get; set; }

        [Column("_DATE")]
        public DateTime SignedDate { get; set; }

        [Column("_SIGN_TYPE")]
        public SignTypes SignType { get; set; }
    }
}
