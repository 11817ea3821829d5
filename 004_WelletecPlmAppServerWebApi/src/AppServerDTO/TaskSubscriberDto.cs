/*
 * Holds one subscriber of a task as an id, short name, full name and trusted flag.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class TaskSubscriberDto
    {
        /// <summary>
        /// The id comes from _ID_SUBSCRIBER, not a generic _ID column.
        /// </summary>
        [Column("_ID_SUBSCRIBER")]
        public int id { get; set; }
        [Column("_SUBSCRIBER_NAME")]
        public string name { get; set; }
        [Column("_SUBSCRIBER_FULLNAME")]
        public string fullName { get; set; }
        [Column("_IS_TRUSTED")]
        public int isTrusted { get; set; }
    }
}
