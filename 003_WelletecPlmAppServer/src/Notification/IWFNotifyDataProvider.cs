using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Поставщик данных для формирования уведомлений об этапах согласования
    /// </summary>
    internal interface IWFNotifyDataProvider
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
        /// Информация о базовом процессе согласования
        /// </summary>
        /// <param name="bpId">Идентификатор базового процесса согласования</param>
        /// <returns>Информация о базовом процессе согласования</returns>
        BProcInfo GetBPInfo(int bpId);

        /// <summary>
        /// Информация об этапе согласования
        /// </summary>
        /// <param name="stageId">Идентификатор этапа согласования</param>
        /// <returns>Информация об этапе согласования</returns>
        StageInfo GetStageInfo(int stageId);

        /// <summary>
        /// Возвращает список пользователей
        /// </summary>
        /// <returns>Список пользователей</returns>
        List<DtoWFV_GetUserList> GetUserList();

        /// <summary>
        /// Возвращает список типов
        /// </summary>
        /// <returns>Список типов</returns>
        Dictionary<string, int> GetTypeList();

        /// <summary>
        /// Возвращает список состояний
        /// </summary>
        /// <returns>Список состояний</returns>
        Dictionary<string, int> GetStateList();

        /// <summary>
        /// Формирование списка документов, прикрепленных к этапу
        /// </summary>
        /// <param name="stageId">Идентификатор этапа согласования</param>
        /// <returns>Список документов</returns>
        List<ObjectInfo> GetStageDocs(int stageId);

        /// <summary>
        /// Формирование списка прикрепленных документов
        /// </summary>
        /// <param name="bpId">Идентификатор базового процесса согласования</param>
        /// <returns>Список прикрепленных объектов</returns>
        List<ObjectInfo> GetBPDocs(int bpId);

        /// <summary>
        /// Формирование информации о документе
        /// </summary>
        /// <param name="objectId">Идентификатор объекта</param>
        /// <returns>Информация о документе</returns>
        ObjectInfo GetObjectInfo(int objectId);

        /// <summary>
        /// Формирование информации о документах
        /// </summary>
        /// <param name="objIds">Массив идентификаторов объектов</param>
        /// <returns>Список информаций о документах</returns>
        List<ObjectInfo> GetObjectsInfo(int[] objIds);

        /// <summary>
        /// Формирование списка аудиторов на этапе
        /// </summary>
        /// <param name="bpId">Идентификатор базового процесса согласования</param>
        /// <returns>Список аудиторов на этапе</returns>
        List<DtoWFV_GetBProcAuditors> GetBProcAuditors(int bpId);

        /// <summary>
        ///  Возвращает список пользователей с указанной ролью
        /// </summary>
        /// <param name="role">Код роли</param>
        /// <returns>Список пользователей с указанной ролью</returns>
        List<DtoWFV_GetUserListForRole> GetUserListForRole(int role);

        /// <summary>
        /// Возвращает маршрут согласования
        /// </summary>
        /// <param name="bpId">Идентификатор базового процесса согласования</param>
        /// <returns>Маршрут согласования</returns>
        List<DtoWFV_GetRouteTasks> GetRouteTasks(int bpId);

        /// <summary>
        /// Возвращает адресатов уведомлений по ситуации
        /// </summary>
        /// <param name="code">Код уведомления</param>
        /// <param name="bpId">Идентификатор базового процесса согласования</param>
        /// <param name="taskId">Идентификатор задания</param>
        /// <param name="usersAndRoles">Пользователи, включение которых в список получателей обязательно</param>
        /// <returns>Список получателей уведомлений</returns>
        List<DtoWFV_GetUsersAndRolesForNotify> GetUsersAndRolesForNotify(WFNotifyCode code, int bpId, int taskId, List<(int, TBPRoles)> usersAndRoles);

        /// <summary>
        /// Возвращает список пользователей группы #group.id
        /// </summary>
        /// <param name="userGroupId">Идентификатор пользовательской группы</param>
        /// <returns>Список пользователей, входящий в группу</returns>
        List<DtoCVI_GetUserListForGroup> GetUserListForGroup(int userGroupId);
    }
}
