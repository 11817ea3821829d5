/*
 * Rows of the mode-23 version query. Each row is a privilege subject with four access-level
 * columns: current, default, maximum and appointed. Unlike mode 22, these rows have no owner
 * column. The V3 class turns all four levels into AccessLevels and the type into
 * ObjectPrivilegesSubjectTypes, where the legacy class keeps plain int.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

public class GetInfoAboutVersionMode23OutputDto {
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_FULLNAME")]
    public string FullName { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_DEFACCESSLEVEL")]
    public int DefAccessLevel { get; set; }

    [Column("_MAXACCESSLEVEL")]
    public int MaxAccessLevel { get; set; }

    [Column("_APPOINTEDACCESSLEVEL")]
    public int AppointedAccessLevel { get; set; }

    [Column("_TYPE")]
    public int Type { get; set; }
}

public class V3_GetInfoAboutVersionMode23OutputDto {
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_FULLNAME")]
    public string FullName { get; set; }

    /// <summary>
    /// Sharing one enum type across the four levels lets V3 callers compare, for example,
    /// AccessLevel against MaxAccessLevel without a cast.
    /// </summary>
    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }

    [Column("_DEFACCESSLEVEL")]
    public AccessLevels DefAccessLevel { get; set; }

    [Column("_MAXACCESSLEVEL")]
    public AccessLevels MaxAccessLevel { get; set; }

    [Column("_APPOINTEDACCESSLEVEL")]
    public AccessLevels AppointedAccessLevel { get; set; }

    [Column("_TYPE")]
    public ObjectPrivilegesSubjectTypes Type { get; set; }
}
