/*
 * Holds one subscriber row, with its id, name, optional full name and an int trusted flag, each
 * paired with its column through the Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetSubscribersOutputDto
    {
        [Column("_ID_SUBSCRIBER")]
        public int IdSubscriber { get; set; }

        [Column("_SUBSCRIBER_NAME")]
        public string SubscriberName { get; set; } = null!;

        [Column("_SUBSCRIBER_FULLNAME")]
        public string? SubscriberFullname { get; set; }

        [Column("_IS_TRUSTED")]
        public int IsTrusted { get; set; }
    }
}
