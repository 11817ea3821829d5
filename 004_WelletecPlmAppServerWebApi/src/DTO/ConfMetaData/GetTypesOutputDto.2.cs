/*
 * One type definition: an id and a name, state and attribute strings, an alias and a description,
 * four short flags (Abstract, NoVersions, IsDocument and CanProject), raw icon bytes and a parent
 * id. The alias and description come from _ALIAS and _DESCRIPTION, not from the _TYPE_-prefixed
 * columns of the hierarchy row.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetTypesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_STATE")]
    public string State { get; set; }

    [Column("_ATTRIBUTE")]
    public string Attribute { get; set; }

    [Column("_ALIAS")]
    public string Alias { get; set; }

    [Column("_DESCRIPTION")]
    public string Description { get; set; }

    [Column("_ABSTRACT")]
    public short Abstract { get; set; }

    [Column("_NOVERSIONS")]
    public short NoVersions { get; set; }

    [Column("_ICON")]
    public byte[] Icon { get; set; }

    [Column("_IS_DOCUMENT")]
    public short IsDocument { get; set; }

    [Column("_CAN_PROJECT")]
    public short CanProject { get; set; }

    /// <summary>
    /// Parent type id as a plain int, in place of the TreeLevel that GetTypesHierarchyOutputDto
    /// carries.
    /// </summary>
    [Column("_ID_PARENT")]
    public int ParentId { get; set; }
}
