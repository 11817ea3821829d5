/*
 * Applies requested changes to a multitask's executor list and moves the workflow on once the
 * multitask's combined decision is known. UpdateExecutors reads the current workers once, then
 * runs additions, edits and deletions in that order, each checked against that starting snapshot
 * rather than the rows changed along the way. NavigateIfNeeded reads the decision result; on
 * Performed it completes the stage, starts the next one and notifies the next sequential item's
 * executor. On Rejected it rolls back the stages between this multitask and the rejection target.
 */
namespace Welletec.Plm.AppServer.WorkFlow;

using global::AppServer.Contracts.DTO.Workflow;
using global::AppServer.Contracts.Enums.Workflow;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using System.Data;

internal partial class RouteItemsSystem : ServiceComponentBase, IRouteItemsContract
{
	/// <summary>
	/// Business-process component used here only to read route info, which decides how executor
	/// edits are applied.
	/// </summary>
	private BPSystem WFBP { get; }

	private void UpdateExecutors(int id, UpdateMultitaskExecutorsSection executorsSection)
	{
		var currentExecutorsRaw = GetMultiTaskWorkers(id).ReadToEnumerable<DtoWFV_GetMultiTaskWorkers>().ToList();
		// Update and delete requests are honoured only for worker ids found in this snapshot.
		var currentExecutors = currentExecutorsRaw.ToDictionary(ce => ce._ID);
		// Rows split by kind: user-bound, user-less with _ID_ROLE (matched against PostId), and
		// user-less with _USER_GROUP_ID (matched against RoleId).
		var currentUsers = currentExecutorsRaw.Where(x => x._ID_USER is not null).Select(x => x._ID_USER!.Value).ToHashSet();
		var currentOnlyPostIds = currentExecutorsRaw.Where(x => x._ID_USER is null && x._ID_ROLE is not null).Select(x => x._ID_ROLE!.Value).ToHashSet();
		var currentOnlyRoleIds = currentExecutorsRaw.Where(x => x._ID_USER is null && x._USER_GROUP_ID is not null).Select(x => x._USER_GROUP_ID!.Value).ToHashSet();

		if (executorsSection.AddExecutors?.Any() == true)
		{
			// Any entry with a UserId counts as a user executor whatever its post or role. Users
			// already present are skipped and repeats collapse to the first, so request users 5, 5
			// and 7 with 7 existing add one row for 5.
			var executorsAdding = executorsSection.AddExecutors
				.Where(x => x?.Executor is not null)
				.Where(x => x.Executor.UserId is not null)
				.Where(x => !currentUsers.Contains(x.Executor.UserId!.Value))
				.DistinctBy(x => x.Executor.UserId!.Value)
				.ToList();

			// Post-only entries need both UserId and RoleId to be null.
			var postAdding = executorsSection.AddExecutors
				.Where(x => x?.Executor is not null)
				.Where(x => x.Executor.UserId is null && x.Executor.PostId is not null && x.Executor.RoleId is null)
				.Where(x => !currentOnlyPostIds.Contains(x.Executor.PostId!.Value))
				.DistinctBy(x => x.Executor.PostId!.Value)
				.ToList();

			var roleAdding = executorsSection.AddExecutors
				.Where(x => x?.Executor is not null)
				.Where(x => x.Executor.UserId is null && x.Executor.PostId is null && x.Executor.RoleId is not null)
				.Where(x => !currentOnlyRoleIds.Contains(x.Executor.RoleId!.Value))
				.DistinctBy(x => x.Executor.RoleId!.Value)
				.ToList();

			// An entry with post and role but no user matches none of the three filters and is not
			// added.
			executorsAdding.AddRange(postAdding);
			executorsAdding.AddRange(roleAdding);

			foreach (var executorAdd in executorsAdding)
			{
				AddMultiTaskWorkerEx2(id, executorAdd.Executor?.UserId, executorAdd.Executor?.PostId, executorAdd.SignRole?.SignRoleId, true, true, executorAdd.Executor?.RoleId);
			}
		}

		if (executorsSection.UpdateExecutors?.Any() == true)
		{
			// Route lookups happen only when edits are requested; First throws if no info row
			// comes back.
			var INFORouteId = GetInfoAboutMultiTask(id).ReadToEnumerable<DtoWFV_GetInfoAboutMultiTask>().First()._ID_ROUTE;
			var isTypicalRoute = WFBP.GetInfoAboutRoute(INFORouteId).ReadToEnumerable<DtoWFV_GetBPInfo>().First()._IS_TYPICAL == 1;

			// Only known ids that carry an executor or sign-role change are kept; for repeated ids
			// the first entry wins.
			var updateExecutorsList = executorsSection.UpdateExecutors
				.Where(x => x != null)
				.Where(x => currentExecutors.ContainsKey(x.ExecutorId))
				.Where(x => x.Executor != null || x.SignRole != null)
				.DistinctBy(x => x.ExecutorId)
				.ToList();

			foreach (var executorEdit in updateExecutorsList)
			{
				var currentExecutorInfo = currentExecutors[executorEdit.ExecutorId];
				var executorInfoChanged = false;

				// A change needs at least one id set and a (user, post, role) triple differing
				// from the stored row; nullable comparison treats null against a value as a
				// difference.
				if (executorEdit.Executor is not null &&
					(executorEdit.Executor.UserId is not null ||
					executorEdit.Executor.PostId is not null ||
					executorEdit.Executor.RoleId is not null) &&
					!(executorEdit.Executor.UserId == currentExecutorInfo._ID_USER &&
					executorEdit.Executor.PostId == currentExecutorInfo._ID_ROLE &&
					executorEdit.Executor.RoleId == currentExecutorInfo._USER_GROUP_ID))
				{
					// On a non-typical route the existing worker row is changed in place.
					if (!isTypicalRoute)
					{
						SetMultiTaskWorkerUserPositionGroup(executorEdit.ExecutorId, executorEdit.Executor.UserId, executorEdit.Executor.PostId, executorEdit.Executor.RoleId);
					}
					else
					{
						// On a typical route the worker is deleted and re-added with the new sign
						// role, or the old one if none was sent. The flag then stops the sign-role
						// step below from touching the deleted row.
						DelMultiTaskWorker(executorEdit.ExecutorId);
						var signRoleId = executorEdit.SignRole is not null ? executorEdit.SignRole.SignRoleId : currentExecutorInfo._SIGNROLE_ID;
						AddMultiTaskWorkerInternal(id, executorEdit.Executor.UserId, executorEdit.Executor.PostId, signRoleId, true, true, executorEdit.Executor.RoleId);
						executorInfoChanged = true;
					}
				}

				if (executorEdit.SignRole is not null && currentExecutorInfo._SIGNROLE_ID != executorEdit.SignRole.SignRoleId)
				{
					if (!executorInfoChanged)
					{
						SetMultiTaskWorkerSignRole(executorEdit.ExecutorId, executorEdit.SignRole.SignRoleId);
					}
				}
			}
		}

		// Ids not in the snapshot are dropped and duplicates removed before deleting.
		if (executorsSection.DeleteExecutorsIds?.Any() == true)
		{
			var executorsDeleting = executorsSection.DeleteExecutorsIds
				.Where(x => currentExecutors.ContainsKey(x))
				.ToHashSet();

			foreach (var executorId in executorsDeleting)
			{
				DelMultiTaskWorker(executorId);
			}
		}
	}

