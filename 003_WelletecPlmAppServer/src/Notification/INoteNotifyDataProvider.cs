using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Поставщик данных для уведомлений о замечаниях
    /// </summary>
    internal interface INoteNotifyDataProvider
    {
        /// <summary>
        /// Наименование текущей базы данных 
        /// </summary>
        string DbName { get; }

        /// <summary>
        /// Имя текущего пользователя
        /// </summary>
        string CurrentUserName { get; }

        /// <summary>
        /// Информация о текущем пользователе
        /// </summary>
        UserInfo CurrentUserInfo { get; }

        /// <summary>
        /// Список пользователей
        /// </summary>
        List<DtoWFV_GetUserList> GetUserList();


        /// <summary>
        /// Возвращает информацию о замечании
        /// </summary>
        /// <param name="idNote">Идентификатор замечания</param>
        DtoPROC_GetNote GetNote(int idNote);

        /// <summary>
        /// Возвращает ссылку на замечание
        /// </summary>
        /// <param name="idNote">Идентификатор замечания</param>
        string GetNoteLink(int idNote);

        /// <summary>
        /// Формирует список получателей для заданной ситуации
        /// </summary>
        /// <param name="code">Уведомление об событии</param>
        /// <param name="subscribers">Список подписчиков на уведомления о ходе выполнения замечания</param>
        List<DtoWFV_GetUsersAndRolesForNotify> InitRecipientList(WFNotifyCode code, List<DtoPROC_GetNoteSubscribers> subscribers);

        /// <summary>
        /// Возвращает список подписчиков на уведомления о ходе выполнения замечания
        /// </summary>
        /// <param name="idNote">Идентификатор объекта замечания</param>
        List<DtoPROC_GetNoteSubscribers> GetNoteSubscribers(int idNote);
    }
}
