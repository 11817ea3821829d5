/*
 * Row shape for a file's signers: user id, login and full name, sign role, signing date and
 * signature type as a raw int. A Column attribute binds each property to a result column.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public class GetFileSignersOutputDto
    {
        [Column("_USER_ID")]
        public int UserId { get; set; }

        [Column("_USER_NAME")]
        public string UserName { get; set; }

        [Column("_USER_FULLNAME")]
        public string UserFullName { get; set; }

        [Column("_ROLE")]
        public string Role { get; set; }

        [Column("_DATE")]
        public DateTime Date { get; set; }

        [Column("_SIGN_TYPE")]
        public int SignType { get; set; }
    }
}
