namespace Welletec.Plm.AppServer.Contracts.WorkFlow
{
    #region ICorrespondenceContract
    
    /// <summary>
    /// Correspondence contract covering letters, their attachments, recipients, marks and read
    /// state. No Name is set, so the contract name on the wire is the interface name, and renaming
    /// the interface changes what clients bind to. Operation names also default to method names, so
    /// numbered pairs such as GetLetterRecipients and GetLetterRecipients2 must keep distinct
    /// names. A contract cannot hold two operations with the same name.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute()]
    public interface ICorrespondenceContract
    {
        #region Методы
        #region Письма
        /// <summary>
        /// Возвращает список адресатов письма
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetGroupLetterRecipients(string LettersIDList, int inRetMode);
        
        /// <summary>
        /// Добавляет письмо в корреспонденцию
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        int NewLetter(int parentId, string topic, string body, int association, object output, int priorityCode, int deliveryTypeFlag, int notifyAboutReadFlag, object acknowledgementDeadline);
        
        /// <summary>
        /// Создает новое письмо, копируя параметры существующего
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        int CopyLetter(int inIDLetter);
        
        /// <summary>
        /// Добавляет вложение в письмо
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        int NewLetterAttachment(int letterId, string attachmentUrl, string attachmentName, int fromObjectFlag, int attachmentEntityId, int attachmentEntityType, object attachmentDescription, object output);
        
        /// <summary>
        /// Меняет параметры вложения письма
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void UpdateLetterAttachment(int inIdLetterAttachment, string stAttachmentName, string stDescription, int fromObjectFlag);
        
        /// <summary>
        /// Удаляет вложение письма
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void DeleteLetterAttachment(int inIdLetterAttachment);
        
        /// <summary>
        /// Добавляет получателя письма
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void AddRecipient(int inIDLetter, int inIdActor, int recipientTypeFlag);
        
        /// <summary>
        /// Удаляет получателя письма
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void RemoveRecipient(int inIDLetter, int inIdActor);
        
        /// <summary>
        /// Добавляет метку к письму
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void NewLetterMark(int inIDLetter, int inMark, string stMark);
        
        /// <summary>
        /// Удаляет метку из письма
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void DeleteLetterMark(int inIDLetter, int inMark);
        
        /// <summary>
        /// Возвращает параметры письма
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetLetter(int inIDLetter, int channel);
        
        /// <summary>
        /// Возвращает список писем
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetLetters(int inMode, int inChannel);
        
        /// <summary>
        /// Возвращает список вложений письма
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetLetterAttachments(int inIDLetter);
        
        /// <summary>
        /// Меняет состояние письма "archive"/"non archive"
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetLetterArchived(int letter_id, int is_arch, int inMode);
        
        /// <summary>
        /// Возвращает список архивных писем
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetArchivedCorrespondence(int ret_mode, int inChannel);
        
        /// <summary>
        /// Удаляет письмо
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void DelLetter2(int inIDLetter, int inMode);
        
        /// <summary>
        /// Возвращает список адресатов по заданным письмам
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetGroupLetterRecipients2(int[] arrLettersID);
        
        /// <summary>
        /// Возвращает письма по их id
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetGroupLetters(int[] letterIds, int mode);
        
        /// <summary>
        /// Получает список входящих писем
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetIncomingLetterList(int mode, int channel);
        
        /// <summary>
        /// Получает список исходящих писем
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetOutcomingLetterList(int mode, int channel);
        
        /// <summary>
        /// Обновляет тему и текст сообщения и считает сообщения отправленным заново
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void UpdateMessage2(int idLetter, object subject, object body, object priority, object notifyAboutRead);
        
        /// <summary>
        /// Восстанавливает удаленное письмо
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void RestoreLetter(int idLetter);
        
        /// <summary>
        /// Возвращает список получателей письма
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetLetterRecipients2(int idLetter);
        
        /// <summary>
        /// Возвращает метки письма
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetLetterMarks(int idLetter);
        
        /// <summary>
        /// Возвращает список писем по метке
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetLettersByMark(int mark, int channel);
        
        /// <summary>
        /// Ищет письма по регулярному выражению
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult FindLetters(string pattern, int mode, int channel);
        
        /// <summary>
        /// Возвращает корреспонденцию по объекту
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetLettersByObject(int objectType, int objectId, int channel, int mode);
        
        /// <summary>
        /// Автор создает    сообщения о ходе процесса и прикладывает их если необходимо
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        object AttachLetterToProcess(int inID_Route, object inAutor_Role_ID, string stMessageSubject, object stMessageBody);
        
        /// <summary>
        /// Возвращает корреспонденцию по указанному бизприоцессу
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetCorrespondenceList(int inID_Route);
        
        /// <summary>
        /// Возвращает список адресатов письма
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetLetterRecipients(int inIDLetter, int inRetMode);
        
        /// <summary>
        /// Обновляет тему и текст сообщения
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void UpdateMessage(int inIDLetter, object stSubject, object stBody);
        
        /// <summary>
        /// Добавляет получателя письма
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void AddLetterRecipient(int inIDLetter, object inIdRole, object inIdUser);
        
        /// <summary>
        /// Удаляет адресата из данного сообщения
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void DelLetterRecipient(int inIDLetter, int inIdRole, int inIdUser);
        
        /// <summary>
        /// Удаляет письмо только если автор
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void DelLetter(int inIDLetter);
        #endregion

        /// <summary>
        /// Для указанного письма и получателя указывает что сообщение прочитано
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetLetterRead(int inIDLetter, object inIdRole, int inIsRead);
        #region Обратная совместимость
        /// <summary>
        /// Возвращает входящую корреспонденцию
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetIncomingCorrespondence(int inRetMode);
        
