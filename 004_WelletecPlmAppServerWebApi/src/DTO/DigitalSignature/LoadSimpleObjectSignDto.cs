/*
 * Object counterpart of LoadSimpleFileSignDto with the same version, body and signer list, plus a
 * SkipByMarker flag. Its nested signer type has the same four fields as the file one but is a
 * separate class.
 */
using System;
using System.Collections.Generic;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public sealed class LoadSimpleObjectSignDto
    {
        public SignContentVersions SignVersion { get; set; }

        public byte[] SignBody { get; set; }

        public bool SkipByMarker { get; set; }

        public List<ObjectSignerForLoadDto> Signers { get; set; }

        public sealed class ObjectSignerForLoadDto
        {
            public string Login { get; set; }

            public string FullName { get; set; }

            public string SignRoleName { get; set; }

            public DateTime SignDate { get; set; }
        }
    }
}
