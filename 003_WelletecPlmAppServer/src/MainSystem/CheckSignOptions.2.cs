/*
 * Flags for signature checking; ExportCert (1) and CheckStatus (2) combine as 3, and Default (0)
 * requests neither.
 */
using Welletec.Plm.AppServer.WebApi;
using Welletec.Plm.DbAccess;
using Welletec.Plm.DbAccess.Enums;
using Welletec.Plm.Signatures;
using System;
using System.Security.Cryptography.X509Certificates;

namespace Welletec.Plm.AppServer.MainSystem
{
    /// <summary>
    /// Опции проверки подписи
    /// </summary>
    [Flags]
    public enum CheckSignOptions
    {
        Default = 0x00,
        ExportCert = 0x01,
        CheckStatus = 0x02
    }
}