        /// <summary>
        /// Возвращает исходящую корреспонденцию
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetOutcomingCorrespondence(int inRetMode);
        
        /// <summary>
        /// Отправить письмо
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SendLetter(int inIDLetter);
        #endregion
        #endregion
    }
    #endregion
    #region IEventHandlerContract
    
    /// <summary>
    /// Event handlers attached to business processes and to stages, plus reordering of their
    /// execution queue. HandleDemoEvent has no OperationContract attribute, so it is not exposed as
    /// a service operation. ComExportIgnore also keeps it out of the COM export.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute()]
    public interface IEventHandlerContract
    {
        #region Методы
        /// <summary>
        /// Добавляет обработчик на БП
        /// </summary>
        /// <comment>
        /// BP, AbstractActiveProc
        /// </comment>
        [System.ServiceModel.OperationContractAttribute()]
        int AddBPEventHandler(int inIdBP, int inIdOpDescr, int inEventCode, int inEventType);
        
        /// <summary>
        /// Сдвигает очередь выполнения обработчика на БП
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        int MoveBPEventHandler(int operId, int newEventOrder);
        
        /// <summary>
        /// Удаляет обработчик на БП
        /// </summary>
        /// <comment>
        /// BP, AbstractActiveProc
        /// </comment>
        [System.ServiceModel.OperationContractAttribute()]
        void DeleteEventHandler(int inIdOper);
        
        /// <summary>
        /// Добавляет обработчик на процедуру
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        object AddStageEventHandler(int inIdStage, int inIdOpDescr, int inEventCode, int inEventType);
        
        /// <summary>
        /// Сдвигает очередь выполнения обработчика на процедуру
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        int MoveStageEventHandler(int operId, int newEventOrder);
        
        /// <summary>
        /// Возвращает список обработчиков БП
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetBPHandlerList(int inIdBP);
        
        /// <summary>
        /// Возвращает список обработчиков процедуры
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetStageHandlerList(int inIdStage);
        #endregion
        
        /// <summary>
        /// Обработчик-заглушка
        /// </summary>
        [Welletec.Plm.AppServer.Contracts.Core.ComExportIgnore()]
        void HandleDemoEvent();
    }
    #endregion
    #region INavigatorContract
    
    /// <summary>
    /// Navigator counters and warnings. The inMode and inChannel integers are interpreted by the
    /// implementation, and no value set is fixed here. The "Old" region is still a full part of the
    /// contract, because every method in it carries OperationContract.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute()]
    public interface INavigatorContract
    {
        #region Методы
        #region Работа с бизнес-процессами
        /// <summary>
        /// Task ids go over as an int array. The effect of each inMode value is decided by the
        /// implementation, not by this declaration.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetReceivedTasks(int[] vaTaskList, int inMode);
        
        /// <summary>
        /// Counts come back as a TableResult rather than a scalar, so callers read them from the
        /// returned table.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetUnreceivedTasksQuant(int inMode);
        
        /// <summary>
        /// Stage counterpart of SetReceivedTasks, with the same array-plus-mode shape.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetReceivedStages(int[] vaStagesList, int inMode);
        
        /// <summary>
        /// Letter counts are scoped by channel, matching the inChannel argument used by the
        /// correspondence list methods.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetUnreceivedLettersQuant(int inChannel);
        #endregion
        #region Old
        /// <summary>
        /// Warnings for incoming tasks, filtered by inMode.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetIncomingTasksWarnings(int inMode);
        
        /// <summary>
        /// Takes no arguments, so the result depends only on the caller's context on the service
        /// side.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetOutcomingTasksWarnings();
        
        /// <summary>
        /// Warnings for business processes, filtered by inMode.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetBProcessesWarnings(int inMode);
        #endregion
        #endregion
    }
    #endregion
    #region INotSupportedContract
    
    /// <summary>
    /// Despite the interface name, every method here carries OperationContract and so is part of
    /// the published contract. Removing or renaming one still changes the wire contract.
    /// ConnectWorkFlowOnDb takes the user name and password as plain string arguments.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute()]
    public interface INotSupportedContract
    {
        #region Методы
        /// <summary>
        /// Инициализирует работу сервера с WorkFlow
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void ConnectWorkFlowOnDb(string stIPAddress, string stUserName, string stUserPassword);
        
        /// <summary>
        /// Запускает процедуру аудирования выполнения задач
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void AuditingTask();
        
        /// <summary>
        /// Компилирует процедуру
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void CompileAutoOperation(string stScript, string stAutoOp);
        
        /// <summary>
        /// Отдает конфигурацию WorkFlow
        /// </summary>
        /// <comment>
        /// Применение внутри WorkFlow, используется функция GetVirtualMarket. 
        ///         При использовании функция GetVirtualMarket (SQL) без параметров, функция должна сама вызвать 
        ///         welletec_wf.GetConfig для получения значения. В остальных случаях значение передается в параметре функции.
        ///     Применение внутри boost и WorkFlow. 
        ///         В boost 
        ///             - идет проверка прав на объект для рольЙ WorkFlow.
        ///                 В хранимой процедуре wf_DB_RIGHTS вызывается GetConfig для получения ключа RET_USE_DB_SECURICE.
        ///                 Если значение RET_USE_DB_SECURICE = 1, то разбор прав осуществляется исходя из таблиц DB_RIGHTS и ACL, как в режиме Standalone.
        ///                     В этом случае всем ролям бизнес-процесса назначается максимально полный пакет прав для вложений, 
        ///                     т.е. процедура выполняется так, как если бы исполнитель был Разработчиком документации.
        ///                 Если значение RET_USE_DB_SECURICE = 0, то проверка прав идет по матрице RN_SECURE. Матрица формируется или на основании шаблонов бизнес-процессов 
        ///                 (функция RefreshRNSecure - создаем матрицу только по нужным шаблонам БП, от которых стартуют процессы), или на всех возможных бизнес-процессах.
        ///         В WorkFlow вызов GetConfig с параметрами wf.userName и wf.userPass (условие используется при авторизации wf.userName or wf.userPass is NULL).
        ///             -выполнение бизнес-процессов из под всех ролей, которым назначена задача, но задача выполняется от имени первой заказанной роли, если роль пользователя не была указана при заказе.
        ///             -замена аплетов на нативные команды(показ формы для формирования заказа)
        ///             -отображение элементов графического рашшифровщика
        ///             -отображение префиксов
        ///             -использование домена
        ///             -для обратной совместимости переименовывается registry в configuration,но доступ к конфигурации осуществляется по старым ключам Registry
        /// </comment>
        [System.ServiceModel.OperationContractAttribute()]
        object GetConfig();
        
