using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Subscription
{
    /// <summary>
    /// Выходной DTO GetSubscribes.
    /// </summary>
    public class GetSubscribesOutputDto
    {
        /// <summary>
        /// Код события.
        /// </summary>
        [Column("_EVENTCODE")]
        public int EventCode { get; set; }

        /// <summary>
        /// Уведомлять по электронной почте.
        /// </summary>
        [Column("_EMAIL")]
        public int Email { get; set; }

        /// <summary>
        /// Уведомлять в системе.
        /// </summary>
        [Column("_NETSEND")]
        public int NetSend { get; set; }
    }
}
