/*
 * Applies single SSO org structure commands through the org structure contract, finding each
 * target by its SSO guid with the lookup helpers at the end. Handlers chain those lookups with
 * Bind, so a command changes nothing until every role, unit and post it names is found. Its result
 * then carries the message of the first one missing. Registrations create the record through the
 * contract and then write the SSO guid on the new id through the session, which is the value later
 * lookups search by.
 */
using System;
using System.Linq;
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.SSO.DomainModel.Commands;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using Welletec.Plm.AppServer.SSO.DomainModel.Utils;
using Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO;

namespace Welletec.Plm.AppServer.SSO.DomainModel.AppServices
{
   /// <summary>
   /// The handlers of the SSO commands of roles, units and posts: each is found by its SSO guid through the unit of
   /// work and changed through the org structure, which the SSO synchronisation may change (its SSO check is off).
   /// What a command names and the database lacks gives a failed result. The org structure keeps no attributes of
   /// roles, units and posts: their additional data is dropped, as the user's handler drops the attributes a user does not keep.
   /// </summary>
   public sealed class OrgStructureCommandHandlers :
      ICommandHandler<RegisterRoleCommand>,
      ICommandHandler<AbolitionRoleCommand>,
      ICommandHandler<UpdateRoleDataCommand>,
      ICommandHandler<UpdateRoleAdditionalDataCommand>,
      ICommandHandler<RegisterUnitCommand>,
      ICommandHandler<AbolitionUnitCommand>,
      ICommandHandler<UpdateUnitDataCommand>,
      ICommandHandler<UpdateUnitAdditionalDataCommand>,
      ICommandHandler<ChangeParentUnitFromUnitCommand>,
      ICommandHandler<RegisterPostCommand>,
      ICommandHandler<AbolitionPostCommand>,
      ICommandHandler<UpdatePostDataCommand>,
      ICommandHandler<UpdatePostAdditionalDataCommand>,
      ICommandHandler<ChangeParentUnitFromPostCommand>,
      ICommandHandler<AssignRoleToPostCommand>,
      ICommandHandler<CancelRoleFromPostCommand>,
      ICommandHandler<AssignDeputyPostToPostCommand>,
      ICommandHandler<CancelDeputyPostFromPostCommand>
   {
      private readonly IOrgStructureContract _orgStructure;
      private readonly UnitOfWork _unitOfWork;

      public OrgStructureCommandHandlers(IOrgStructureContract orgStructure, UnitOfWork unitOfWork)
      {
         _orgStructure = orgStructure ?? throw new ArgumentNullException(nameof(orgStructure));
         // Called once at construction, before any handler uses the contract.
         _orgStructure.DisableSSOCheck();
         _unitOfWork = unitOfWork ?? throw new ArgumentNullException(nameof(unitOfWork));
      }

      #region Roles

      public Result Handle(RegisterRoleCommand command)
      {
         var data = command.Data;
         // Role names must be unique regardless of case: registering "Admins" while "admins"
         // exists fails before anything is created.
         if (_unitOfWork.Roles.Any(x => string.Equals(x.Name, data.Name, StringComparison.OrdinalIgnoreCase)))
            return Result.Failure($"Роль с Name = {data.Name} уже существует");
         var id = (int)_orgStructure.NewGroup(data.Name, data.Description, false);
         // Without this link, later commands such as assigning the role to a post could not find
         // it by SSO guid. A malformed guid string throws here instead of giving a failed result.
         _unitOfWork.Session.CED_SetOrgSSOGuid("role", id, Guid.Parse(data.SSOGuid));
         return Result.Success();
      }

      /// <summary>
      /// The role is removed by its stored name, which is found from the guid.
      /// </summary>
      public Result Handle(AbolitionRoleCommand command) =>
         Role(command.Data.SSOGuid).Tap(role => _orgStructure.DelGroup(role.Name));

      /// <summary>
      /// The current stored name selects the group, and the command's name replaces it; the admin
      /// flag is kept from the database.
      /// </summary>
      public Result Handle(UpdateRoleDataCommand command) =>
         Role(command.Data.SSOGuid).Tap(role => _orgStructure.UpdateGroup(role.Name, command.Data.Name, command.Data.Description, role.IsAdmin));

      /// <summary>
      /// Nothing is stored; the result only reports whether the role exists.
      /// </summary>
      public Result Handle(UpdateRoleAdditionalDataCommand command) => Role(command.Data.SSOGuid);

      #endregion

      #region Units

      public Result Handle(RegisterUnitCommand command)
      {
         var data = command.Data;
         // The parent is resolved first, so an unknown parent guid fails the command and no unit
         // is created.
         return ParentUnitId(data.ParentUnitSSOGuid).Tap(parentId =>
         {
            // Starts as null and is read back after the call as the new unit's id, so the call
            // fills it through ref; the update handlers pass the stored id instead.
            object id = null;
            _orgStructure.InsUpdDepartment(data.Name, parentId, data.Description, data.Code, data.Phone, data.WebPage, ref id);
            _unitOfWork.Session.CED_SetOrgSSOGuid("unit", (int)id, Guid.Parse(data.SSOGuid));
         });
      }

      public Result Handle(AbolitionUnitCommand command) =>
         Unit(command.Data.SSOGuid).Tap(unit => _orgStructure.DelDepartment(unit.Id));

      public Result Handle(UpdateUnitDataCommand command)
      {
         var data = command.Data;
         return Unit(data.SSOGuid).Bind(unit => ParentUnitId(data.ParentUnitSSOGuid).Tap(parentId =>
         {
            // The stored id selects the unit to change; the name, parent and details come from the
            // command.
            object id = unit.Id;
            _orgStructure.InsUpdDepartment(data.Name, parentId, data.Description, data.Code, data.Phone, data.WebPage, ref id);
         }));
      }

      public Result Handle(UpdateUnitAdditionalDataCommand command) => Unit(command.Data.SSOGuid);

      /// <summary> The unit moves under another parent, with the new name and SSO guid the SSO service gives it. </summary>
      public Result Handle(ChangeParentUnitFromUnitCommand command)
      {
         var data = command.Data;
         // An empty parent guid becomes null, which ParentUnitId takes as a head unit.
         var parentGuid = data.ParentUnitSSOGuid == Guid.Empty ? null : data.ParentUnitSSOGuid.ToString();
         return Unit(data.CurrentUnitSSOGuid.ToString()).Bind(unit => ParentUnitId(parentGuid).Tap(parentId =>
         {
            object id = unit.Id;
            // Only the name and parent come from the command; the description, code, phone and web
            // page are kept from the stored unit.
            _orgStructure.InsUpdDepartment(data.NewUnitName, parentId, unit.Description, unit.Code, unit.Phone, unit.WebPage, ref id);
            // The unit keeps its database id but takes the new SSO guid, so later commands must
            // name it by that guid.
            _unitOfWork.Session.CED_SetOrgSSOGuid("unit", unit.Id, data.NewUnitSSOGuid);
         }));
      }

      #endregion

      #region Posts

      public Result Handle(RegisterPostCommand command)
      {
         var data = command.Data;
         // A post must belong to a unit the database has; otherwise the command fails before
         // anything is inserted.
         return Unit(data.UnitSSOGuid).Tap(unit =>
         {
            object id = null;
            // The manager flag goes to the contract as 1 or 0.
            _orgStructure.InsUpdPosition2(data.Name, data.Description, unit.Id, data.Code, data.IsManager ? 1 : 0, data.CanHaveDeputies, ref id);
            _unitOfWork.Session.CED_SetOrgSSOGuid("unit", (int)id, Guid.Parse(data.SSOGuid));
         });
      }

      public Result Handle(AbolitionPostCommand command) =>
         Post(command.Data.Id).Tap(post => _orgStructure.DelRole(post.Id));

      public Result Handle(UpdatePostDataCommand command)
      {
         var data = command.Data;
         // The post and the command's unit must both exist, and the post is saved under that unit.
         return Post(data.SSOGuid).Bind(post => Unit(data.UnitSSOGuid).Tap(unit =>
         {
            object id = post.Id;
            _orgStructure.InsUpdPosition2(data.Name, data.Description, unit.Id, data.Code, data.IsManager ? 1 : 0, data.CanHaveDeputies, ref id);
         }));
      }

      public Result Handle(UpdatePostAdditionalDataCommand command) => Post(command.Data.SSOGuid);

      /// <summary> The post moves to another unit, with the new name and SSO guid the SSO service gives it. </summary>
      public Result Handle(ChangeParentUnitFromPostCommand command)
      {
         var data = command.Data;
         return Post(data.CurrentPostSSOGuid.ToString()).Bind(post => Unit(data.ParentUnitSSOGuid.ToString()).Tap(unit =>
         {
            object id = post.Id;
            // The name and unit come from the command and the rest from the stored post; a missing
            // manager value counts as 0, and any nonzero deputies value counts as true.
            _orgStructure.InsUpdPosition2(data.NewPostName, post.Description, unit.Id, post.Code, post.PostIsManager ?? 0, post.PostCanHaveDeputies != 0, ref id);
            _unitOfWork.Session.CED_SetOrgSSOGuid("unit", post.Id, data.NewPostSSOGuid);
         }));
      }

      /// <summary>
      /// If the post is missing, its message is returned and the role is not looked up.
      /// </summary>
      public Result Handle(AssignRoleToPostCommand command) =>
         Post(command.Data.PostId).Bind(post => Role(command.Data.RoleId).Tap(role => _orgStructure.AddRoleToPost(post.Id, role.Name)));

      public Result Handle(CancelRoleFromPostCommand command) =>
         Post(command.Data.PostId).Bind(post => Role(command.Data.RoleId).Tap(role => _orgStructure.DelPostRole(post.Id, role.Name)));

      /// <summary>
      /// The deputy is itself a post found by SSO guid, so both posts must be registered before
      /// they can be linked.
      /// </summary>
      public Result Handle(AssignDeputyPostToPostCommand command) =>
         Post(command.Data.PostId).Bind(post => Post(command.Data.DeputyPostId).Tap(deputy => _orgStructure.AddReplRole(post.Id, deputy.Id)));

      public Result Handle(CancelDeputyPostFromPostCommand command) =>
         Post(command.Data.PostId).Bind(post => Post(command.Data.DeputyPostId).Tap(deputy => _orgStructure.DelReplRole(post.Id, deputy.Id)));

      #endregion

      /// <summary>
      /// FirstOrDefault gives null when no role has the guid, and Maybe turns that into a failed
      /// result with the message. A malformed guid string throws from Guid.Parse instead.
      /// </summary>
      private Result<RoleDao> Role(string ssoGuid) =>
         Maybe.From(_unitOfWork.Roles.FirstOrDefault(x => x.SSOGuid == Guid.Parse(ssoGuid))).ToResult($"Роль с SSOGuid = {ssoGuid} не существует");

      private Result<UnitOrPostDao> Unit(string ssoGuid) =>
         Maybe.From(_unitOfWork.Units.FirstOrDefault(x => x.SSOGuid == Guid.Parse(ssoGuid))).ToResult($"Подразделение с SSOGuid = {ssoGuid} не существует");

      private Result<UnitOrPostDao> Post(string ssoGuid) =>
         Maybe.From(_unitOfWork.Posts.FirstOrDefault(x => x.SSOGuid == Guid.Parse(ssoGuid))).ToResult($"Должность с SSOGuid = {ssoGuid} не существует");

      /// <summary> The id of the parent unit; none for a head unit (no parent guid). </summary>
      private Result<int?> ParentUnitId(string ssoGuid) =>
         string.IsNullOrEmpty(ssoGuid) ? Result.Success<int?>(null) : Unit(ssoGuid).Map(unit => (int?)unit.Id);
   }
}