        /// <summary>
        /// Устанавливает время до которого менеджер БП должен записать в лог сообщение, что задача не сдана
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void MonitoringTaskWait();
        
        /// <summary>
        /// Пользовательская задача может быть отменена, если подпись еще не была сформирована
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        object RemoveActiveStateOnStage(int inID_Route, object vaInpData, int inID_InitiatorRemove);
        
        /// <summary>
        /// выполняет процедуру возврата в бизнес-процессе
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        object ExecuteAutoOperationOnReturnLine(int inID_Route, int inID_FirstOperation, int inID_SecondOperation);
        
        /// <summary>
        /// Runs the automatic operation inIdAutoOp in the context of route inID_Route. The result
        /// is typed object, so whatever runtime type the service returns must be one the serializer
        /// can handle.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        object ExecuteAutoOperation(int inID_Route, int inIdAutoOp);
        
        /// <summary>
        /// Выполняет внешнюю хранимую процедуру определенную в Plugin
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        object ExecSPPlugin(int inIdRoute, string stDllPath, string stFunctionName, object vaUserVar);
        #endregion
    }
    #endregion
    #region INotificationContract
    
    /// <summary>
    /// Sending letters and notifications from business processes, plus per-user notification
    /// settings.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute()]
    public interface INotificationContract
    {
        #region Методы
        #region Отправка сообщений
        /// <summary>
        /// Role and user ids are typed object rather than int so that either can be sent as null.
        /// An int parameter could not carry "not given".
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        object SendLetterByBPToOneUser(int inIdRoute, object inIdAURole, object inIdRecRole, object inIdRecUser, string stSubj, object stBody);
        
        /// <summary>
        /// vaRecipientList is an untyped object. Its shape is agreed between caller and
        /// implementation, and the contract does not constrain it.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        object SendLetterByBPToUsers(int inIdRoute, object inIdAURole, object vaRecipientList, string stSubj, object stBody);
        
        /// <summary>
        /// Same arguments as SendLetterByBPToUsers. The name marks that e-mail delivery is involved
        /// as well.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        object SendLetterByBPWithEmail(int inIdRoute, object inIdAURole, object vaRecipientList, string stSubj, object stBody);
        
        /// <summary>
        /// Targets a stage inside a route. Both ids are required ints, so neither can be passed as
        /// null.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SendMessageToAuditors(int inIdRoute, int inIdStage, string Subj, string Body);
        
        /// <summary>
        /// Same shape as SendMessageToAuditors, but aimed at the route initiator.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SendMessageToInitiator(int inIdRoute, int inIdStage, string Subj, string Body);
        
        /// <summary>
        /// stTypeLetter is a free string. Its accepted values are defined by the implementation.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SendMessageToParticipant(int inID_Route, int inID_Operation, string stTypeLetter, string stSubject, string stMessageBody);
        
        /// <summary>
        /// Отправка оповещения выбранным пользователям
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        [Welletec.Plm.AppServer.Contracts.Core.ComExportNoError()]
        void SendNotification(int notificationType, int routeId, int stageId, string Comment);
        
        /// <summary>
        /// Отправка оповещения выбранным пользователям (отправляется от имени роли, которой создавалась задача)
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SendNotification2(int notificationType, int routeId, int stageId, int stageId2, string Comment);
        
        /// <summary>
        /// запускает Transform для входного XML-текста и результат отправляет в почту
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        object SendXML(string XML);
        
        /// <summary>
        /// The address, subject and body are passed through as plain strings, and no format is
        /// enforced by the contract.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SendSMTPMessage(string stMailTo, string stSubject, string stMessageBody);
        #endregion
        #region Настройки оповещения
        /// <summary>
        /// One bool value is applied to every id in the array for the given user and mode. An empty
        /// array gives the call nothing to apply the value to.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetUserBProcAndTaskNotifySettings(int[] ids, int userId, int mode, bool value);
        
        /// <summary>
        /// Read side of SetUserBProcAndTaskNotifySettings. It takes the same ids, userId and mode
        /// so that results line up with what was set.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetUserBProcAndTaskNotifySettings(int[] ids, int userId, int mode);
        #endregion
        #endregion
    }
    #endregion
    #region IOrgStructureContract
    
    /// <summary>
    /// Organisation structure, user profiles and roles. Methods marked NotSupportedInWebApi still
    /// carry OperationContract, so they remain in the service contract. The ref object parameters
    /// of InsUpdDepartment and InsUpdRole send an id in and return the value the service leaves in
    /// it.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute()]
    public interface IOrgStructureContract
    {
        #region Методы
        #region old
        /// <summary>
        /// Добавляет личность в роль
        /// </summary>
        [Welletec.Plm.AppServer.Contracts.Attributes.NotSupportedInWebApi()]
        [System.ServiceModel.OperationContractAttribute()]
        void AddRoleMember(int inId_User, int inId_Role, [Welletec.Plm.AppServer.Contracts.Core.ComExportByRef()] object dtDateStart, [Welletec.Plm.AppServer.Contracts.Core.ComExportByRef()] object dtDateEnd);
        
