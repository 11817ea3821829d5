using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Табличный формат результата
    /// 0 - отправка сообщения об успешном изменении типа объекта<br></br>
    /// 1 - отправка сообщения об ошибке, которая произошла при изменения типа объекта
    /// </summary>
    public class ChangeTypeReportOutputDto
    {
        /// <summary>
        /// Mapped from _CODE into ChangeTypeOutputCodeEnum. Per the class note, 0 is success and 1
        /// is error, so the enum members have to keep those numbers.
        /// </summary>
        [Column("_CODE")]
        public ChangeTypeOutputCodeEnum Code { get; set; }

        [Column("_OLDVALUE")]
        public string OldValue { get; set; }

        [Column("_NEWVALUE")]
        public string NewValue { get; set; }

        [Column("_ID_VERSION")]
        public int VersionId { get; set; }

        [Column("_VERSION")]
        public string VersionNumber { get; set; }
    }
}
