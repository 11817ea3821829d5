/*
 * Payload for loading a simple file signature: content version, signature body and a signer list.
 * The nested type gives each signer's login, full name, sign role and signing date.
 */
using System;
using System.Collections.Generic;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature
{
    public sealed class LoadSimpleFileSignDto
    {
        public SignContentVersions SignVersion { get; set; }

        public byte[] SignBody { get; set; }

        public List<FileSignerForLoadDto> Signers { get; set; }

        public sealed class FileSignerForLoadDto
        {
            public string Login { get; set; }

            public string FullName { get; set; }

            public string SignRoleName { get; set; }

            public DateTime SignDate { get; set; }
        }
    }
}