	/// <summary>
	/// Resolves the stage's route, then sets the task state using the enum's integer value.
	/// </summary>
	private void UpdateStateStageOrSubFlow(int id, UpdateStateStageOrSubFlowTypes newState, string message)
	{
		var multitaskInfo = GetInfoAboutStage(id).ReadToEnumerable<GetInfoAboutStageOutputDto>().First();

		SetTaskState(multitaskInfo.RouteId, id, (int)newState, message);
	}

	/// <summary>
	/// A null comment is stored as an empty string.
	/// </summary>
	private void UpdateDecision(int executorId, UpdateMultitaskDecisionTypes decision, string comment)
	{
		SetMultiTaskWorkerDecision(executorId, (int)decision, comment ?? "");
	}

	private void NavigateIfNeeded(int multitaskId, bool hasMakeDecision, string comment, bool hasDeleteExecutor)
	{
		var multitaskDecision = (MultiTaskDecisions)GetMultiTaskDecisionResult(multitaskId);
		var routeId = GetInfoAboutMultiTask(multitaskId).ToDataTable().AsEnumerable().Select(r => r.Field<int>("_ID_ROUTE")).First();
		// Message: the caller's comment (blank becomes empty) when a decision was made; a fixed
		// text for Performed or Rejected when an executor was deleted; otherwise empty.
		var messageText = hasMakeDecision
			? (!string.IsNullOrWhiteSpace(comment) ? comment : "")
			: (hasDeleteExecutor
				? multitaskDecision switch
				{
					MultiTaskDecisions.Performed => "Мультизадание автоматически выполнено после удаления исполнителя",
					MultiTaskDecisions.Rejected => "Мультизадание автоматически отклонено после удаления исполнителя",
					_ => ""
				}
				: "");

		// Short-circuiting means the state is written only for a Performed result, and follow-up
		// steps run only if SetItemStateEx reports success.
		if ((multitaskDecision == MultiTaskDecisions.Performed) && SetItemStateEx(multitaskId, (int)StageStates.Performed, 1, 1, messageText))
		{
			SendMessageWhenMultitaskStateChanged(routeId, multitaskId, messageText, StageStates.Performed);
			StartNextStage(routeId, multitaskId, 2);
			// The first next item with sequence type 0 gets an executor notification; if there is
			// none, nothing is sent.
			var nextTask = GetNextItems(multitaskId)
				.ToDataTable()
				.AsEnumerable()
				.Select(r => new
				{
					Id = r.Field<int>("_ID_ITEM"),
					SeqType = r.Field<short>("_SEQ_TYPE"),
					Active = r.Field<short>("_ACTIVE"),
					ItemType = r.Field<int>("_ITEM_TYPE")
				})
				.Where(x => x.SeqType == 0)
				.FirstOrDefault();

			if (nextTask is not null)
			{
				SendMessageNextStageExecutor(routeId, nextTask.Id);
			}
		}

		if ((multitaskDecision == MultiTaskDecisions.Rejected) && SetItemStateEx(multitaskId, (int)StageStates.Rejected, 1, 1, messageText))
		{
			SendMessageWhenMultitaskStateChanged(routeId, multitaskId, messageText, StageStates.Rejected);

			// The rejection target is the first next item with sequence type 1.
			var nextTaskForReject = GetNextItems(multitaskId)
				.ToDataTable()
				.AsEnumerable()
				.Select(r => new
				{
					Id = r.Field<int>("_ID_ITEM"),
					SeqType = r.Field<short>("_SEQ_TYPE"),
					Active = r.Field<short>("_ACTIVE"),
					ItemType = r.Field<int>("_ITEM_TYPE")
				})
				.Where(x => x.SeqType == 1)
				.FirstOrDefault();

			if (nextTaskForReject is not null)
			{
				var operationIds = GetStagesOnPath(multitaskId, nextTaskForReject.Id)
					.ToDataTable()
					.AsEnumerable()
					.Select(r => r.Field<int>("_ID_OPERATION"))
					.ToList();
				// Operation ids on the path are joined with ';', so 12 and 15 give "12;15".
				var sourcesIds = string.Join(';', operationIds);
				// Rollback and its message happen only when the target is active and its item type
				// is 1, 2 or 7.
				var needMessage = nextTaskForReject.Active == 1 &&
					((nextTaskForReject.ItemType == 1 || nextTaskForReject.ItemType == 7) || (nextTaskForReject.ItemType == 2 || nextTaskForReject.ItemType == 7));

				if (needMessage)
				{
					RollBackStagesSimple(multitaskId, nextTaskForReject.Id, sourcesIds, messageText);
					SendMessageWhenMultitaskRollback(routeId, multitaskId, nextTaskForReject.Id, sourcesIds, messageText);
				}
			}
		}
	}
}
