/*
 * Signature rows for the mode-19 version query, each holding raw signature bytes with a type and a
 * version.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

public class GetInfoAboutVersionMode19OutputDto {
    [Column("_SIGN")]
    public byte[] Sign { get; set; }

    [Column("_SIGN_TYPE")]
    public int SignType { get; set; }

    [Column("_SIGN_VERSION")]
    public int SignVersion { get; set; }
}

public class V3_GetInfoAboutVersionMode19OutputDto {
    [Column("_SIGN")]
    public byte[] Sign { get; set; }

    /// <summary>
    /// V3 reads the same integer columns as enums; a C# enum property can still hold a number that
    /// has no named member.
    /// </summary>
    [Column("_SIGN_TYPE")]
    public SignTypes SignType { get; set; }

    [Column("_SIGN_VERSION")]
    public SignContentVersions SignVersion { get; set; }
}
