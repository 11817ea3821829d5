/*
 * One marker definition: id, name, an int marker type, a default value, a list string with an
 * OnlyListItems short, an alias and a description. The same _MARKERTYPE column appears on every
 * marker row DTO.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetMarkersOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_MARKERTYPE")]
    public int MarkerType { get; set; }

    [Column("_DEFAULT")]
    public string Default { get; set; }

    [Column("_LIST")]
    public string List { get; set; }

    [Column("_ONLYLISTITEMS")]
    public short OnlyListItems { get; set; }

    [Column("_ALIAS")]
    public string Alias { get; set; }

    [Column("_DESCRIPTION")]
    public string Description { get; set; }
}
