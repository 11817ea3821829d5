using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for database servers. _CONNECTIONSTRING carries a full connection string, so the row
    /// should be handled with the care that value needs. _OPTIONS is read as a single int.
    /// </summary>
    internal class DtoCVI_GetBOServers
    {
        /// <summary>
        /// Id.
        /// </summary>
        [Column]
        public int _ID { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        [Column]
        public string _NAME { get; set; }

        /// <summary>
        /// ServerName.
        /// </summary>
        [Column]
        public string _SERVER_NAME { get; set; }

        /// <summary>
        /// ClientName.
        /// </summary>
        [Column]
        public string _CLIENT_NAME { get; set; }

        /// <summary>
        /// ServerVersion.
        /// </summary>
        [Column]
        public string _SERVER_VERSION { get; set; }

        /// <summary>
        /// Options.
        /// </summary>
        [Column]
        public int _OPTIONS { get; set; }

        /// <summary>
        /// Строка подключения.
        /// </summary>
        [Column]
        public string _CONNECTIONSTRING { get; set; }
    }
}
