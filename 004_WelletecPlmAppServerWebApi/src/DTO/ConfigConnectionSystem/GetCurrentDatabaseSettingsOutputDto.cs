/*
 * Database setting row: the name and value as text, with _PARAMTYPE read into the
 * DatabaseSettingTypes enum alongside them.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigConnectionSystem;

public class GetCurrentDatabaseSettingsOutputDto
{
    [Column("_PARAMNAME")]
    public string Name { get; set; }
    
    [Column("_PARAMVALUE")]
    public string Value { get; set; }
    
    [Column("_PARAMTYPE")]
    public DatabaseSettingTypes Type { get; set; }
}
