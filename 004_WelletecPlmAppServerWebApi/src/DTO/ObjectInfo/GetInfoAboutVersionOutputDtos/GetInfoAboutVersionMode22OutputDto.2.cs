/*
 * Rows of the mode-22 version query listing privilege subjects with their access levels, owner and
 * type. The legacy class keeps access levels and subject type as raw int. The V3 class reads the
 * same columns as AccessLevels and ObjectPrivilegesSubjectTypes.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

public class GetInfoAboutVersionMode22OutputDto {
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_FULLNAME")]
    public string FullName { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_APPOINTEDACCESSLEVEL")]
    public int AppointedAccessLevel { get; set; }

    [Column("_OWNER")]
    public int Owner { get; set; }

    [Column("_TYPE")]
    public int Type { get; set; }
}

public class V3_GetInfoAboutVersionMode22OutputDto {
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_FULLNAME")]
    public string FullName { get; set; }

    /// <summary>
    /// Both _ACCESSLEVEL and _APPOINTEDACCESSLEVEL map to the same AccessLevels enum, so the two
    /// values compare directly.
    /// </summary>
    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }

    [Column("_APPOINTEDACCESSLEVEL")]
    public AccessLevels AppointedAccessLevel { get; set; }

    [Column("_OWNER")]
    public int Owner { get; set; }

    [Column("_TYPE")]
    public ObjectPrivilegesSubjectTypes Type { get; set; }
}
