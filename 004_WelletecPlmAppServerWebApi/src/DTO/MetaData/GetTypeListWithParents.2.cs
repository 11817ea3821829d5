/*
 * Holds one type row with its parent: id, name, state, attribute, alias, description, integer
 * abstract, versions, document and project columns, an icon as raw bytes, and nullable parent and
 * viewer ids. Unlike the other classes in this folder, its name has no OutputDto suffix.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetTypeListWithParents
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_STATE")]
    public string? State { get; set; }

    [Column("_ATTRIBUTE")]
    public string? Attribute { get; set; }

    [Column("_ALIAS")]
    public string? Alias { get; set; }

    [Column("_DESCRIPTION")]
    public string? Description { get; set; }

    [Column("_ABSTRACT")]
    public int Abstract { get; set; }

    [Column("_NOVERSIONS")]
    public int Noversions { get; set; }

    [Column("_ICON")]
    public byte[]? Icon { get; set; }

    [Column("_IS_DOCUMENT")]
    public int IsDocument { get; set; }

    [Column("_CAN_PROJECT")]
    public int CanProject { get; set; }

    /// <summary>
    /// These are the only properties here that use ColumnNullable with int?, so they can hold null
    /// where the other integer properties cannot.
    /// </summary>
    [ColumnNullable("_ID_PARENT")]
    public int? IdParent { get; set; }

    [ColumnNullable("_VIEWER_ID")]
    public int? ViewerId { get; set; }
}
