/*
 * One node of the type tree: an id and a name, an alias and a description from the _TYPE_ALIAS and
 * _TYPE_DESCRIPTION columns, state and attribute strings, four short flags (Abstract, NoVersions,
 * IsDocument and CanProject), and raw icon bytes.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetTypesHierarchyOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_TYPE_ALIAS")]
    public string AliasType { get; set; }

    [Column("_TYPE_DESCRIPTION")]
    public string DescriptionType { get; set; }

    [Column("_STATE")]
    public string State { get; set; }

    [Column("_ATTRIBUTE")]
    public string Attribute { get; set; }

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
    /// Tree level as an int; unlike GetTypesOutputDto, this row carries no ParentId.
    /// </summary>
    [Column("_TREE_LEVEL")]
    public int TreeLevel { get; set; }
}
