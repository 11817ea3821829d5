/*
 * One type row: id, name and alias, an Inherited int, and an IsVersioning flag kept as a short.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class GetStateTypesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_ALIAS")]
    public string Alias { get; set; }

    [Column("_INHERITED")]
    public int Inherited { get; set; }

    [Column("_IS_VERSIONING")]
    public short IsVersioning { get; set; }

}
