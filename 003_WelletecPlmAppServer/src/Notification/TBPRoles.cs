using System;

namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Виды адресатов
    /// </summary>
    [Flags]
    public enum TBPRoles
    {
        /// <summary>
        /// These are flags. bprAll (15) is 1|2|4|8, the four basic roles, and does not include
        /// bprAllActiveExecutors (32) or bprChecker (64). Value 16 is unassigned.
        /// </summary>
        bprUnknown = 0,
        /// <summary>
        /// Инициатор маршрута
        /// </summary>
        bprInitiator = 1,
        /// <summary>
        /// Участник согласования
        /// </summary>
        bprExecutor = 2,
        /// <summary>
        /// Автор
        /// </summary>
        bprAuditor = 4,
        /// <summary>
        /// Другое
        /// </summary>
        bprOther = 8,
        /// <summary>
        /// Все
        /// </summary>
        bprAll = 15,

        /// <summary>
        /// Все активные исполнители (все активные задания)
        /// </summary>
        bprAllActiveExecutors = 32,

        /// <summary>
        /// Проверяющий
        /// </summary>
        bprChecker = 64
    }
}
