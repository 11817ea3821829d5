/*
 * One state definition: id, name, alias, description, raw icon bytes, a SaveHistory short flag,
 * and HasVersions, which is an int rather than a short.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetStatesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_ALIAS")]
    public string Alias { get; set; }

    [Column("_DESCRIPTION")]
    public string Description { get; set; }

    [Column("_ICON")]
    public byte[] Icon { get; set; }

    [Column("_SAVEHISTORY")]
    public short SaveHistory { get; set; }

    [Column("_HAS_VERSIONS")]
    public int HasVersions { get; set; }
}
