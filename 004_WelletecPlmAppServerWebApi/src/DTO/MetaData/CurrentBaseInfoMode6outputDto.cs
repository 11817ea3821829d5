/*
 * Carries one wide row that describes a type together with one attribute and its tool and server
 * settings, each property tagged by a Column attribute. Its _TYPENAME, _ICON and _DOCUMENT columns
 * also occur in the Mode61 row, and its _DEFAULT, _LIST and _SYSTEM columns also occur in the
 * Mode8 attribute row.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class CurrentBaseInfoMode6outputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_TYPENAME")]
    public string? TypeName { get; set; }

    /// <summary>
    /// Kept as raw bytes, null until set.
    /// </summary>
    [Column("_ICON")]
    public byte[]? Icon { get; set; }

    [Column("_ATTRNAME")]
    public string? AttrName { get; set; }

    [Column("_DEFAULT")]
    public string? Default { get; set; }

    [Column("_LIST")]
    public string? List { get; set; }

    /// <summary>
    /// System, Document, CanBeProject, NoVersions, CanCreate and StateMapped are all ints, not
    /// bools, so callers compare numbers.
    /// </summary>
    [Column("_SYSTEM")]
    public int System { get; set; }

    [Column("_DOCUMENT")]
    public int Document { get; set; }

    [Column("_TOOL")]
    public string? Tool { get; set; }

    [Column("_CANBEPROJECT")]
    public int CanBeProject { get; set; }

    [Column("_NOVERSIONS")]
    public int NoVersions { get; set; }

    [Column("_EXTENSION")]
    public string? Extension { get; set; }

    [Column("_NATIVENAME")]
    public string? NativeName { get; set; }

    [Column("_SERVERNAME")]
    public string? ServerName { get; set; }

    [Column("_COMOBJECTSERVER")]
    public string? ComObjectServer { get; set; }

    [Column("_CANCREATE")]
    public int CanCreate { get; set; }

    [Column("_DEFAULTSTATE")]
    public string? DefaultState { get; set; }

    [Column("_CONNECTIONSTRING")]
    public string? ConnectionString { get; set; }

    [Column("_STATE_MAPPED")]
    public int StateMapped { get; set; }
}
