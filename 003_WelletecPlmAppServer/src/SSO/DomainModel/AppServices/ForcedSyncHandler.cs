/*
 * Drives the full synchronisation as a fixed sequence of passes over the incoming data: roles,
 * units, posts, post links, users, then removals. Before a kind is handled, the SSO guids the
 * database already has for it are read into a set. That set picks update or register for each
 * item, and later gives the candidates for removal. Every action goes through one local function
 * that chains it onto a shared result, so the passes need no error checks of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.SSO.DomainModel.Commands;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using Welletec.Plm.AppServer.SSO.DomainModel.ForcedSync;
using Welletec.Plm.AppServer.SSO.DomainModel.Utils;
using Welletec.Plm.AppServer.SSO.DTO;
using Welletec.Plm.AppServer.SSO.DTO.ForcedSync;
using Welletec.Plm.AppServer.SSO.DTO.Posts;
using Welletec.Plm.AppServer.SSO.DTO.Roles;
using Welletec.Plm.AppServer.SSO.DTO.Units;
using Welletec.Plm.AppServer.SSO.DTO.Users;
using Welletec.Plm.AppServer.SSO.Utils;

namespace Welletec.Plm.AppServer.SSO.DomainModel.AppServices
{
   /// <summary>
   /// The forced sync: the whole org structure of the SSO service made the database's. It becomes the actions of the
   /// single events (what the database has by SSO guid is updated, what it lacks registered, parents before their
   /// units and posts; what it holds of the SSO service and the data no longer name is abolished), each turned into
   /// its command and handled as a message of its own. The first action that fails ends the sync with its error.
   /// </summary>
   public sealed class ForcedSyncHandler : ICommandHandler<ForcedSyncAllDataFromSSOCommand>
   {
      private readonly CommandAndQueryResolver _resolver;
      private readonly UnitOfWork _unitOfWork;

      public ForcedSyncHandler(CommandAndQueryResolver resolver, UnitOfWork unitOfWork)
      {
         _resolver = resolver ?? throw new ArgumentNullException(nameof(resolver));
         _unitOfWork = unitOfWork ?? throw new ArgumentNullException(nameof(unitOfWork));
      }

      public Result Handle(ForcedSyncAllDataFromSSOCommand command)
      {
         var data = command.Data;
         var result = Result.Success();
         // Each call wraps the event type and DTO in a ForcedSyncAction, turns it into its command
         // and handles it. Bind runs this only while result is still a success, so after a failure
         // every later call leaves result as it is and handles nothing, although its DTO is still
         // built.
         Result Run(MQEventTypes type, object dto) => result = result.Bind(() =>
            CommandManager.CreateCommand(new ForcedSyncAction(type, dto)).Bind(x => _resolver.Handle(x)));

         // Read once before any role is registered, so the set holds only the roles present at the
         // start; roles registered in this sync are never in it and cannot be picked for abolition
         // further down.
         var roles = _unitOfWork.Roles.Where(x => x.SSOGuid != null).Select(x => x.SSOGuid.Value).ToHashSet();
         foreach (var role in data.Roles)
         {
            if (roles.Contains(role.SSOGuid))
               Run(MQEventTypes.UpdateRoleData, new UpdateRoleDataDto { SSOGuid = role.SSOGuid.ToString(), Name = role.Name, Description = role.Description });
            else
               Run(MQEventTypes.RegisterRole, new RegisterRoleDto { SSOGuid = role.SSOGuid.ToString(), Name = role.Name, Description = role.Description });
         }

         var units = _unitOfWork.Units.Where(x => x.SSOGuid != null).Select(x => x.SSOGuid.Value).ToHashSet();
         // A unit's parent is looked up by SSO guid when the unit is registered, so a parent
         // created in this pass must come earlier; the known set lets units already in the
         // database count as placed.
         foreach (var unit in ParentsFirst(data.Units, units))
         {
            // A missing or empty parent guid becomes null, which the unit handlers take as a head
            // unit.
            var parent = unit.ParentUnitSSOGuid is { } p && p != Guid.Empty ? p.ToString() : null;
            if (units.Contains(unit.SSOGuid))
               Run(MQEventTypes.UpdateUnitData, new UpdateUnitDataDto { SSOGuid = unit.SSOGuid.ToString(), Name = unit.Name, ParentUnitSSOGuid = parent,
                  Description = unit.Description, Code = unit.Code, Phone = unit.Phone, WebPage = unit.WebPage });
            else
               Run(MQEventTypes.RegisterUnit, new RegisterUnitDto { SSOGuid = unit.SSOGuid.ToString(), Name = unit.Name, ParentUnitSSOGuid = parent,
                  Description = unit.Description, Code = unit.Code, Phone = unit.Phone, WebPage = unit.WebPage });
         }

         var posts = _unitOfWork.Posts.Where(x => x.SSOGuid != null).Select(x => x.SSOGuid.Value).ToHashSet();
         foreach (var post in data.Posts)
         {
            if (posts.Contains(post.SSOGuid))
               Run(MQEventTypes.UpdatePostData, new UpdatePostDataDto { SSOGuid = post.SSOGuid.ToString(), Name = post.Name, UnitSSOGuid = post.UnitSSOGuid.ToString(),
                  IsManager = post.IsManager, CanHaveDeputies = post.CanHaveDeputies, Description = post.Description, Code = post.Code });
            else
               Run(MQEventTypes.RegisterPost, new RegisterPostDto { SSOGuid = post.SSOGuid.ToString(), Name = post.Name, UnitSSOGuid = post.UnitSSOGuid.ToString(),
                  IsManager = post.IsManager, CanHaveDeputies = post.CanHaveDeputies, Description = post.Description, Code = post.Code });
         }
         // Links come in a second pass so that every post of the data exists before any post names
         // another as its deputy.
         foreach (var post in data.Posts)
         {
            foreach (var role in post.RoleSSOGuids)
               Run(MQEventTypes.AssignRoleToPost, new AssignRoleToPostDto { PostId = post.SSOGuid.ToString(), RoleId = role.ToString() });
            foreach (var deputy in post.DeputyPostSSOGuids)
               Run(MQEventTypes.AssignDeputyPostToPost, new AssignDeputyPostToPostDto { PostId = post.SSOGuid.ToString(), DeputyPostId = deputy.ToString() });
         }

         // User SSO guids are stored as strings and parsed here, so the set can be compared with
         // the data's Guid values.
         var users = _unitOfWork.Users.Where(x => x.SSOGuid != null).Select(x => Guid.Parse(x.SSOGuid)).ToHashSet();
         foreach (var user in data.Users)
         {
            var guid = user.SSOGuid.ToString();
            if (users.Contains(user.SSOGuid))
               Run(MQEventTypes.UpdateUserData, new UpdateUserDataDto { SSOGuid = guid, Login = user.Login, PasswordHash = user.PasswordHash,
                  FirstName = user.FirstName, LastName = user.LastName, MiddleName = user.MiddleName, Status = user.Status, IsOsUser = user.UseNtAuthentification,
                  Description = user.Description, Email = user.Email, Phone = user.Phone, Photo = user.Photo });
            else
               Run(MQEventTypes.RegisterUser, new RegisterUserDto { SSOGuid = guid, Login = user.Login, PasswordHash = user.PasswordHash,
                  FirstName = user.FirstName, LastName = user.LastName, MiddleName = user.MiddleName, Status = user.Status, IsOsUser = user.UseNtAuthentification,
                  Description = user.Description, Email = user.Email, Phone = user.Phone, Photo = user.Photo });
            Run(MQEventTypes.UpdateUserAdditionalData, new UpdateUserAdditionalDataDto { SSOGuid = guid,
               Attributes = user.Attributes.Select(x => new EntityAttributeValueDto { Name = x.Name, Value = x.Value }).ToList() });
            foreach (var post in user.PostSSOGuids)
               Run(MQEventTypes.AssignPostToUser, new AssignPostToUserDto { UserId = guid, PostId = post.ToString() });
            foreach (var role in user.RoleSSOGuids)
               Run(MQEventTypes.AssignRoleToUser, new AssignRoleToUserDto { UserSSOGuid = guid, RoleSSOGuid = role.ToString() });
         }

         // What the SSO service no longer names: users, posts, units (a unit goes with the units under it), roles.
         foreach (var user in users.Except(data.Users.Select(x => x.SSOGuid)))
            Run(MQEventTypes.DismissUser, new DismissUserDto { SSOGuid = user.ToString() });
         // Each removal set is the database's guids from before the sync minus those the data
         // names: database posts {P1, P2} and data posts {P2} abolish only P1.
         foreach (var post in posts.Except(data.Posts.Select(x => x.SSOGuid)))
            Run(MQEventTypes.AbolitionPost, new AbolitionPostDto { Id = post.ToString() });
         // Abolishing a unit also removes the units under it, so a sub-unit may already be gone
         // when its turn comes; the database is queried again and a missing unit is skipped rather
         // than failing. The success check comes first, so no query runs after a failure.
         foreach (var unit in units.Except(data.Units.Select(x => x.SSOGuid)))
            if (result.IsSuccess && _unitOfWork.Units.Any(x => x.SSOGuid == unit))
               Run(MQEventTypes.AbolitionUnit, new AbolitionUnitDto { SSOGuid = unit.ToString() });
         foreach (var role in roles.Except(data.Roles.Select(x => x.SSOGuid)))
            Run(MQEventTypes.AbolitionRole, new AbolitionRoleDto { SSOGuid = role.ToString() });

         // Success only if every action succeeded; otherwise it holds the error of the first
         // failing one.
         return result;
      }

      /// <summary> The units in an order where each comes after its parent (one the database has, or one listed before). </summary>
      private static List<UnitDto> ParentsFirst(IEnumerable<UnitDto> units, IReadOnlySet<Guid> known)
      {
         // Starts from the units the database already has, so a unit whose parent exists there is
         // ready in the first round.
         var placed = new HashSet<Guid>(known);
         var pending = units.ToList();
         var ordered = new List<UnitDto>();
         while (pending.Count > 0)
         {
            // A unit is ready when it has no parent or an empty one, when its parent is placed, or
            // when its parent is not pending at all. Example: A without a parent, B under A and C
            // under B give the rounds A, B, C.
            var ready = pending.Where(x => x.ParentUnitSSOGuid is not { } p || p == Guid.Empty || placed.Contains(p)
               || pending.All(y => y.SSOGuid != p)).ToList();
            // When nothing is ready, the pending units name each other in a cycle, so all of them
            // are taken in input order and the loop still ends.
            if (ready.Count == 0)
               ready = pending;
            ordered.AddRange(ready);
            placed.UnionWith(ready.Select(x => x.SSOGuid));
            // Each round removes at least one unit, so the loop runs at most once per unit.
            pending = pending.Except(ready).ToList();
         }
         return ordered;
      }
   }
}
