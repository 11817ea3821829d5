using Welletec.Plm.AppServer.Contracts.Models;
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using Welletec.Plm.AppServer.Common;

namespace Welletec.Plm.AppServer.Contracts
{
    /// <summary>
    /// Результат создания и применения заменяющей детали
    /// </summary>
    [DataContract]
    public class UserReplacementResult
    {
        /// <summary>
        /// Id правила замены.
        /// </summary>
        [DataMember]
        public int ReplacementId { get; set; }

        /// <summary>
        /// Признак того что заменяющая деталь была успешно создана и применена к родительской части. 
        /// </summary>
        [DataMember]
        public bool Success { get; set; }
        
        /// <summary>
        /// Cообщения о невалидных атрибутах.
        /// </summary>
        [DataMember]
        public UserReplacementMessage[] Messages { get; set; }
    }

    /// <summary>
    /// Сообщение об различных нестыковках в атрибутах.
    /// </summary>
    [DataContract]
    public class UserReplacementMessage
    {
        /// <summary>
        /// Тип сообщения.
        /// </summary>
        [DataMember]
        public UserReplacementMessageType Type { get; set; }

        /// <summary>
        /// Собственно само сообщение.
        /// </summary>
        [DataMember]
        public string Message { get; set; }
    }
}
