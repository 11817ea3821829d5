/*
 * Two identical row shapes for the mode 16 version-info result each hold a name together with a
 * class id and class name. V3_GetInfoAboutVersionMode16OutputDto matches the first class column
 * for column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos
{
    public class GetInfoAboutVersionMode16OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_CLASS_ID")]
        public int ClassId { get; set; }
        [Column("_CLASS")]
        public string Class { get; set; }
    }

    public class V3_GetInfoAboutVersionMode16OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_CLASS_ID")]
        public int ClassId { get; set; }
        [Column("_CLASS")]
        public string Class { get; set; }
    }
}
