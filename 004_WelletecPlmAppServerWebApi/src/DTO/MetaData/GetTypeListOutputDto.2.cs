/*
 * Holds one type row: id, type name, a nullable icon as raw bytes, and strings for attribute,
 * tool, extension, native and server names, ComObjectServer, default state and connection string.
 * Integer columns cover system, document, project, versions, create and state mapping.
 * GetTypeListExOutputDto repeats all of these columns and adds _NODE, so a change to a column
 * string here likely needs the same change there.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetTypeListOutputDto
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

    /// <summary>
    /// Like the other flag-like columns, NoVersions is kept as an int, so the value is not narrowed
    /// to true or false.
    /// </summary>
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