        /// <summary>
        /// Исключает личность из указанной роли
        /// </summary>
        [Welletec.Plm.AppServer.Contracts.Attributes.NotSupportedInWebApi()]
        [System.ServiceModel.OperationContractAttribute()]
        void DropRoleMember(int inId_User, int inId_Role);
        
        /// <summary>
        /// Добавляет/обновляет отдел
        /// </summary>
        [Welletec.Plm.AppServer.Contracts.Attributes.NotSupportedInWebApi()]
        [System.ServiceModel.OperationContractAttribute()]
        void InsUpdDepartment(string stName, object inID_Parent, ref object vaId_Dep);
        
        /// <summary>
        /// Удаляет отдел
        /// </summary>
        [Welletec.Plm.AppServer.Contracts.Attributes.NotSupportedInWebApi()]
        [System.ServiceModel.OperationContractAttribute()]
        void DelDepartment(int inId_Dep);
        
        /// <summary>
        /// Добавляет роль в справочник/изменяет
        /// </summary>
        [Welletec.Plm.AppServer.Contracts.Attributes.NotSupportedInWebApi()]
        [System.ServiceModel.OperationContractAttribute()]
        void InsUpdRole(string stRoleName, string stDescr, int inIdDep, ref object vaIdRole);
        
        /// <summary>
        /// Удаляет роль
        /// </summary>
        [Welletec.Plm.AppServer.Contracts.Attributes.NotSupportedInWebApi()]
        [System.ServiceModel.OperationContractAttribute()]
        void DelRole(int inIdRole);
        #endregion
        #region Дерево структуры организации
        /// <summary>
        /// Возвращает дерево для адресной книги
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetAddressBookTree(int inParent, int inMode, int inIdSignRole);
        #endregion
        #region Статус и оффлайн-сообщения
        /// <summary>
        /// Определяет статус указанного пользователя
        /// </summary>
        [Welletec.Plm.AppServer.Contracts.Attributes.NotSupportedInWebApi()]
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetUserStatus(int inUserId);
        
        /// <summary>
        /// Устанавливает статус указанного пользователя
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetUserStatus(int inUserId, int inStatus);
        #endregion
        #region Профиль пользователя
        /// <summary>
        /// Возвращает профиль пользователя
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetUserProperties(int inUserId);

        /// <summary>
        /// The explicit operation name WorkFlow_GetUser keeps the wire name apart from other
        /// GetUser operations exposed by the same host. Changing it breaks existing clients. The
        /// method returns a raw DataTable instead of the TableResult used elsewhere, and
        /// ComExportIgnore keeps it out of the COM export.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Name="WorkFlow_GetUser")]
        [Welletec.Plm.AppServer.Contracts.Core.ComExportIgnore()]
        System.Data.DataTable GetUser(int id);
        
        /// <summary>
        /// Обновляет профиль пользователя
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetUserProperties(int inUserId, int inStatus, string stPhone, string stSkype, string stImNumber, string stWebPage, string Notes);
        
        /// <summary>
        /// Получить дополнительные свойства подразделения
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetUnitProperties(int inUnitId, int inMode);
        
        /// <summary>
        /// Задает параметры подразделения(1)
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetUnitProperties(int inUnitId, string stPhone, string stWebPage, string Notes);
        
        /// <summary>
        /// Возвращает список пользователей с указанием ролей
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetUsersRoleInfo([Welletec.Plm.AppServer.Contracts.Core.ComExportByRef()] int[] userIds);
        
        /// <summary>
        /// Возвращает изображение, прикрепленное к личности
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetUserPicture(int inUserId);
        
        /// <summary>
        /// Устанавливает изображение пользователя
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetUserPicture(int inUserId, [Welletec.Plm.AppServer.Contracts.Core.ComExportByRef()] object Profile);
        #endregion
        #region Общие
        /// <summary>
        /// Проверяет принадлежит ли личность inIdActor к группе рядовых сотрудников, работающих под руководством inIDChief
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult IsLeaderOfUser(int inIDChief, int inIdActor);
        
        /// <summary>
        /// Проверяет, принадлежит ли указанный пользователь списку подчиненных указанного подразделения
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult IsLeaderOfUnit(int inIdActor, int inIdDepartment);
        
        /// <summary>
        /// Возвращает список пользователей для указанной роли
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetUserListForRole(int inIdRole);
        
        /// <summary>
        /// Возвращает список ролей, которыми  обладает указанный пользователь
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetRoleListForUser(int inIdUser);
        
        /// <summary>
        /// Возвращает дерево ролей по принадлежности к отделам
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetRoleTree(int inMode);
        
