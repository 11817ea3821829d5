/*
 * Row shape for the mode-16 version query: a name plus a class id and class name. The legacy and
 * V3 forms match column for column and type for type.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;
public class GetInfoAboutVersionMode16OutputDto {
    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_CLASS_ID")]
    public int ClassId { get; set; }

    [Column("_CLASS")]
    public string Class { get; set; }
}

public class V3_GetInfoAboutVersionMode16OutputDto {
    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_CLASS_ID")]
    public int ClassId { get; set; }

    [Column("_CLASS")]
    public string Class { get; set; }
}
