/*
 * Carries one row linking a type id to a parent type id, with the type name, two int columns and
 * an optional icon held as raw bytes.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class CurrentBaseInfoMode61outputDto
{
    [Column("_ID_PARENT_TYPE")]
    public int IdParentType { get; set; }

    [Column("_ID_TYPE")]
    public int IdType { get; set; }

    [Column("_TYPENAME")]
    public string? TypeName { get; set; }

    [Column("_IS_ABSTRACT")]
    public int IsAbstract { get; set; }

    [Column("_DOCUMENT")]
    public int Document { get; set; }

    [Column("_ICON")]
    public byte[]? Icon { get; set; }
}
