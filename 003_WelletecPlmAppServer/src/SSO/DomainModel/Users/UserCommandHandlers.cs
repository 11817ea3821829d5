/*
 * Applies SSO user commands to the local user store. Each handler parses the SSO guid strings in
 * the command with Guid.Parse and loads the user through the repository. Most handlers then go
 * through Update, which runs the change, asks the repository whether the changed user may be
 * written, and writes it only if allowed. Registration and dismissal have their own
 * check-then-write pairs. Role and post guids become local ids through the unit of work before the
 * user is changed, and each refusal comes back as a failed Result with a Russian message.
 */
using System;
using System.Linq;
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.SSO.DomainModel.Commands;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using Welletec.Plm.AppServer.SSO.DomainModel.Utils;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Users
{
   /// <summary>
   /// The handlers of the users' SSO commands: the user is found by its SSO guid, changed as the message says and
   /// written through the user repository, whose checks turn a refused change into a failed result.
   /// </summary>
   public sealed class UserCommandHandlers :
      ICommandHandler<RegisterUserCommand>,
      ICommandHandler<UpdateUserDataCommand>,
      ICommandHandler<DismissUserCommand>,
      ICommandHandler<UpdateUserStatusCommand>,
      ICommandHandler<SetNewUserPasswordCommand>,
      ICommandHandler<UpdateUserPhotoCommand>,
      ICommandHandler<UpdateUserAdditionalDataCommand>,
      ICommandHandler<AssignRoleToUserCommand>,
      ICommandHandler<CancelRoleFromUserCommand>,
      ICommandHandler<AssignPostToUserCommand>,
      ICommandHandler<CancelPostFromUserCommand>,
      ICommandHandler<SetMainPostToUserCommand>
   {
      private readonly UserRepository _users;
      private readonly UnitOfWork _unitOfWork;

      public UserCommandHandlers(UserRepository users, UnitOfWork unitOfWork)
      {
         _users = users ?? throw new ArgumentNullException(nameof(users));
         _unitOfWork = unitOfWork ?? throw new ArgumentNullException(nameof(unitOfWork));
      }

      /// <summary> A new user gets the system profile; its data are those of the message. </summary>
      public Result Handle(RegisterUserCommand command)
      {
         var data = command.Data;
         // The login cast throws if the login is blank or longer than 255 characters after
         // trimming, and Guid.Parse throws on a malformed guid. Such a message ends in an
         // exception, not a failed Result.
         var user = new User((UserLogin)data.Login, FullName(data.LastName, data.FirstName, data.MiddleName), data.IsOsUser, UserProfile.System)
         {
            SSOGuid = Guid.Parse(data.SSOGuid),
            Description = Maybe.From(data.Description),
            Email = Maybe.From(data.Email),
            Phone = Maybe.From(data.Phone),
            Photo = Maybe.From(Photo(data.Photo))
         }.SetStatus(data.Status).SetPasswordHashFromBase64String(data.PasswordHash);

         // A refused registration returns the repository's failure unchanged, and nothing is
         // written.
         var canRegister = _users.CanRegister(user);
         if (canRegister.IsFailure)
            return canRegister;
         _users.Register(user);
         return Result.Success();
      }

      /// <summary>
      /// Every field is overwritten, so fields that the message leaves null become None (Maybe.From
      /// of null) rather than keeping their old values.
      /// </summary>
      public Result Handle(UpdateUserDataCommand command) => Update(command.Data.SSOGuid, user =>
      {
         var data = command.Data;
         user.Login = (UserLogin)data.Login;
         // FullName drops blank parts and trims the rest, so (" A ", "B", null) gives "A B".
         user.FullName = FullName(data.LastName, data.FirstName, data.MiddleName);
         user.IsOsUser = data.IsOsUser;
         user.Description = Maybe.From(data.Description);
         user.Email = Maybe.From(data.Email);
         user.Phone = Maybe.From(data.Phone);
         user.Photo = Maybe.From(Photo(data.Photo));
         // Status and password hash are also reset from the message, in that order.
         user.SetStatus(data.Status).SetPasswordHashFromBase64String(data.PasswordHash);
         return Result.Success();
      });

      /// <summary>
      /// Dismissal skips Update and its CanUpdateData check; only CanDismissUser decides.
      /// </summary>
      public Result Handle(DismissUserCommand command)
      {
         var user = _users.GetBySSOGuid(Guid.Parse(command.Data.SSOGuid));
         if (user is null)
            return NotFound(command.Data.SSOGuid);
         var canDismiss = _users.CanDismissUser(user);
         if (canDismiss.IsFailure)
            return canDismiss;
         _users.DismissUser(user);
         return Result.Success();
      }

      public Result Handle(UpdateUserStatusCommand command) =>
         Update(command.Data.SSOGuid, user => { user.SetStatus(command.Data.Status); return Result.Success(); });

      public Result Handle(SetNewUserPasswordCommand command) =>
         Update(command.Data.SSOGuid, user => { user.SetPasswordHashFromBase64String(command.Data.NewPasswordHash); return Result.Success(); });

      public Result Handle(UpdateUserPhotoCommand command) =>
         Update(command.Data.SSOGuid, user => { user.Photo = Maybe.From(Photo(command.Data.Photo)); return Result.Success(); });

      /// <summary> The attributes the SSO service keeps for a user: Skype, the web page and the messaging service. </summary>
      public Result Handle(UpdateUserAdditionalDataCommand command) => Update(command.Data.SSOGuid, user =>
      {
         // A null list counts as empty. Names outside the three cases are ignored, attributes the
         // list omits keep their values, and a repeated name keeps its last value.
         foreach (var attribute in command.Data.Attributes ?? [])
         {
            switch (attribute.Name)
            {
               case AttributeNameConstants.UserSkype:
                  user.Skype = Maybe.From(attribute.Value);
                  break;
               case AttributeNameConstants.UserWebPage:
                  user.WebPage = Maybe.From(attribute.Value);
                  break;
               case AttributeNameConstants.UserInstantMessagingService:
                  user.InstantMessagingService = Maybe.From(attribute.Value);
                  break;
            }
         }
         return Result.Success();
      });

      /// <summary>
      /// An unknown role guid fails in RoleId and leaves the user's roles alone; Tap passes the
      /// local id to AssignRole only on success.
      /// </summary>
      public Result Handle(AssignRoleToUserCommand command) =>
         Update(command.Data.UserSSOGuid, user => RoleId(command.Data.RoleSSOGuid).Tap(user.AssignRole));

      public Result Handle(CancelRoleFromUserCommand command) =>
         Update(command.Data.UserSSOGuid, user => RoleId(command.Data.RoleSSOGuid).Tap(user.CancelRole));

      /// <summary>
      /// UserId and PostId are looked up as SSO guids, in the same way as the other handlers' guid
      /// fields.
      /// </summary>
      public Result Handle(AssignPostToUserCommand command) =>
         Update(command.Data.UserId, user => PostId(command.Data.PostId).Tap(user.AssignPost));

      public Result Handle(CancelPostFromUserCommand command) =>
         Update(command.Data.UserId, user => PostId(command.Data.PostId).Tap(user.CancelPost));

      /// <summary>
      /// The main post must be one of the posts already assigned to the user; otherwise the handler
      /// fails and nothing is written.
      /// </summary>
      public Result Handle(SetMainPostToUserCommand command) => Update(command.Data.UserSSOGuid, user => PostId(command.Data.PostSSOGuid).Bind(postId =>
      {
         if (!user.PostIds.Contains(postId))
            return Result.Failure($"Пользователю не назначена должность с Id = {postId}");
         user.MainPostId = postId;
         return Result.Success();
      }));

      /// <summary> Changes the user of that SSO guid and writes it, unless the change or the repository's checks refuse. </summary>
      private Result Update(string ssoGuid, Func<User, Result> change)
      {
         var user = _users.GetBySSOGuid(Guid.Parse(ssoGuid));
         if (user is null)
            return NotFound(ssoGuid);
         // Bind runs CanUpdateData only after a successful change. If the change or the check is
         // refused, UpdateData is skipped, but the loaded user object stays changed in memory.
         var result = change(user).Bind(() => _users.CanUpdateData(user));
         if (result.IsSuccess)
            _users.UpdateData(user);
         return result;
      }

      private Result<int> RoleId(string ssoGuid)
      {
         // The first role with that SSO guid gives its local Id; no match gives a failure that
         // names the guid.
         var role = _unitOfWork.Roles.FirstOrDefault(x => x.SSOGuid == Guid.Parse(ssoGuid));
         return role is null ? Result.Failure<int>($"Роль с SSOGuid = {ssoGuid} не существует") : role.Id;
      }

      private Result<int> PostId(string ssoGuid)
      {
         var post = _unitOfWork.Posts.FirstOrDefault(x => x.SSOGuid == Guid.Parse(ssoGuid));
         return post is null ? Result.Failure<int>($"Должность с SSOGuid = {ssoGuid} не существует") : post.Id;
      }

      private static Result NotFound(string ssoGuid) => Result.Failure($"Пользователь с SSOGuid = {ssoGuid} не существует");

      /// <summary> "Фамилия Имя Отчество" of the parts given. </summary>
      private static UserFullName FullName(params string[] parts) =>
         (UserFullName)string.Join(" ", parts.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()));

      /// <summary>
      /// Null or empty text gives no photo, which the handlers store as None and so clear any
      /// existing photo. Text that is not valid base64 makes Convert.FromBase64String throw.
      /// </summary>
      private static byte[] Photo(string base64) => string.IsNullOrEmpty(base64) ? null : Convert.FromBase64String(base64);
   }
}
