/*
 * Turns one workflow event into a list of XML messages, one per recipient role. GetNotifies reads
 * the task and the process through the provider and gathers candidate users: the initiator, the
 * auditors and the executors expanded by GetExecutorUsers. The provider filters these candidates
 * for the event, then blocked and unknown users are dropped, the documents are picked and the
 * remaining rows are grouped by role. For each group, GetModel fills a WFNotifyModel and Serialize
 * writes it with XmlSerializer. The provider and the static tables are the only state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Welletec.Plm.AppServer.Common;

namespace Welletec.Plm.AppServer.Notification
{
   /// <summary>
   /// Builds the XML messages about a workflow event (WFNotifyModel): the participants of the process and of the
   /// task that the notify settings let through get one message per role, with the process, the task, the user's
   /// message and the documents in captioned blocks.
   /// </summary>
   class WFNotifyXmlGenerator
   {
      /// <summary>
      /// All reads go through this provider; the generator itself runs no queries.
      /// </summary>
      private readonly IWFNotifyDataProvider _provider;
      /// <summary>
      /// Written as the sender of every message.
      /// </summary>
      private const string FromLoodsman = "ЛОЦМАН:PLM";
      /// <summary>
      /// Prefix of the dialog label; notifications with the same label refer to the same process.
      /// </summary>
      private const string CommonDialogLabel = "Loodsman_Notification_System_Dialog_BP";
      /// <summary>
      /// The subjects of the workflow events; the codes of the tasks on execution and of the notes are not here.
      /// </summary>
      private static readonly Dictionary<WFNotifyCode, string> Subjects = new Dictionary<WFNotifyCode, string>
      {
         { WFNotifyCode.TaskComeToExecutor, "Вам поступило новое задание" },
         { WFNotifyCode.TaskAccepted, "Задание принято к выполнению" },
         { WFNotifyCode.TaskDone, "Задание выполнено" },
         { WFNotifyCode.ThereAreQuestions, "Уточнение по заданию" },
         { WFNotifyCode.Refuse, "Отказ от выполнения задания" },
         { WFNotifyCode.RefuseAndStop, "Возврат на доработку" },
         { WFNotifyCode.ExecutorDelayedTask, "Истекает срок выполнения задания" },
         { WFNotifyCode.BPDone, "Бизнес-процесс завершен" },
         { WFNotifyCode.BPStoped, "Бизнес-процесс остановлен" },
         { WFNotifyCode.ExecutorWasChanged, "Замена исполнителя задания" },
         { WFNotifyCode.TaskCancelled, "Задание отменено" },
         { WFNotifyCode.BPUserMessage, "Сообщение автора бизнес-процесса" },
         { WFNotifyCode.TaskReturned, "Задание возвращено" },
         { WFNotifyCode.RecursiveReturn, "Циклический возврат задания" },
         { WFNotifyCode.SimpleMessage, "Сообщение" },
         { WFNotifyCode.AddSubscriber, "Добавлен подписчик бизнес-процесса" },
         { WFNotifyCode.DelSubscriber, "Удален подписчик бизнес-процесса" },
         { WFNotifyCode.ChangePropBP, "Изменены свойства бизнес-процесса" },
         { WFNotifyCode.AddObjectBP, "Документы добавлены к бизнес-процессу" },
         { WFNotifyCode.DelObjectBP, "Документы удалены из бизнес-процесса" },
         { WFNotifyCode.TaskChangeProp, "Задание изменено" },
         { WFNotifyCode.TaskAddObject, "Документы добавлены к заданию" },
         { WFNotifyCode.TaskDelObject, "Документы удалены из задания" },
         { WFNotifyCode.MultiTaskComeToExecutor, "Вам поступило новое мультизадание" },
         { WFNotifyCode.MultiTaskDecide, "Примите решение по мультизаданию" },
         { WFNotifyCode.MultiTaskDone, "Мультизадание выполнено" },
         { WFNotifyCode.MultiTaskRefuse, "Отказ от выполнения мультизадания" },
         { WFNotifyCode.MultiTaskRefuseAndReturn, "Мультизадание возвращено на доработку" },
         { WFNotifyCode.MultiTaskExecutorsListChanged, "Изменен список исполнителей мультизадания" },
         { WFNotifyCode.MultiTaskCancelled, "Мультизадание отменено" },
         { WFNotifyCode.MultiTaskChangeProp, "Мультизадание изменено" },
         { WFNotifyCode.MultiTaskAddObject, "Документы добавлены к мультизаданию" },
         { WFNotifyCode.MultiTaskDelObject, "Документы удалены из мультизадания" }
      };
      /// <summary> The events that name the documents added or removed (settings.Ids, or settings.Id alone). </summary>
      private static readonly HashSet<WFNotifyCode> ObjectCodes = new HashSet<WFNotifyCode>
      {
         WFNotifyCode.AddObjectBP, WFNotifyCode.DelObjectBP, WFNotifyCode.TaskAddObject, WFNotifyCode.TaskDelObject,
         WFNotifyCode.MultiTaskAddObject, WFNotifyCode.MultiTaskDelObject
      };

      public WFNotifyXmlGenerator(IWFNotifyDataProvider provider)
      {
         _provider = provider;
      }

      /// <summary>
      /// settings.StageId names the task of the event (0 for an event of the process, settings.RouteId); a code
      /// with no subject here throws KeyNotFoundException. No recipient gives no message.
      /// </summary>
      public List<string> GetNotifies(WFNotifyCode code, WFNotifyGeneratorSettings settings)
      {
         // This lookup runs before settings.Subject is checked, so a custom subject does not save
         // an unknown code from KeyNotFoundException.
         var subject = Subjects[code];
         // A nonzero StageId takes precedence over RouteId: for stage 15 of route 7, bpId is 7
         // whatever settings.RouteId holds.
         var stage = settings.StageId != 0 ? _provider.GetStageInfo(settings.StageId) : null;
         var bpId = stage?.IdRoute ?? settings.RouteId;
         var bp = _provider.GetBPInfo(bpId);
         // Keyed by user id; used to drop blocked or unknown recipients and to name the owner, the
         // executors and the author.
         var users = _provider.GetUserList().ToDictionary(x => x._ID);

         var candidates = new List<(int, TBPRoles)>();
         // A process without an owner adds no initiator candidate.
         if (bp.IdOwner.HasValue)
         {
            candidates.Add((bp.IdOwner.Value, TBPRoles.bprInitiator));
         }
         candidates.AddRange(_provider.GetBProcAuditors(bpId).Select(x => (x._ID_USER, TBPRoles.bprAuditor)));
         // A user executor has its role cleared so that GetExecutorUsers does not also expand the
         // role. Without a stage, the executors of all route tasks of the process are taken.
         var executors = stage != null
            ? stage.Executors.Select(x => new ExecutorInfo { UserId = x.IdUser, RoleId = x.IdUser.HasValue ? null : x.IdRole })
            : _provider.GetRouteTasks(bpId).Select(x => new ExecutorInfo { UserId = x._ID_USER, RoleId = x._ID_USER.HasValue ? null : x._ID_ROLE });
         // Executors of frozen tasks are added when given, and every executor is expanded to user
         // ids with the executor role. Distinct later removes only pairs equal in both user and
         // role, so a user who is both initiator and executor stays as two candidates.
         candidates.AddRange(executors.Concat(settings.ExecutorsOfFrozenTasks ?? new List<ExecutorInfo>())
            .SelectMany(GetExecutorUsers).Select(x => (x, TBPRoles.bprExecutor)));

         // The users who are blocked (status 2) get nothing.
         var recipients = _provider.GetUsersAndRolesForNotify(code, bpId, settings.StageId, candidates.Distinct().ToList())
            .Where(x => users.TryGetValue(x._USER_ID, out var user) && user._STATUS != 2)
            .ToList();
         // Rows whose user id is missing from the user list are filtered out above, so users[...]
         // below always finds them; with no one left, no documents are read.
         if (recipients.Count == 0)
         {
            return new List<string>();
         }

         // Document events name their documents in settings: Ids when given, otherwise the single
         // Id through GetObjectInfo, which throws for a missing version. Other events list the
         // task's documents, or the process's documents when there is no task.
         var docs = ObjectCodes.Contains(code)
            ? (settings.Ids != null ? _provider.GetObjectsInfo(settings.Ids) : new List<ObjectInfo> { _provider.GetObjectInfo(settings.Id) })
            : stage != null ? _provider.GetStageDocs(settings.StageId) : _provider.GetBPDocs(bpId);
         // A caller's subject replaces the table text, and in both cases the route name is
         // appended: subject S on route R gives "S: R".
         if (!string.IsNullOrEmpty(settings.Subject))
         {
            subject = settings.Subject;
         }
         subject += ": " + bp.RouteName;

         // Each role group becomes one message whose recipients are that group's users; every
         // group gets the same subject and documents.
         return recipients.GroupBy(x => (TBPRoles)x._ROLE)
            .Select(group => Serialize(GetModel(code, settings, (TBPRoles)group.Key, group.Select(x => users[x._USER_ID]), subject, bpId, bp, stage, docs, users)))
            .ToList();
      }

      /// <summary> A user executes himself; a role or a group, through each of its users. </summary>
      private IEnumerable<int> GetExecutorUsers(ExecutorInfo executor)
      {
         // The first id that is set decides: a user id beats a role id, and a role id beats a
         // group id; with none set, no users are returned.
         if (executor.UserId.HasValue)
         {
            return new[] { executor.UserId.Value };
         }
         if (executor.RoleId.HasValue)
         {
            // The role is expanded through the provider on each call; no result is cached across
            // executors.
            return _provider.GetUserListForRole(executor.RoleId.Value).Select(x => x._ID);
         }
         if (executor.GroupId.HasValue)
         {
            return _provider.GetUserListForGroup(executor.GroupId.Value).Select(x => x._ID);
         }
         return Enumerable.Empty<int>();
      }

      /// <summary>
      /// Fills the info header, then the content blocks in a fixed order: message, process, task,
      /// documents, details. stage is null for a process event.
      /// </summary>
      private WFNotifyModel GetModel(WFNotifyCode code, WFNotifyGeneratorSettings settings, TBPRoles role, IEnumerable<DtoWFV_GetUserList> recipients,
         string subject, int bpId, BProcInfo bp, StageInfo stage, List<ObjectInfo> docs, Dictionary<int, DtoWFV_GetUserList> users)
      {
         var model = new WFNotifyModel();
         var info = model.InfoSection;
         // The enum member name, for example MNS_TaskDone.
         info.NotifyName = "MNS_" + code;
         info.GenerateTime = DateTime.Now.ToString();
         info.Subject = subject;
         info.From = FromLoodsman;
         // The label is the prefix, the encoded database name and the process id, so every message
         // of one process, for any role or task, shares a dialog.
         info.DialogLabel = string.Format("{0}-{1}-{2}", CommonDialogLabel, ConvertEx.Base64Encode(_provider.DbName), bpId);
         info.BpRole = role;
         foreach (var user in recipients)
         {
            // The agent is reached by the GUID, the mail by the address; a user may have either.
            if (!string.IsNullOrEmpty(user._GUID))
            {
               info.RecipientSection.Add("recipientguid", user._GUID);
            }
            if (!string.IsNullOrEmpty(user._MAIL))
            {
               info.RecipientSection.Add("recipient", user._MAIL);
            }
         }

         var content = model.ContentSection;
         content.Caption = subject;
         // Up to three texts, in the order user message, comment, multitask resolution; empty ones
         // are dropped, and the block is added only if any remain.
         var message = new[] { settings.Usermsg, settings.Comment, settings.MultiTaskResolution }.Where(x => !string.IsNullOrEmpty(x)).ToList();
         if (message.Count > 0)
         {
            var block = new Block((int)BlockTags.UserMsg, "Сообщение");
            block.Strings.AddRange(message.Select(x => String(x, StringType.Memo)));
            content.Blocks.Add(block);
         }

         var bpBlock = new Block((int)BlockTags.BP, "Бизнес-процесс");
         bpBlock.Strings.Add(String(bp.RouteName, StringType.MainText));
         // The initiator row appears only when the owner is in the user list; a missing mail gives
         // an empty link, which String turns into no action.
         if (bp.IdOwner.HasValue && users.TryGetValue(bp.IdOwner.Value, out var owner))
         {
            bpBlock.Strings.Add(String(GetUserName(owner._NAME, owner._FULLNAME), StringType.HyperLink, "Инициатор", UrlHolder.GetMailToURL(owner._MAIL)));
         }
         // An executor is sent to his tasks, the others to the processes.
         bpBlock.Commands.Add(role.HasFlag(TBPRoles.bprExecutor) && stage != null
            ? new Command(null, (int)Commands.OpenTasks, "Открыть задания")
            : new Command(null, (int)Commands.OpenBPs, "Открыть бизнес-процессы"));
         content.Blocks.Add(bpBlock);

         // The task block is added only for events of a task.
         if (stage != null)
         {
            var taskBlock = new Block((int)BlockTags.Task, "Задание");
            taskBlock.Strings.Add(String(stage.Task, StringType.MainText));
            if (stage.DateExecutionPlan.HasValue)
            {
               // The planned date is printed in the current culture's default format; without a
               // planned date there is no deadline row.
               taskBlock.Strings.Add(String(stage.DateExecutionPlan.Value.ToString(), StringType.Text, "Срок"));
            }
            foreach (var executor in stage.Executors)
            {
               // A user executor found in the list is shown by name; otherwise the stage row's
               // role name is used, and a null name becomes an empty string.
               var name = executor.IdUser.HasValue && users.TryGetValue(executor.IdUser.Value, out var user)
                  ? GetUserName(user._NAME, user._FULLNAME)
                  : executor.RoleName;
               taskBlock.Strings.Add(String(name, StringType.Memo, "Исполнитель"));
            }
            content.Blocks.Add(taskBlock);
         }

         // Without documents there is no block.
         if (docs.Count > 0)
         {
            var docsBlock = new Block((int)BlockTags.LinkedObj, "Документы");
            foreach (var doc in docs)
            {
               // Blank parts are trimmed as in the object notice, and each string links to the
               // object version in this database.
               var element = String($"{doc.TypeName} {doc.Product} {doc.VersionNumb}".Trim(), StringType.HyperLink, null, UrlHolder.GetObjectLink(_provider.DbName, doc.Id));
               // Only documents read with a state carry a status; those from GetObjectsInfo have
               // none.
               if (!string.IsNullOrEmpty(doc.StateName))
               {
                  element.Status.Add(new StatusElement { Value = doc.StateName });
               }
               docsBlock.Strings.Add(element);
            }
            content.Blocks.Add(docsBlock);
         }

         var details = new Block((int)BlockTags.Details, "Подробности");
         // The author is matched by login, ignoring case; if no user matches, the bare login is
         // shown.
         var author = users.Values.FirstOrDefault(x => string.Equals(x._NAME, _provider.CurrentUserName, StringComparison.OrdinalIgnoreCase));
         details.Strings.Add(String(author != null ? GetUserName(author._NAME, author._FULLNAME) : _provider.CurrentUserName, StringType.Text, "Автор события"));
         content.Blocks.Add(details);
         return model;
      }

      /// <summary>
      /// An empty action becomes null, the same as no action, and a null value becomes an empty
      /// string.
      /// </summary>
      private static StringElement String(string value, StringType type, string caption = null, string action = null)
      {
         return new StringElement { StringValue = value ?? string.Empty, Type = (int)type, Caption = caption, Action = string.IsNullOrEmpty(action) ? null : action };
      }

      /// <summary>
      /// Same layout as NotifyXmlGenerator.UserName: "Full Name (login)", or just the login when
      /// the full name is empty.
      /// </summary>
      private static string GetUserName(string name, string fullname)
      {
         return string.IsNullOrEmpty(fullname) ? name : fullname + " (" + name + ")";
      }

      /// <summary>
      /// Without the XML declaration of the writer, which is added by hand as the other generators do.
      /// </summary>
      private static string Serialize(WFNotifyModel model)
      {
         // Mapping an empty prefix to the empty namespace stops XmlSerializer from adding its xsi
         // and xsd namespace declarations to the root.
         var namespaces = new XmlSerializerNamespaces();
         namespaces.Add(string.Empty, string.Empty);
         using var text = new StringWriter();
         // The writer is disposed before the text is read, so all of its buffered output is
         // flushed into the StringWriter.
         using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true }))
         {
            new XmlSerializer(typeof(WFNotifyModel)).Serialize(writer, model, namespaces);
         }
         // The concatenation calls StringWriter.ToString, which gives the indented document after
         // the hand-written declaration.
         return "<?xml version=\"1.0\"?>" + text;
      }
   }
}
