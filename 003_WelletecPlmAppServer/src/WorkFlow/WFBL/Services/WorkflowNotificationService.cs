/*
 * Builds and sends workflow messages about route items (stages, subflows and multitasks). These go
 * as letters to the initiator, auditors, participants or a single executor, and as typed
 * notifications through the notification contract. Most public methods first call
 * MakeAutoMessageTemplate, which reads the route item and its route from the repositories. It
 * returns a subject and body that hold composite-format placeholders {0} and optionally {1}, which
 * the caller fills with a bracketed status text and a comment before sending. State changes are
 * also mapped to a WorkflowNotificationTypes code and passed to SendNotification, which logs and
 * swallows failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AppServer.Contracts.Enums.Workflow;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
using Welletec.Plm.AppServer.WebApi.Controllers.Routes;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Extensions;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;
using Welletec.Plm.Common.Log;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Services;

public sealed class WorkflowNotificationService
{
    private readonly INotificationContract _notificationContract;
    private readonly ICorrespondenceContract _correspondenceContract;
    private readonly RouteItemUsersRepository _routeItemUsersRepository;
    private readonly RouteItemRepository _routeItemRepository;
    private readonly RouteRepository _routeRepository;
    /// <summary>
    /// Fixed texts used in subjects and bodies. stc_WindowTitle starts every subject that
    /// MakeAutoMessageTemplate builds, and stc_Quote prefixes the quoted lines of the task and
    /// business-process sections.
    /// </summary>
    private const string stc_WindowTitle = "ЛОЦМАН WorkFlow";
    private const string stc_TaskExecutors = "исполнители мультизадания";
    private const string stc_Quote = ">";
    private const string stc_BusinessProcess = "Бизнес-процесс";
    private const string stc_TaskText = "Задание";
    private const string stc_Initiator = "Инициатор";
    private const string stc_EmptyObject = "Объект бизнес-процесса отсутствует";
    private const string stc_TextRemoveCoordinated2 = "С задания, которое выполнено Вами ранее, снят статус [Выполнено]. Задание возвращено на доработку." + "\r\n" + "Инициатор возврата на доработку: {0}";
    private const string stc_SubjRemoveCoordinated2 = "О снятии с задания статуса [Выполнено]";
    private const string stc_MessNewTask = "Вам поступило новое задание";
    private const string stc_SubjNewTask2 = "Вам поступило новое задание";
    private const string stc_MessRefused2 = "Исполнитель отказал в выполнении задания";
    private const string stc_SubjectRefused2 = "Об отказе";
    private const string stc_MessCoordinated = "Задание выполнено";
    private const string stc_SubjCoordinated2 = "О выполнении";
    private const string stc_SubjRefused2 = "Об отказе";
    private const string stc_SubjAnswer2 = "Приостановка";
    private const string stc_MessAnswer2 = "Исполнитель приостановил задание";

    
    /// <summary>
    /// Every dependency is required; a null argument throws ArgumentNullException at construction
    /// rather than failing later on first use.
    /// </summary>
    public WorkflowNotificationService(INotificationContract notificationContract, ICorrespondenceContract correspondenceContract, RouteItemUsersRepository routeItemUsersRepository, RouteItemRepository routeItemRepository, RouteRepository routeRepository)
    {
        _notificationContract = notificationContract ?? throw new ArgumentNullException(nameof(notificationContract));
        _correspondenceContract = correspondenceContract ?? throw new ArgumentNullException(nameof(correspondenceContract));
        _routeItemUsersRepository = routeItemUsersRepository ?? throw new ArgumentNullException(nameof(routeItemUsersRepository));
        _routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
        _routeRepository = routeRepository ?? throw new ArgumentNullException(nameof(routeRepository));
    }
    
    /// <summary>
    /// Reports a refusal: the template is built with a comment slot, filled with the refusal status
    /// and the comment, and sent to the initiator and then the auditors. Unlike
    /// SendAutoMessagesWithNotificationByItemState, these two sends are not wrapped in try/catch,
    /// so a contract failure propagates and skips the notification below.
    /// </summary>
    public void SendToInitiatorRollBack(int routeId, int routeItemId, RouteItemTypes routeItemType, string comment)
    {
        var (subject, template) = MakeAutoMessageTemplate(routeItemId, true);

        template = string.Format(template, "[Исполнитель отказал в выполнении задания]", comment);
        subject = string.Format(subject, "Об отказе");

        _notificationContract.SendMessageToInitiator(routeId, routeItemId,
            subject, template);

        _notificationContract.SendMessageToAuditors(routeId, routeItemId,
            subject, template);

        // Stage and Subflow both map to the refused-and-frozen code and MultiTask to its multitask
        // counterpart; any other item type gets the letters but no notification.
        if (routeItemType == RouteItemTypes.Stage
            || routeItemType == RouteItemTypes.Subflow)
        {
            SendNotification(WorkflowNotificationTypes.nt6_TaskRefusedAndFrozen,
                routeId,
                routeItemId,
                comment: comment);
        }
        else if (routeItemType == RouteItemTypes.MultiTask)
        {
            SendNotification(
                WorkflowNotificationTypes.nt51_multitask_RefusedAndFrozen,
                routeId,
                routeItemId,
                comment: comment);
        }
    }


    /// <summary>
    /// Sends state-change letters and then the matching notification. MakeAutoMessageTemplate
    /// throws PdmException when the item or route cannot be read or the item is not a stage,
    /// subflow or multitask, and then none of the sends happen.
    /// </summary>
    public void SendAutoMessagesWithNotificationByItemState(int routeId, int routeItemId, string message, RouteItemTypes routeItemType, RouteItemStates routeItemState)
    {
        var (authoMessageTitle, authoMessageBody) = MakeAutoMessageTemplate(routeItemId, true);

        if (string.IsNullOrWhiteSpace(authoMessageTitle) || string.IsNullOrWhiteSpace(authoMessageBody))
            return;

        // States outside Agreed, Frozen, Refused and Paused map to an empty string, so the body
        // then starts with "[]" and the subject keeps an empty slot after the title.
        var newStateAdition = GetAdditionToMessage(routeItemState);
        var subjectAdition = GetAdditionToSubject(routeItemState);

        // Only {0} and {1} remain as live placeholders because data parts of the template were
        // brace-escaped; message is a format argument, so braces inside it need no escaping.
        authoMessageBody =
            string.Format(authoMessageBody, "[" + newStateAdition + "]",
                message);
        authoMessageTitle = string.Format(authoMessageTitle, subjectAdition);

        using var loggerScope = Logger.LogScope(nameof(WorkflowNotificationService),
            new ScopeParameters
            {
                { "routeId", routeId },
                { "routeItemId", routeItemId },
                { "routeItemType", routeItemType },
                { "routeItemState", routeItemState },
            });

        // Each send is caught and logged separately, so a failure toward the initiator still lets
        // the auditor letter and the notification go out.
        try
        {
            _notificationContract.SendMessageToInitiator(routeId, routeItemId,
                authoMessageTitle, authoMessageBody);
        }
        catch (Exception e)
        {
            Logger.LogException(e);
        }


        // Paused items are reported to the initiator only; auditors are not told.
        if (routeItemState != RouteItemStates.Paused)
        {
            try
            {
                _notificationContract.SendMessageToAuditors(routeId, routeItemId,
                    authoMessageTitle, authoMessageBody);
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
        }

        // Runs even if both sends failed. For Stage and MultiTask, a state without a notification
        // code throws ArgumentOutOfRangeException from here, and this method does not catch it.
        SendNotificationByItemState(routeId, routeItemId, message, routeItemType, routeItemState);
    }

    /// <summary>
    /// Sends one letter about a rollback to the executor of stageId, naming the executor of
    /// stageSenderId in the body. A failed read of stageId throws PdmException 70106, and items
    /// that are not plain stages return without sending. messageCode 0 writes the text about a
    /// removed completed status; 1 writes the text about a new task caused by the sender's refusal.
    /// </summary>
    public void SendMsgWhenRollBack(int stageId, int messageCode, int stageSenderId, string message)
    {
        var routeItemInfoResult = _routeItemRepository.GetRouteItemInfoById(stageId);
        if (routeItemInfoResult.IsFailure)
        {
            throw new PdmException(70106, routeItemInfoResult.Error);
        }

        var routeItemInfo = routeItemInfoResult.Value;
        if (routeItemInfo.RouteItemType != RouteItemTypes.Stage)
            return;

        // Executor data of stageId; its post and user id are passed as the letter's addressee
        // arguments, while the post of stageSenderId is passed alongside.
        var senderUserInfo = _routeItemUsersRepository.GetStageInfo(stageId);

        var (subject, template) = MakeAutoMessageTemplate(stageId);
        var userStageSender = _routeItemUsersRepository.GetStageInfo(stageSenderId);
        // Gives "login (full name), post-or-group"; see GetUserInfoForRollBack for the fallbacks.
        var stageSenderComment = GetUserInfoForRollBack(userStageSender);

        switch (messageCode)
        {
            case 0:
                stageSenderComment = $"[С задания, которое выполнено Вами ранее, снят статус [Выполнено]. Задание возвращено на доработку.\r\nИнициатор возврата на доработку: {stageSenderComment}]";
                // The bracketed text goes into {0} and message into {1}; the template has both
                // slots because addComment defaults to true.
                template = string.Format(template, stageSenderComment, message);
                subject = string.Format(subject, stc_SubjRemoveCoordinated2);
                break;
            case 1:
                stageSenderComment = $"[Вам поступило новое задание]" + System.Environment.NewLine +$"(в связи с отклонением задания исполнителем: {stageSenderComment})";
                template = string.Format(template, stageSenderComment, message);
                subject = string.Format(subject, stc_SubjNewTask2);
                break;
        }

        _notificationContract.SendLetterByBPToOneUser(routeItemInfo.RouteId, userStageSender.PostId,
            senderUserInfo.PostId, senderUserInfo.UserId,
            subject, template);
    }

    /// <summary>
    /// Maps a state to a notification code only for Stage and MultiTask; other item types,
    /// including Subflow, send nothing. The mapping methods throw ArgumentOutOfRangeException for
    /// states other than Agreed, Canceled, Performed, Refused, Frozen and Paused, before
    /// SendNotification's try/catch is reached.
    /// </summary>
    public void SendNotificationByItemState(int routeId, int routeItemId, string message, RouteItemTypes routeItemType, RouteItemStates routeItemState)
    {
        switch (routeItemType)
        {
            case RouteItemTypes.Stage:
            {
                var notificationCode = GetNotificationCodeForStage(routeItemState);
                SendNotification(notificationCode, routeId, routeItemId, comment: message);
                break;
            }
            case RouteItemTypes.MultiTask:
            {
                var notificationCode = GetNotificationCodeForMultiTask(routeItemState);
                SendNotification(notificationCode, routeId, routeItemId, comment: message);
                break;
            }
        }
    }

    /// <summary>
    /// Announces a new task to the executors of an item by a letter created through the
    /// correspondence contract instead of the notification contract. The template is built without
    /// a comment slot, so exactly one format argument is supplied.
    /// </summary>
    public void SendMessageDoStartStage(int idItem, RouteItemTypes itemType, int routeId)
    {
        var (subject, template) = MakeAutoMessageTemplate(idItem, false);
        template = string.Format(template, "[Вам поступило новое задание]");
        subject = string.Format(subject, stc_SubjNewTask2);

        // The template is built first, so a missing or unsupported item throws even when nobody
        // would be notified; when no executor user id exists the method returns without creating a
        // letter.
        var isExecutorExist = CheckRouteItemUserId(idItem, itemType);
        if (!isExecutorExist.IsExecutorExist)
            return;

        var letterId = _correspondenceContract.NewLetter(0, subject, template, 0, 0, 0, -1, 0, "plaintext");

        // For a multitask every executor with a user id is added. For other items the single stage
        // user is added, and the null-forgiving operator relies on CheckRouteItemUserId setting
        // UserId whenever IsExecutorExist is true for non-multitask items.
        if (itemType == RouteItemTypes.MultiTask)
        {
            foreach (var user in isExecutorExist.Users!)
            {
                _correspondenceContract.AddRecipient(letterId, user, 1);
            }
        }
        else
        {
            _correspondenceContract.AddRecipient(letterId, isExecutorExist.UserId!.Value, 1);
        }
        // The letter is sent once, after all recipients are attached.
        _correspondenceContract.SendLetter(letterId);
    }

    /// <summary>
    /// Sends an automatic letter for a stage according to the message type. A null or whitespace
    /// comment is replaced by an empty string, so the {1} slot renders blank.
    /// </summary>
    public void SendStageAutoMessage(int stageId,
        WorkflowAutoMessageTypes messageType,
        string comment)
    {
        var routeItemInfoResult = _routeItemRepository.GetRouteItemInfoById(stageId);
        if (routeItemInfoResult.IsFailure)
        {
            throw new PdmException(70106, routeItemInfoResult.Error);
        }

        var routeItemInfo = routeItemInfoResult.Value;

        comment = !string.IsNullOrWhiteSpace(comment) ? comment : string.Empty;

        // NewTask is the only type built without the {1} slot, which matches its single-argument
        // Format call below; the other three types pass the status text and the comment.
        var (subject, template) =
            MakeAutoMessageTemplate(stageId, messageType != WorkflowAutoMessageTypes.NewTask);

        switch (messageType)
        {
            case WorkflowAutoMessageTypes.NewTask:
                subject = string.Format(subject, stc_SubjNewTask2);
                template = string.Format(template, "[Вам поступило новое задание]");
                break;
            case WorkflowAutoMessageTypes.Coordinated:
                subject = string.Format(subject, stc_SubjCoordinated2);
                template = string.Format(template, "[Задание выполнено]", comment);
                break;
            case WorkflowAutoMessageTypes.Paused:
                subject = string.Format(subject, stc_SubjAnswer2);
                template = string.Format(template, "[Исполнитель приостановил задание]", comment);
                break;
            case WorkflowAutoMessageTypes.Refused:
                subject = string.Format(subject, stc_SubjectRefused2);
                template = string.Format(template, "[Исполнитель отказал в выполнении задания]", comment);
                break;
        }

        // A new task goes only to the participant of this stage. Every other type goes to the
        // initiator and auditors, then to participants through two further calls with the item
        // arguments 0 and -1.
        if (messageType == WorkflowAutoMessageTypes.NewTask)
        {
            _notificationContract.SendMessageToParticipant(routeItemInfo.RouteId, stageId, string.Empty,
                subject, template);
        }
        else
        {
            _notificationContract.SendMessageToInitiator(routeItemInfo.RouteId, stageId, subject, template);
            _notificationContract.SendMessageToAuditors(routeItemInfo.RouteId, stageId, subject, template);
            _notificationContract.SendMessageToParticipant(routeItemInfo.RouteId, 0, string.Empty, subject,
                template);
            _notificationContract.SendMessageToParticipant(routeItemInfo.RouteId, -1, string.Empty, subject,
                template);
        }
    }

    /// <summary>
    /// Returns subject and body as composite format strings. Subject: title, ": {0} - ", route name
    /// and, for stages and subflows, " - post" or " - group". Body: a "{0}" line, an optional "{1}"
    /// line, a separator line, the executor section, the task text and the business-process
    /// section. Throws PdmException 70106 if the item cannot be read or has another type, and 70103
    /// if its route cannot be read. Every inserted data value passes through EscapeFormat, so a
    /// later string.Format replaces only {0} and {1}.
    /// </summary>
    private (string subject, string message) MakeAutoMessageTemplate(int stageId, bool addComment = true)
    {
        var routeItemInfoResult = _routeItemRepository.GetRouteItemInfoById(stageId);
        if (routeItemInfoResult.IsFailure)
        {
            throw new PdmException(70106, routeItemInfoResult.Error);
        }

        var routeItemInfo = routeItemInfoResult.Value;

        var routeInfoResult = _routeRepository.GetById(routeItemInfo.RouteId);
        if (routeInfoResult.IsFailure)
        {
            throw new PdmException(70103, routeInfoResult.Error);
        }

        var routeInfo = routeInfoResult.Value;

        // The type check comes after both reads, so a missing route is reported as 70103 even for
        // an item of an unsupported type.
        if (routeItemInfo.RouteItemType != RouteItemTypes.Stage && routeItemInfo.RouteItemType != RouteItemTypes.Subflow && routeItemInfo.RouteItemType != RouteItemTypes.MultiTask)
        {
            throw new PdmException(70106, $"Элемент маршрута с идентификатором \"{stageId}\" не является стадией, подпроцессом, мультизаданием");
        }

        var subjectMessageSb = new StringBuilder();
        var messageSb = new StringBuilder();

        subjectMessageSb.Append(stc_WindowTitle).Append(": {0} - ").Append(EscapeFormat(routeInfo.Name));

        messageSb.AppendLine("{0}");
        if (addComment)
        {
            messageSb.AppendLine("{1}");
        }
        messageSb.AppendLine("_______");

        // Stages and subflows show a single executor and add post or group to the subject;
        // multitasks list all executors with their decisions, in the body only.
        if (routeItemInfo.RouteItemType == RouteItemTypes.Stage || routeItemInfo.RouteItemType == RouteItemTypes.Subflow)
        {
            var userInfoForStage = _routeItemUsersRepository.GetStageInfo(stageId);
            subjectMessageSb.Append(EscapeFormat(GetSubjectStageExecutorInfo(userInfoForStage)));
            messageSb.Append(EscapeFormat(GetStageExecutorSection(userInfoForStage)));
        }
        else if (routeItemInfo.RouteItemType == RouteItemTypes.MultiTask)
        {
            messageSb.Append(EscapeFormat(GetMultiTaskExecutorsSection(stageId)));
        }

        messageSb.Append(EscapeFormat(GetTaskTextSection(stageId)));
        messageSb.Append(EscapeFormat(GetRouteInfoWithObjectSection(routeInfo)));

        return (subjectMessageSb.ToString(), messageSb.ToString());
    }

    /// <summary>
    /// Doubles braces so the value survives a later string.Format unchanged: "Plan {A}" becomes
    /// "Plan {{A}}", which formats back to "Plan {A}". Null becomes an empty string.
    /// </summary>
    private static string EscapeFormat(string? value)
    {
        return value?.Replace("{", "{{").Replace("}", "}}") ?? string.Empty;
    }

    /// <summary>
    /// Builds the sender description for rollback letters. The user part is "login (full name)"
    /// when both exist, or just the login; a full name without a login is dropped. Post is
    /// preferred over group. With login "u1", name "User One" and post "Engineer" the result is "u1
    /// (User One), Engineer"; with no data it is empty.
    /// </summary>
    private string GetUserInfoForRollBack(RouteStagesUserInfo senderUserInfo)
    {
        var userLogin = senderUserInfo.UserLogin;
        var userName = senderUserInfo.UserFullName;
        var userInfo = (!string.IsNullOrWhiteSpace(userLogin) && !string.IsNullOrWhiteSpace(userName))
            ? $"{userLogin} ({userName})"
            : (!string.IsNullOrWhiteSpace(userLogin) ? userLogin : string.Empty);

        var postName = senderUserInfo.PostName;
        var userGroupName = senderUserInfo.UserGroupName;
        var userPostGroupInfo = string.IsNullOrWhiteSpace(postName)
            ? (string.IsNullOrWhiteSpace(userGroupName) ? string.Empty : userGroupName)
            : postName;

        return (!string.IsNullOrWhiteSpace(userInfo) && !string.IsNullOrWhiteSpace(userPostGroupInfo))
            ? $"{userInfo}, {userPostGroupInfo}"
            : (!string.IsNullOrWhiteSpace(userInfo)
                ? userInfo
                : (!string.IsNullOrWhiteSpace(userPostGroupInfo) ? userPostGroupInfo : string.Empty));
    }

    /// <summary>
    /// Writes the post, or the group if there is no post. When a login exists it then adds ", full
    /// name (login)", or ", login" if there is no full name. Without a login only the post or group
    /// is written and the full name is ignored. The section always ends with a line break, so the
    /// task text starts on a new line.
    /// </summary>
    private string GetStageExecutorSection(RouteStagesUserInfo userInfoNotForMultitask)
    {
        var stageExecutorSb = new StringBuilder();

        if (!string.IsNullOrWhiteSpace(userInfoNotForMultitask.PostName))
        {
            stageExecutorSb.Append(userInfoNotForMultitask.PostName);
        }
        else if (!string.IsNullOrWhiteSpace(userInfoNotForMultitask.UserGroupName))
        {
            stageExecutorSb.Append(userInfoNotForMultitask.UserGroupName);
        }
        if (!string.IsNullOrWhiteSpace(userInfoNotForMultitask.UserLogin))
        {
            var login = userInfoNotForMultitask.UserLogin;

            if (!string.IsNullOrWhiteSpace(userInfoNotForMultitask.PostName) ||
                !string.IsNullOrWhiteSpace(userInfoNotForMultitask.UserGroupName))
                stageExecutorSb.Append(", ");

            if (!string.IsNullOrWhiteSpace(userInfoNotForMultitask.UserFullName))
            {
                var userName = userInfoNotForMultitask.UserFullName;
                stageExecutorSb.Append(userName).Append(" (").Append(login).AppendLine(")");
            }
            else
            {
                stageExecutorSb.AppendLine(login);
            }
        }
        else
        {
            stageExecutorSb.AppendLine();
        }

        return stageExecutorSb.ToString();
    }

    /// <summary>
    /// Returns " - post", else " - group", else empty; the leading separator lets it follow the
    /// route name directly in the subject.
    /// </summary>
    private string GetSubjectStageExecutorInfo(RouteStagesUserInfo userInfoStageOrSubflow)
    {
        var postName = userInfoStageOrSubflow.PostName;
        var userGroupName = userInfoStageOrSubflow.UserGroupName;

        var userPostGroupInfo =
            !string.IsNullOrWhiteSpace(postName) ? $" - {postName}" :
                !string.IsNullOrWhiteSpace(userGroupName) ? $" - {userGroupName}" : string.Empty;

        return userPostGroupInfo;
    }

    /// <summary>
    /// Returns nothing, not even the header, when the multitask has no users. Each user gets one
    /// line: post or group, then the full name or, failing that, the login, then " - " and the
    /// decision text. Unlike the stage section, the login is not shown when a full name exists.
    /// </summary>
    private string GetMultiTaskExecutorsSection(int multiTaskId)
    {
        var informationAboutUsers = _routeItemUsersRepository.GetMultiTaskUsersInfo(multiTaskId);

        if (informationAboutUsers.Count == 0)
            return string.Empty;

        var multiTaskSb = new StringBuilder();

        multiTaskSb.Append(stc_TaskExecutors)
            .Append(':')
            .AppendLine();

        foreach (var userInfo in informationAboutUsers)
        {
            if (!string.IsNullOrEmpty(userInfo.PostName))
            {
                multiTaskSb.Append(userInfo.PostName);
            }
            else if (!string.IsNullOrWhiteSpace(userInfo.UserGroupName))
            {
                multiTaskSb.Append(userInfo.UserGroupName);
            }

            if (!string.IsNullOrWhiteSpace(userInfo.UserLogin))
            {
                if (!string.IsNullOrWhiteSpace(userInfo.PostName) ||
                    !string.IsNullOrWhiteSpace(userInfo.UserGroupName))
                    multiTaskSb.Append(", ");

                if (!string.IsNullOrWhiteSpace(userInfo.UserFullName))
                {
                    multiTaskSb.Append(userInfo.UserFullName)
                        .Append(" - ");
                    multiTaskSb.AppendLine(GetWorkerStatus(userInfo.Decision));
                }
                else
                {
                    multiTaskSb.Append(userInfo.UserLogin)
                        .Append(" - ");
                    multiTaskSb.AppendLine(GetWorkerStatus(userInfo.Decision));
                }
            }
            else
            {
                // Without a login the line is the post or group followed directly by " - " and the
                // decision.
                multiTaskSb.Append(" - ");
                multiTaskSb.AppendLine(GetWorkerStatus(userInfo.Decision));
            }
        }

        return multiTaskSb.ToString();
    }

    /// <summary>
    /// Writes quoted lines for the process name and for the initiator login, with the full name in
    /// parentheses when present. With no object name, a quoted placeholder line ends the section
    /// early; otherwise an unquoted object line follows with optional version and type. No trailing
    /// line break is added, as this is the last part of the body.
    /// </summary>
    private string GetRouteInfoWithObjectSection(GetInfoAboutRouteOutputDto routeInfo)
    {
        var infoSb = new StringBuilder();

        infoSb.Append(stc_Quote).Append(stc_BusinessProcess)
            .Append(": ")
            .Append(routeInfo.Name)
            .AppendLine()
            .Append(stc_Quote)
            .Append(stc_Initiator)
            .Append(": ")
            .Append(routeInfo.OwnerLogin);

        if (!string.IsNullOrWhiteSpace(routeInfo.OwnerFullName))
        {
            infoSb.Append(" (").Append(routeInfo.OwnerFullName).Append(")");
        }

        infoSb.AppendLine();

        if (string.IsNullOrWhiteSpace(routeInfo.ObjectName))
        {
            infoSb.Append(stc_Quote).Append(stc_EmptyObject);

            return infoSb.ToString();
        }

        infoSb.Append("Объект бизнес-процесса: ").Append(routeInfo.ObjectName);

        if (!string.IsNullOrWhiteSpace(routeInfo.ObjectVersion))
        {
            infoSb.Append(", версия: ").Append(routeInfo.ObjectVersion);
        }

        if (!string.IsNullOrWhiteSpace(routeInfo.ObjectType))
        {
            infoSb.Append(", тип: ").Append(routeInfo.ObjectType);
        }

        return infoSb.ToString();
    }

    /// <summary>
    /// Reads the item's task text, converts it from RTF to plain text and writes a quoted header
    /// line, the quoted text and a blank line. Only the first line of a multi-line text gets the
    /// quote prefix. An empty or whitespace text yields an empty section.
    /// </summary>
    private string GetTaskTextSection(int stageId)
    {
        var description = _routeItemRepository.GetRouteItemTaskText(stageId);

        var sb = new StringBuilder();

        if (!string.IsNullOrWhiteSpace(description))
        {
            description = RtfConverter.ConvertToText(description);
            sb.Append(stc_Quote)
                .Append(stc_TaskText)
                .Append(':')
                .AppendLine()
                .Append(stc_Quote)
                .Append(description)
                .AppendLine()
                .AppendLine();
        }

        return sb.ToString();
    }

    /// <summary>
    /// Decisions other than the three listed give an empty string, leaving the executor line ending
    /// in " - ".
    /// </summary>
    private string GetWorkerStatus(MultiTaskDecisions decision)
    {
        return decision switch
        {
            MultiTaskDecisions.None => "нет решения",
            MultiTaskDecisions.Agreed => "согласовал",
            MultiTaskDecisions.Rejected => "отклонил",
            _ => ""
        };
    }

    /// <summary>
    /// Frozen and Refused share the refusal subject; states other than the four listed give an
    /// empty string.
    /// </summary>
    private string GetAdditionToSubject(RouteItemStates routeItemState)
    {
        return routeItemState switch
        {
            RouteItemStates.Agreed => stc_SubjCoordinated2,
            RouteItemStates.Frozen => stc_SubjectRefused2,
            RouteItemStates.Refused => stc_SubjectRefused2,
            RouteItemStates.Paused => stc_SubjAnswer2,
            _ => string.Empty
        };
    }

    /// <summary>
    /// Same state grouping as GetAdditionToSubject, but returns the body status texts that callers
    /// wrap in square brackets.
    /// </summary>
    private string GetAdditionToMessage(RouteItemStates routeItemState)
    {
        return routeItemState switch
        {
            RouteItemStates.Agreed => stc_MessCoordinated,
            RouteItemStates.Frozen => stc_MessRefused2,
            RouteItemStates.Refused => stc_MessRefused2,
            RouteItemStates.Paused => stc_MessAnswer2,
            _ => string.Empty
        };
    }
    /// <summary>
    /// Throws ArgumentOutOfRangeException for any state outside the six mapped, and its callers do
    /// not catch it. Frozen maps to the same refused-and-frozen code that SendToInitiatorRollBack
    /// uses for multitasks.
    /// </summary>
    private WorkflowNotificationTypes GetNotificationCodeForMultiTask(
    RouteItemStates newState)
    {
        return newState switch
        {
            RouteItemStates.Agreed => WorkflowNotificationTypes
                .nt48_multitask_coordinated,
            RouteItemStates.Canceled => WorkflowNotificationTypes
                .nt53_multitask_cancelled,
            RouteItemStates.Performed => WorkflowNotificationTypes
                .nt46_multitask_performed,
            RouteItemStates.Refused => WorkflowNotificationTypes
                .nt50_multitask_Refused,
            RouteItemStates.Frozen => WorkflowNotificationTypes
                .nt51_multitask_RefusedAndFrozen,
            RouteItemStates.Paused => WorkflowNotificationTypes
                .nt49_multitask_paused,
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    /// <summary>
    /// Stage counterpart of GetNotificationCodeForMultiTask with the same six states; Performed
    /// maps to nt2_TaskExamined and Paused to nt4_TaskAnswer.
    /// </summary>
    private WorkflowNotificationTypes GetNotificationCodeForStage(
        RouteItemStates newState)
    {
        return newState switch
        {
            RouteItemStates.Agreed => WorkflowNotificationTypes
                .nt3_TaskCoordinated,
            RouteItemStates.Canceled => WorkflowNotificationTypes
                .nt11_TaskCanceled,
            RouteItemStates.Performed => WorkflowNotificationTypes
                .nt2_TaskExamined,
            RouteItemStates.Refused => WorkflowNotificationTypes
                .nt5_TaskRefused,
            RouteItemStates.Frozen => WorkflowNotificationTypes
                .nt6_TaskRefusedAndFrozen,
            RouteItemStates.Paused => WorkflowNotificationTypes
                .nt4_TaskAnswer,
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    /// <summary>
    /// Passes the enum's numeric value to SendNotification2 with the route, stage, optional second
    /// stage (0 by default) and comment. Any exception from the contract is logged inside a scope
    /// carrying these ids and then swallowed, so callers cannot tell whether the notification was
    /// delivered.
    /// </summary>
    public void SendNotification(
        WorkflowNotificationTypes notificationType,
        int routeId,
        int stageId,
        int secondStageId = 0,
        string comment = "")
    {
        using var loggerScope = Logger.LogScope(nameof(WorkflowNotificationService),
            new ScopeParameters
            {
                { "routeId", routeId },
                { "stageId", stageId },
                { "secondStageId", secondStageId }
            });
        
        try
        {
            _notificationContract.SendNotification2((int)notificationType, routeId,
                stageId, secondStageId, comment);
        }
        catch (Exception e)
        {
            Logger.LogException(e);
        }
    }
    
    
    /// <summary>
    /// For a multitask, collects the user ids of all executors that have one, skipping entries
    /// without an id, and sets Users while leaving UserId null. For any other type, reads the stage
    /// info and sets UserId while leaving Users null. IsExecutorExist is true when at least one id
    /// was found.
    /// </summary>
    private (bool IsExecutorExist, int? UserId, List<int>? Users) CheckRouteItemUserId(int idItem, RouteItemTypes itemType)
    {
        if (itemType == RouteItemTypes.MultiTask)
        {
            var userIds = _routeItemUsersRepository.GetMultiTaskUsersInfo(idItem).Where(_ => _.UserId.HasValue)
                .Select(_ => _.UserId!.Value).ToList();
            return (userIds.Count > 0, null, userIds);
        }
        else
        {
            var stageUsersInfo = _routeItemUsersRepository.GetStageInfo(idItem);
            return (stageUsersInfo.UserId.HasValue, stageUsersInfo.UserId, null);
        }
    }
}