        /// <summary>
        /// Возвращает список пользователей
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Name="WFGetUserList")]
        TableResult GetUserList();

        /// <summary>
        /// Пользователи (для поиска по идентификатору).
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.Data.DataTable GetUsers();

        /// <summary>
        /// Группы пользователя (inMode = 0) или должности (inMode = 1); пусто, если такого нет.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetUserGroups(int inId, int inMode);
        #endregion
        #region Роли
        /// <summary>
        /// Возвращает список ролей, обладает которыми указанный пользователь
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetRoleSignByUser(object inIdRole, object inIdUser);
        #endregion
        #endregion
    }
    #endregion
    #region IRouteItemsContract
    
    /// <summary>
    /// Route items: tasks, stages, sub-processes, conditions, variables and multi-person tasks.
    /// Several operations come in plain, Simple and Internal variants. The variants differ in an
    /// explicit inCheckAccess or checkAccess argument, so when you change one variant, check the
    /// others for the same behaviour.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute()]
    public interface IRouteItemsContract
    {
        #region Методы
        #region Задачи
        /// <summary>
        /// Возвращает список задач данного пользователя(по указанной роли)
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetTaskListForActor(int inIdActor, int inRetMode);
        
        /// <summary>
        /// Возвращает список задач данного пользователя(по указанной роли)
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetCompletedTaskListForActor(int inIdActor);
        
        /// <summary>
        /// Задает состояние задачи
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetTaskState(int inID_Route, int inID_Operation, int inStateTask, string stMessageBody);
        #endregion
        #region Состав процесса
        /// <summary>
        /// Возвращает список ролей участвующих в процессе
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetRoleListIntoProcess(int inID_Route);

        /// <summary>
        /// Возвращает дерево элементов процесса (inMode: 0 - все элементы)
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetRouteTree(int inID_Route, int inMode);

        /// <summary>
        /// Возвращает контейнеры процесса (этапы, подпроцессы, мультизадания) (inMode: 0 - все элементы)
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetInfoAboutContainers(int inID_Route, int inMode);
        #endregion
        #region Работа с документацией
        /// <summary>
        /// Добавляет документ в процедуру
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void AddStageDocument(int inIdStage, int inIdPDMObject, int inIdParentObject);
        
        /// <summary>
        /// Batch form of AddStageDocument. Each entry of objs is untyped, and the outcome comes
        /// back as a table instead of void.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult AddStageDocuments(int inIdStage, object[] objs);
        #endregion
        #region Состав процесса
        /// <summary>
        /// Возвращает список ролей пользователя для указанного процесса
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetRoleListForUserIntoProcess(int inID_Route, int inIdUser);
        
        /// <summary>
        /// Удаляет документ из процедуры
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void DelStageDocument(int inIdStage, int inIdPDMObject);
        
        /// <summary>
        /// Возвращает список заданий для бизнес процесса
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetJobsListIntoProcess(int inID_Route);
        #endregion
        #region Работа с документацией
        /// <summary>
        /// Возвращает список прикрепленных документов к процедуре облегченная версия
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetAttachDocListIntoStageLight(int inIdStage);
        
        /// <summary>
        /// Возвращает список прикрепленных документов к процедуре
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetAttachDocListIntoStage(int inIdStage);
        
        /// <summary>
        /// Задает список переменных бизнес процесса
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetOperVariables(int inIdOper, string stVariables);
        
        /// <summary>
        /// Возвращает список процедур выполняющих назначенные действия
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetAssignedStage(int inIdOper);
        
        /// <summary>
        /// Возвращает информацию о бизнес-процессе, выполняющимся под управлением
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetInfoAboutItem(int inIdItem);
        
        /// <summary>
        /// Takes no arguments, so the task list is determined by the caller's context on the
        /// service side.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetTaskListEx();
        #endregion
        #region Процедура
        /// <summary>
        /// Изменяет признак действия(Актуально/Неактуально)
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetStageActuated(int inIdStage, int inActuated);
        #endregion
        #region Задания
        /// <summary>
        /// Возвращает список визировавших
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetPreviousVisas(int inID_Operation);
        
        /// <summary>
        /// Возвращает список процедур, к которым возможен возврат
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetListStageToWhichPossibleReturn(int inID_Operation);
        #endregion
        #region Процедура
        /// <summary>
        /// Возвращает информацию о процедуре
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetInfoAboutStage(int inIdStage);
        #endregion
        #region Прогон БП
        /// <summary>
        /// Moves the route on from item inIdItem. inDirect selects the direction, and its values
        /// are interpreted by the implementation.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void StartNextStage(int inID_Route, int inIdItem, int inDirect);
        
        /// <summary>
        /// Подставляет на место процедуры подпроцесс
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void TransformStageToSubProcess(int inIdStage, object vaIdTBP);
        #endregion
        #region Заказы
        /// <summary>
        /// Возвращает список выполненных заказов
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult rep_ExecutedJobs(int inID_Parent);
        #endregion
        #region Процедура
        /// <summary>
        /// Добавляет документ в процедуру
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void AddStageDocNoCheck(int inIdStage, int inIdPDMObject, int inIdParentObject, int boNoCheck);
        #endregion
        #region Заказы
        /// <summary>
        /// Возвращает список порученных работ
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult rep_CarriedOutJobs(int inID_Parent);
        #endregion
        #region БПзаказов
        /// <summary>
        /// Возвращает процедуру из подпроцесса
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void TransformSubProcessToStage(int inIdSubFlow);
        #endregion
        #region Процедура
        /// <summary>
        /// Удаляет документ из процедуры
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void DelStageDocNoCheck(int inIdStage, int inIdPDMObject, int inCheck);
        #endregion
        #region Задания
        /// <summary>
        /// Возвращает список заданий входящих в бизнес процесс
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetRouteItems(int inIdRoute);
        
        /// <summary>
        /// Возвращает информацию о задании
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetInfoAboutOperation(int inIdOper);
        #endregion
        #region Процедура
        /// <summary>
        /// Возвращает список заданий по бизнес-процессу
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetItemSequenceOnBP(int inIdRoute);
        #endregion
        #region Задания
        /// <summary>
        /// Возвращает список последующих звеньев
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetNextItems(int inIdItem);
        #endregion
        #region Прогон БП
        /// <summary>
        /// Every input is typed object so that any field can be sent as null. inIdStage is ref, so
        /// its value goes to the service and the value the service sets comes back to the caller in
        /// the same variable.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void InsUpdStageIntoBP(object stTask, object inCriticalTerm, object dtDatePlan, object inCanControl, object inActive, object inIdRole, object inIdUser, object inIdBProc, object inCanTransform, ref object inIdStage, object inTimeConstraint, object inFromBPStart);

        /// <summary>
        /// InsUpdStageIntoBP with typed values and the executor's user group; stageId comes back
        /// as the stored stage's id.
        /// </summary>
        void InsUpdStageIntoBP2(string taskText, int? criticalTerm, DateTime? datePlan, bool? canControl, bool? isActive, int? postId, int? userId, int? routeId, bool? canTransform, ref object stageId, int? timeConstraint, global::AppServer.Contracts.Enums.Workflow.LimitPointTypes? fromBPStart, int? userGroupId);
        #endregion
        #region Процедура
        /// <summary>
        /// Удаляет процедуру из БП
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void DelBPItem(int inIdItem);
        #endregion
        #region Прогон БП
        /// <summary>
        /// inIdOperInst is ref. The caller's value is sent, and the value set by the service is
        /// returned through it. stVariables is object, so it may be null.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void InsUpdOpInstance(int inIdOperDescr, int inIsWait, object stVariables, int inIdProc, ref object inIdOperInst);
        #endregion
        #region Процедура
        /// <summary>
        /// Добавляет стрелку из первой вершины во вторую
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void AddRouteItemsSeq(object inIdFirst, int inIdSecond, int inType);
        
        /// <summary>
        /// Удаляет стрелку из первой вершины во вторую
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void DelRouteItemsSeq(object inIdFirst, int inIdSecond, int inType);
        
        /// <summary>
        /// Добавляет обратную линию между вершинами
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void AddRouteItemsRetSeq(int inIdFirst, int inIdSecond);
        #endregion
        #region Задания
        /// <summary>
        /// Возвращает список предыдущих звеньев
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetPrevItems(int inIdItem);
        
        /// <summary>
        /// Возвращает список процедур между двумя процедурами
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetSeqBetweenItems(int inIdFirst, int inIdSecond);
        #endregion
        #region Процедура
        /// <summary>
        /// Возвращает статус процедуры
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        object GetItemState(int inIdItem);
        #endregion
        #region Задания
        /// <summary>
        /// Меняет состояние процедуры
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        object SetItemState(int inIdItem, int inState, int inAddSignature);
        #endregion
        #region Процедура
        /// <summary>
        /// Возвращает первые процедуры
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetFirstItems(int inIdRoute);
        
        /// <summary>
        /// Возвращает список процедур по пути
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetStagesOnPath(int inIdFirst, int inIdSecond);
        #endregion
        #region БПзаказов
        /// <summary>
        /// Возвращает полную информацию о подпроцессе
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetInfoAboutSubFlow(int inIdSubFlow);
        
        /// <summary>
        /// Возвращает полную информацию о зависимом процессе
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetInfoAboutChildProcess(int inIdChildProc);
        
        /// <summary>
        /// Добавляет запись об объекте и процессе в таблицу RN_SUB_FLOW
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void InsSubFlow(int inIdBP, int inIdTBP, object inIdRole, object inIdUser, object stTask, int inTimeLimit, object vaPlanEnd, int inCanControl, int inActive, int inStop, int inCanTransform, out object inIdSubFlow, int inTimeConstraint, int inFromBPStart);
        
        /// <summary>
        /// Обновляет организационные параметры подпроцесса
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void UpdateSubFlow(int inIdSubFlow, object inIdUser, object stTask, object inTimeLimit, object vaPlanEnd, object inCanControl, object inActive, object inStop, object inCanTransform, object vaTBP_ID, object inTimeConstraint, object inFromBPStart);
        #endregion
        #region Процедура
        /// <summary>
        /// Осуществляет откат/выход на предыдущие процедуры
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void RollBackStages(int inIdRoute, int inIdFirst, int inIdSecond, string stStages, string stBody);
        #endregion
        #region Прогон БП
        /// <summary>
        /// Меняет состояние процедуры/подпроцесса или выполняет текущую операцию(internal)
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        object SetItemStateNoHandler(int inIdItem, int inState);
        #endregion
        #region Задания
        /// <summary>
        /// Изменяет параметры назначения процедуры
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetStageTerm(int inIdStage, int inTimeLimit, object vaPlanEnd, int inTimeConstraint, int inFromBPStart);
        #endregion
        #region internal
        /// <summary>
        /// Internal counterpart of SetItemStateNoHandler, with an identical signature. Callers
        /// choose between them by name only.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        object SetItemStateInternal(int inIdItem, int inState);
        #endregion
        #region Задания
        /// <summary>
        /// Для БП возможно изменение исполнителя задания
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetStageExecutorInternal(int inIdStage, object inIdUser, object inIdRole, int inCheckAccess);
        #endregion
        #region Процедура
        /// <summary>
        /// Устанавливает новый срок выполнения задания
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetStageTermInternal(int inIdStage, int inTimeLimit, object vaPlanEnd, int inTimeConstraint, int inFromBPStart, int inCheckAccess);
        
        /// <summary>
        /// Изменяет исполнителя задания
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetStageExecutor(int inIdStage, object inIdUser, object inIdRole);
        #endregion
        #region Описание обработчиков
        /// <summary>
        /// Возвращает описание операций в зависимости от типа операции
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetOperInstDescr(int inIdAutoOp);
        #endregion
        #region Задания
        /// <summary>
        /// Изменяет текст задания для исполнителя
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetStageTask(int inIdStage, object stTask);
        
        /// <summary>
        /// Возвращает список задач пользователя
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetTaskListForUser(int inIdUser, sbyte inUserRoleMask, sbyte inProcessStateMask, int inStageStateMode);
        #endregion
        #region Состав процесса
        /// <summary>
        /// Возвращает список обработчиков для бизнес процессов
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetActiveOperWaitList();
        #endregion
        #region Работа с документацией
        /// <summary>
        /// Возвращает список подпроцессов бизнес процесса
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetSubProcsOfBP(int inIdRoute);
        
        /// <summary>
        /// Возвращает список процедур бизнес процесса
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetStagesOfBP(int inIdRoute);
        #endregion
        #region Процедура
        /// <summary>
        /// Добавляет документ в процедуру
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void AddStageDocumentSimple(int inIdStage, int inIdVersion, int inIdParentVersion, int inCheckAccess);
        #endregion
        #region Задания
        /// <summary>
        /// Меняет состояние процедуры
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        object SetItemStateSimple(int inIdItem, int inState, int inAddSignature, int inCheckAccess, string stUserComment);
        #endregion
        #region Процедура
        /// <summary>
        /// Осуществляет откат/выход на предыдущие процедуры
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void RollBackStagesSimple(int inIdFirst, int inIdSecond, string stStages, string stMsg);
        #endregion
        #region Задания
        /// <summary>
        /// Удаляет документ из процедуры
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void DelStageDocumentSimple(int inIdStage, int inIdVersion, int inCheckAccess);
        #endregion
        #region Процедура
        /// <summary>
        /// Изменяет признак действия(Актуально/Неактуально)
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetStageActuatedSimple(int inIdStage, int inActuated, int inCheckAccess);
        #endregion
        #region Задания
        /// <summary>
        /// Подставляет на место процедуры подпроцесс
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void TransformStageToSubProcessSimple(int inIdStage, object vaIdTBP);
        

        /// <summary>
        /// Simple variant of SetStageExecutor. It adds inCheckAccess as an int flag, and user and
        /// role stay object so either may be null.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetStageExecutorSimple(int inIdStage, object inIdUser, object inIdRole, int inCheckAccess);

        /// <summary>
        /// Исполнитель стадии: пользователь с должностью или ролью.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetStageExecutorSimpleEx(int inIdStage, int? inIdUser, int? inIdPost, int inCheckAccess, int? inIdRole);

        [System.ServiceModel.OperationContractAttribute()]
        void UpdateTaskProperties(int inIdStage, global::AppServer.Contracts.DTO.Workflow.UpdateRouteStageOrSubFlowDto properties);

        [System.ServiceModel.OperationContractAttribute()]
        void UpdateMultitaskProperties(int inIdMultitask, global::AppServer.Contracts.DTO.Workflow.UpdateRouteMultitaskDto properties);
        #endregion
        #region Объект
        /// <summary>
        /// Выполняет выборку списка задач с учетом прав на объект
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetTaskListForObject(int inIdVersion, int inProcessStateMask, int inStageStateMode);
        #endregion
        #region Прогон БП
        /// <summary>
        /// Возвращает задачи процесса(шаблона)
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetRouteTasks(int routeId, int mode);
        #endregion
        #region Задания
        /// <summary>
        /// Устанавливает даты задачи и обновляет время последней аутентификации
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetStageDates(int stageId, [Welletec.Plm.AppServer.Contracts.Core.ComExportByRef()] object dtTaskSend, [Welletec.Plm.AppServer.Contracts.Core.ComExportByRef()] object dtStart, [Welletec.Plm.AppServer.Contracts.Core.ComExportByRef()] object dtEnd);
        
        /// <summary>
        /// Устанавливает подписывающую роль
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetStageSignRole(int inIdStage, object inSignRole);
        #endregion
        #region Общие
        /// <summary>
        /// Изменяет признак ручного назначения
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetStageAssignOwner(int inIdStage, int biAssignOwner);
        
        /// <summary>
        /// Возвращает информацию о назначенных заданиях для объекта
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetAttachTaskListByObject(int idObject);
        #endregion
        #region Рабочее пространство процесса
        /// <summary>
        /// Создает/изменяет переменную процесса
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetRouteItemVariable(int itemId, string varName, string varValue);
        
        /// <summary>
        /// The blob variable is stored per item without a name, unlike string variables, which are
        /// keyed by varName. A second call therefore addresses the same single value for that item.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetRouteItemBlobVariable(int itemId, byte[] value);
        
        /// <summary>
        /// Returns all named string variables of the item as a table.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetRouteItemVariables(int itemId);
        
        /// <summary>
        /// Returns one named variable as a string. A missing name has no separate signal in this
        /// signature.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        string GetRouteItemVariable(int itemId, string varName);
        
        /// <summary>
        /// Read side of SetRouteItemBlobVariable. The value comes back inside a table rather than
        /// as a byte array.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetRouteItemBlobVariable(int itemId);
        #endregion
        #region Процедура
        /// <summary>
        /// Устанавливает атрибут задачи
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetStageAttrValue(int stageId, string attrName, string attrValue, int checkAccess);
        
        /// <summary>
        /// Удаляет атрибут задачи
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void DelStageAttrValue(int stageId, string attrName, int checkAccess);
        
        /// <summary>
        /// Возвращает атрибуты задачи
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetStageAttrValues(int stageId);
        
        /// <summary>
        /// Batch read of stage attributes. Both filters are int arrays: one for stage ids and one
        /// for attribute ids.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetStagesAttrValues(int[] stageIds, int[] attrIds = null);
        #endregion
        #region Задания
        /// <summary>
        /// Устанавливает или снимает у подпроцесса признак автоматического перехода в сл.статус, если то будет выполнено условия(по окончании последней задачи)
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetSubFlowAutoCompletion(int stageId, bool autoCompletion);
        
        /// <summary>
        /// Подставляет на место процедуры подпроцесс(обратная совместимость)
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void AttachBProcIntoStage(int idStage, int idBProc);
        #endregion
        #region Процедура
        /// <summary>
        /// Отцепляет бизнес-процесс от процедуры
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void DetachBProcFromStage(int idStage, int idBProc);
        
        /// <summary>
        /// Возвращает список подпроцессов, метнусых в процедуру
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetAttachBProcessesIntoStage(int idStage);
        #endregion
        #region Задания
        /// <summary>
        /// Возвращает список процедур, сретнутых в подпроцесс
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetAttachStagesIntoBProcess(int idBproc);
        #endregion
        #region Условные выражения
        /// <summary>
        /// Возвращает список операций условия
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetConditionOperations(int condId);
        #endregion
        #region Задания
        /// <summary>
        /// Добавляет условие на переходе
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        int CreateCondition(int bProcId);
        
        /// <summary>
        /// Добавляет операцию в условие
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        int AddConditionOperation(int condId, int operDescrId, string variables);
        
        /// <summary>
        /// Перемещает операцию в условии
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        int MoveConditionOperation(int condOperId, int operOrder);
        
        /// <summary>
        /// Удаляет операцию из условия
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void DelConditionOperation(int condOperId);
        
        /// <summary>
        /// Обновляет операцию в условии
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void UpdConditionOperation(int condOperId, int operDescrId, string variables);
        #endregion
        #region Процедура
        /// <summary>
        /// Возвращает видыы объектов для процедуры
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetStageAttachedObjectKinds(int[] stageIds);
        #endregion
        #region Шаблоны БП
        /// <summary>
        /// Обновляет описание элемента шаблона бп
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void UpdTBPStructItemDescription(int itemId, int itemType, string description);
        #endregion
        #region Многозадача для ТБП
        /// <summary>
        /// Multi-person task for a business process template: workers, their decisions and the
        /// quorum that resolves the stage.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetInfoAboutMultiTask(int stageId);
        
        /// <summary>
        /// Lists the workers of the multi-task stage. The worker ids in the result are what the
        /// worker-level methods below take.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetMultiTaskWorkers(int stageId);
        
        /// <summary>
        /// User, position and sign role are typed object so any of them can be sent as null. The
        /// returned int is the worker id used by DelMultiTaskWorker and the SetMultiTaskWorker
        /// methods.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        int AddMultiTaskWorker(int stageId, object userId, object positionId, object signRoleId);
        
        /// <summary>
        /// Same as AddMultiTaskWorker, with two extra flags that switch the appointer-workers check
        /// and the sign-role check on or off.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        int AddMultiTaskWorkerEx(int stageId, object userId, object positionId, object signRoleId, bool checkAppointerWorkers, bool checkSignRole);

        /// <summary>
        /// AddMultiTaskWorkerEx with the worker's user group (any of the ids may be null).
        /// </summary>
        int AddMultiTaskWorkerEx2(int stageId, object userId, object positionId, object signRoleId, bool checkAppointerWorkers, bool checkSignRole, object groupId);
        
        /// <summary>
        /// Removes the worker given by workerId.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void DelMultiTaskWorker(int workerId);
        
        /// <summary>
        /// userId and positionId are set together in one call. Either may be null, because both are
        /// typed object.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetMultiTaskWorkerUserPosition(int workerId, object userId, object positionId);

        /// <summary>
        /// SetMultiTaskWorkerUserPosition with the worker's user group.
        /// </summary>
        void SetMultiTaskWorkerUserPositionGroup(int workerId, object userId, object positionId, object groupId);
        
        /// <summary>
        /// signRoleId is typed object, so it may be sent as null.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetMultiTaskWorkerSignRole(int workerId, object signRoleId);
        
        /// <summary>
        /// decision is an int code and resolution is free text. The codes are defined by the
        /// implementation.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SetMultiTaskWorkerDecision(int workerId, int decision, string resolution);
        
        /// <summary>
        /// Returns the combined decision for the stage as a single int.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        int GetMultiTaskDecisionResult(int stageId);
        
        /// <summary>
        /// quorum is read together with quorumUnit, and rejectImmediate is a separate switch.
        /// timeLimit, planEnd and timeConstraint are typed object so they can be left null. The
        /// parameter order must match UpdateMultiTask, because both describe the same stage
        /// settings.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        int CreateMultiTask(int bpId, string task, object timeLimit, object planEnd, int control, int isActive, object timeConstraint, int checkBPStart, int quorum, int quorumUnit, bool rejectImmediate, int appointerWorkers);
        
        /// <summary>
        /// Same settings as CreateMultiTask, plus the target stageId and a checkAccess flag. When
        /// you add a setting, change both signatures so they keep the same order.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void UpdateMultiTask(int stageId, string task, object timeLimit, object planEnd, int control, int isActive, object timeConstraint, int checkBPStart, int quorum, int quorumUnit, bool rejectImmediate, int appointerWorkers, bool checkAccess);
        
        /// <summary>
        /// Batch form of the stage information query, taking an array of stage ids.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetInfoAboutStages(int[] stageIds);
        
        /// <summary>
        /// Detail for a single worker, keyed by the id from AddMultiTaskWorker.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetInfoAboutMultiTaskWorker(int workerId);
        
        /// <summary>
        /// The dates are typed object so either bound can be sent as null. Stage states, process
        /// states and workers are passed as strings whose format is parsed by the implementation.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        TableResult GetTaskList(int[] stageIds, object dateBegin, object dateEnd, string stageStates, string bpStates, string workers);
        #endregion
        #endregion
    }
    #endregion
}
