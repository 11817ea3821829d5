using System;
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Роль пользователя в бизнес-процессе
    /// </summary>
    [Flags]
    // ReSharper disable once InconsistentNaming
    public enum TBPRoles
    {
        /// <summary>
        /// Пользователь не имеет отношения к маркшруту или фиктивный адресат
        /// </summary>
        bprUnknown = 0,

        /// <summary>
        /// Пользователь является инициатором выбранного маршрута
        /// </summary>
        bprInitiator = 1,

        /// <summary>
        /// Пользователь является исполнителем выбранного маркшрута
        /// </summary>
        bprExecutor = 2,

        /// <summary>
        /// Пользователь является ознакомителем выбранного маршрута
        /// </summary>
        bprAuditor = 4,

        /// <summary>
        /// Пользователь не является инициатором или исполнителем выбранного маршрута, но
        /// при этом является участником исполнения этого маршрута
        /// </summary>
        bprOther = 8,

        /// <summary>
        /// Пользователь является или инициатором, или исполнителем, или ознакомителем или
        /// же участником маршрута
        /// </summary>
        bprAll = 15,

        /// <summary>
        /// Пользователь является активным исполнителем
        /// </summary>
        bprAllActiveExecutors = 32,

        /// <summary>
        /// Является проверяющим 
        /// </summary>
        bprChecker = 64
    }
}
