/*
 * Models a user as an aggregate. Login, full name, profile and status are always set. Optional
 * contact and directory fields sit in nullable backing fields exposed as Maybe values. Role and
 * post assignments are kept as sets of ids. The main post is tied to the post set: it can only be
 * set to an id already added with AssignPost, and CancelPost clears it when that post is removed,
 * so assign a post before making it the main one. Role and post ids are handed out as copies, so
 * changes go only through the Assign and Cancel methods.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using CSharpFunctionalExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Users
{
    /// <summary>
    /// Пользователь
    /// </summary>
    public sealed class User : AggregateRoot
    {
        /// <summary>
        /// Optional values are held as plain fields where null means absent, and the Maybe
        /// properties convert them on the way in and out.
        /// </summary>
        private string _login;
        private string _description;
        private string _email;
        private string _phone;
        private byte[] _photo;
        private string _skype;
        private string _webPage;
        private string _instantMessagingService;
        private string _userDirectory;
        private string _fileDirectory;

        /// <summary>
        /// Treated as sets: the Assign methods skip ids already present, so each id appears at most
        /// once.
        /// </summary>
        private readonly IList<int> _roleIds;
        private readonly IList<int> _postIds;
        /// <summary>
        /// Null when no main post is chosen; otherwise it is always one of _postIds, which the
        /// MainPostId setter and CancelPost keep true.
        /// </summary>
        private int? _mainPostId;

        /// <summary>
        /// Логин
        /// </summary>
        public UserLogin Login
        {
            // The login is stored as a string and converted to and from UserLogin on each access.
            get => (UserLogin)_login;
            set => _login = (string)value;
        }

        /// <summary>
        /// Признак учетной записи ОС
        /// </summary>
        public bool IsOsUser { get; set; }

        /// <summary>
        /// Полное имя
        /// </summary>
        public UserFullName FullName { get; set; }

        /// <summary>
        /// Состояние
        /// </summary>
        public UserStatuses Status { get; private set; }

        /// <summary>
        /// Профиль
        /// </summary>
        public UserProfile Profile { get; set; }

        /// <summary>
        /// Хэш пароля
        /// </summary>
        public Maybe<byte[]> PasswordHash { get; private set; }

        /// <summary>
        /// Описание
        /// </summary>
        public Maybe<string> Description
        {
            // Reading wraps the field, so a null field gives an empty Maybe; writing an empty
            // Maybe stores null through GetValueOrDefault.
            get => _description;
            set => _description = value.GetValueOrDefault();
        }

        /// <summary>
        /// Электронная почта
        /// </summary>
        public Maybe<string> Email
        {
            get => _email;
            set => _email = value.GetValueOrDefault();
        }

        /// <summary>
        /// Номер телефона
        /// </summary>
        public Maybe<string> Phone
        {
            get => _phone;
            set => _phone = value.GetValueOrDefault();
        }

        /// <summary>
        /// Фото
        /// </summary>
        public Maybe<byte[]> Photo
        {
            get => _photo;
            set => _photo = value.GetValueOrDefault();
        }

        /// <summary>
        /// Skype
        /// </summary>
        public Maybe<string> Skype
        {
            get => _skype;
            set => _skype = value.GetValueOrDefault();
        }

        /// <summary>
        /// Веб-сайт
        /// </summary>
        public Maybe<string> WebPage
        {
            get => _webPage;
            set => _webPage = value.GetValueOrDefault();
        }

        /// <summary>
        /// Сервис мгновенных сообщений
        /// </summary>
        public Maybe<string> InstantMessagingService
        {
            get => _instantMessagingService;
            set => _instantMessagingService = value.GetValueOrDefault();
        }

        /// <summary>
        /// Рабочий каталог
        /// </summary>
        public Maybe<string> UserDirectory
        {
            get => _userDirectory;
            set => _userDirectory = value.GetValueOrDefault();
        }

        /// <summary>
        /// Каталог вложений
        /// </summary>
        public Maybe<string> FileDirectory
        {
            get => _fileDirectory;
            set => _fileDirectory = value.GetValueOrDefault();
        }

        /// <summary>
        /// GUID пользователя
        /// </summary>
        public Guid? SSOGuid { get; set; }

        /// <summary>
        /// Идентификаторы ролей пользователя
        /// </summary>
        public IReadOnlyList<int> RoleIds
        {
            // Returns a new list on each read, so callers cannot change the user's roles through
            // it.
            get => _roleIds.ToList();
        }

        /// <summary>
        /// Идентификаторы должностей пользователя
        /// </summary>
        public IReadOnlyList<int> PostIds
        {
            // Same copying as RoleIds; posts change only through AssignPost and CancelPost.
            get => _postIds.ToList();
        }

        /// <summary>
        /// Идентификатор главной должности
        /// </summary>
        public int? MainPostId
        {
            get => _mainPostId;
            set
            {
                // Rejects a main post the user does not hold, while null is always accepted and
                // clears the main post. Example: with posts [5, 7], setting 9 throws and setting 7
                // succeeds.
                if (value.HasValue && !_postIds.Contains(value.Value))
                {
                    throw new ArgumentException($"Пользователю не назначена должность с Id = {value.Value}");
                }

                _mainPostId = value;
            }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public User(UserLogin login, UserFullName fullName, bool isOsUser, UserProfile profile)
        {
            // Login, full name and profile are required; a new user starts Active with no roles or
            // posts.
            Login = login ?? throw new ArgumentNullException(nameof(login));
            FullName = fullName ?? throw new ArgumentNullException(nameof(fullName));
            Profile = profile ?? throw new ArgumentNullException(nameof(profile));
            IsOsUser = isOsUser;
            Status = UserStatuses.Active;

            _roleIds = new List<int>();
            _postIds = new List<int>();
        }

        /// <summary>
        /// Установка состояния
        /// </summary>
        public User SetStatus(UserStatuses status)
        {
            // Rejects values that are not named members of UserStatuses, such as an arbitrary
            // integer cast to the enum.
            if (!Enum.IsDefined(status))
            {
                throw new ArgumentOutOfRangeException(nameof(status));
            }

            Status = status;

            // Returns the same instance so calls can be chained.
            return this;
        }

        /// <summary>
        /// Установка хэша пароля по строке Base64
        /// </summary>
        public User SetPasswordHashFromBase64String(string base64Password)
        {
            // Null, empty or whitespace input clears the hash instead of failing.
            if (string.IsNullOrWhiteSpace(base64Password))
            {
                PasswordHash = null;
                return this;
            }

            try
            {
                PasswordHash = Convert.FromBase64String(base64Password);
            }
            catch (FormatException)
            {
                // A malformed string surfaces as ArgumentException, and the original
                // FormatException is not attached to it.
                throw new ArgumentException($"Указанный хэш пароля не является корректной строкой в формате Base64");
            }

            return this;
        }

        /// <summary>
        /// Назначить роль
        /// </summary>
        public void AssignRole(int roleId)
        {
            // Assigning a role the user already has does nothing, which keeps the ids unique.
            if (_roleIds.Contains(roleId))
            {
                return;
            }

            _roleIds.Add(roleId);
        }

        /// <summary>
        /// Отменить роль
        /// </summary>
        public void CancelRole(int roleId)
        {
            // Removing a role the user does not have does nothing.
            _roleIds.Remove(roleId);
        }

        /// <summary>
        /// Назначить должность
        /// </summary>
        public void AssignPost(int postId)
        {
            if (_postIds.Contains(postId))
            {
                return;
            }

            _postIds.Add(postId);
        }

        /// <summary>
        /// Отменить должность
        /// </summary>
        public void CancelPost(int postId)
        {
            _postIds.Remove(postId);

            // Keeps the main post among the assigned posts. Example: with posts [5, 7] and main
            // post 7, CancelPost(7) leaves posts [5] and no main post.
            if (_mainPostId.HasValue && _mainPostId.Value.Equals(postId))
            {
                _mainPostId = null;
            }
        }
    }
}
