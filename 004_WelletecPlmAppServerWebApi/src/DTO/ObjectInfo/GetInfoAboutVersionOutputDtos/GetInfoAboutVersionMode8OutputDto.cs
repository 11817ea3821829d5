/*
 * Row shape for the mode-8 version query: a subject with access level, finish time, owner and
 * group flag. All of these use plain types, and the access level stays an int.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

public class GetInfoAboutVersionMode8OutputDto {
    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_FULLNAME")]
    public string FullName { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_FINISHTIME")]
    public DateTime FinishTime { get; set; }

    [Column("_OWNER")]
    public int Owner { get; set; }

    [Column("_IS_GROUP")]
    public int IsGroup { get; set; }
}
