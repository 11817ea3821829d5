/*
 * Holds one extended type row: the same nineteen columns as GetTypeListOutputDto plus a string
 * _NODE column. Besides id, name and icon, it carries attribute name, default and list strings and
 * integer columns for system, document, project, versions, create and state mapping. It also
 * carries strings for tool, extension, native and server names, ComObjectServer, default state and
 * connection string.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetTypeListExOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_TYPENAME")]
    public string? TypeName { get; set; }

    [Column("_ICON")]
    public byte[]? Icon { get; set; }

    [Column("_ATTRNAME")]
    public string? AttrName { get; set; }

    [Column("_DEFAULT")]
    public string? Default { get; set; }

    [Column("_LIST")]
    public string? List { get; set; }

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

    /// <summary>
    /// This is the one column that GetTypeListOutputDto does not have.
    /// </summary>
    [Column("_NODE")]
    public string? Node { get; set; }
}
