using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;
using Welletec.Plm.AppServer.WebApi.Enums;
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
        #region Поля

        /// <summary>
        /// Optional values are kept as plain fields, and the Maybe properties convert to and from
        /// them. A null field therefore means no value.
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
        /// These lists are never null after construction. Outside code sees only copies, so changes
        /// must go through AssignRole, CancelRole, AssignPost and CancelPost.
        /// </summary>
        private readonly IList<int> _roleIds;
        private readonly IList<int> _postIds;
        /// <summary>
        /// Always null or one of _postIds. The MainPostId setter checks this, and CancelPost clears
        /// the field when its post is removed.
        /// </summary>
        private int? _mainPostId;

        #endregion

        #region Свойства

        /// <summary>
        /// Имя пользователя
        /// </summary>
        public UserLogin Login 
        { 
            get => (UserLogin)_login; 
            set => _login = value; 
        }

        /// <summary>
        /// ФИО пользователя
        /// </summary>
        public UserFullName FullName { get; set; }

        /// <summary>
        /// Статус пользователя
        /// </summary>
        public UserStatuses Status { get; private set; }

        /// <summary>
        /// Профиль пользователя
        /// </summary>
        public UserProfile Profile { get; set; }

        /// <summary>
        /// Признак того, что пользователь - пользователь операционной системы
        /// true - является
        /// false - нет
        /// </summary>
        public bool IsOsUser { get; set; }

        /// <summary>
        /// Хэш пароля пользователя
        /// </summary>
        public Maybe<byte[]> PasswordHash { get; private set; }

        /// <summary>
        /// Описание пользователя
        /// </summary>
        public Maybe<string> Description 
        { 
            get => _description; 
            // A Maybe with no value is stored as null, so assigning Maybe.None clears the field.
            set => _description = value.GetValueOrDefault(); 
        }

        /// <summary>
        /// Email пользователя
        /// </summary>
        public Maybe<string> Email 
        {
            get => _email;
            set => _email = value.GetValueOrDefault();
        }

        /// <summary>
        /// Телефон пользователя
        /// </summary>
        public Maybe<string> Phone 
        {
            get => _phone;
            set => _phone = value.GetValueOrDefault();
        }

        /// <summary>
        /// Фотография пользователя
        /// </summary>
        public Maybe<byte[]> Photo 
        {
            get => _photo;
            set => _photo = value.GetValueOrDefault(); 
        }

        /// <summary>
        /// Skype пользователя
        /// </summary>
        public Maybe<string> Skype 
        {
            get => _skype;
            set => _skype = value.GetValueOrDefault();
        }

        /// <summary>
        /// Веб-страницы пользователя
        /// </summary>
        public Maybe<string> WebPage 
        {
            get => _webPage;
            set => _webPage = value.GetValueOrDefault();
        }

        /// <summary>
        /// Имя сервиса мгновенных сообщений
        /// </summary>
        public Maybe<string> InstantMessagingService 
        {
            get => _instantMessagingService;
            set => _instantMessagingService = value.GetValueOrDefault();
        }

        /// <summary>
        /// Путь к рабочему каталогу пользователя на сервере
        /// </summary>
        public Maybe<string> UserDirectory 
        { 
            get => _userDirectory; 
            set => _userDirectory = value.GetValueOrDefault(); 
        }

        /// <summary>
        /// Путь к рабочему каталогу пользователя на локальной машине
        /// </summary>
        public Maybe<string> FileDirectory 
        { 
            get => _fileDirectory; 
            set => _fileDirectory = value.GetValueOrDefault(); 
        }

        /// <summary>
        /// GUID SSO-пользователя
        /// </summary>
        public Guid? SSOGuid { get; set; }

        /// <summary>
        /// Список id ролей пользователя
        /// </summary>
        public IReadOnlyList<int> RoleIds => _roleIds.ToList();

        /// <summary>
        /// Список id должностей пользователя
        /// </summary>
        public IReadOnlyList<int> PostIds => _postIds.ToList();

        /// <summary>
        /// id основной должности пользователя
        /// </summary>
        public int? MainPostId
        {
            get => _mainPostId;
            set
            {
                // A post must be assigned with AssignPost before it can become the main post. Null
                // is always accepted and clears the main post.
                if (value != null && !_postIds.Contains(value.Value))
                    throw new ArgumentException($"Пользователю не назначена должность с Id = {value.Value}");
                _mainPostId = value;
            }
        }
        #endregion

        #region Конструктор

        public User(UserLogin login, UserFullName fullName, bool isOsUser, UserProfile profile)
        {
            Login = login ?? throw new ArgumentNullException(nameof(login));
            FullName = fullName ?? throw new ArgumentNullException(nameof(fullName));
            Profile = profile ?? throw new ArgumentNullException(nameof(profile));
            IsOsUser = isOsUser;

            // A new user starts enabled, with no roles, no posts, no main post and no password
            // hash.
            Status = UserStatuses.Available;
            _roleIds = new List<int>();
            _postIds = new List<int>();
        }

        #endregion

        #region Методы

        /// <summary>
        /// Устанавливает статус для пользователя
        /// </summary>
        /// <param name="status">Статус, который необходимо поставить</param>
        public User SetStatus(UserStatuses status)
        {
            // Rejects values cast from integers that have no named member in UserStatuses.
            if (!Enum.IsDefined(typeof(UserStatuses), status))
                throw new ArgumentOutOfRangeException(nameof(status));
            Status = status;
            // Returns the same instance so calls can be chained.
            return this;
        }

        /// <summary>
        /// Устанавливает хэш пароля из base64-строки
        /// </summary>
        /// <param name="base64Password">base64-строка с паролем</param>
        public User SetPasswordHashFromBase64String(string base64Password)
        {
            // Null, empty or whitespace input clears the hash instead of failing. Assigning null
            // gives a Maybe with no value.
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
                // Malformed base64 surfaces as ArgumentException. The hash keeps its previous
                // value, because the assignment above never completed.
                throw new ArgumentException("Указанный хэш пароля не является корректной строкой в формате Base64");
            }

            return this;
        }

        /// <summary>
        /// Назначает роль пользователю
        /// </summary>
        /// <param name="roleId">id роли</param>
        public void AssignRole(int roleId)
        {
            // Assigning the same id twice does nothing, so each role appears at most once. The id
            // is not checked against the database here; UnitOfWork.CheckExistRoleById does that
            // check.
            if (_roleIds.Contains(roleId))
                return;
            _roleIds.Add(roleId);
        }

        /// <summary>
        /// Отменяет назначение роли
        /// </summary>
        /// <param name="roleId">id роли</param>
        public void CancelRole(int roleId)
        {
            // Removing an id that is not assigned does nothing.
            _roleIds.Remove(roleId);
        }

        /// <summary>
        /// Назначает должность пользователю
        /// </summary>
        /// <param name="postId">id должности</param>
        public void AssignPost(int postId)
        {
            if (_postIds.Contains(postId))
                return;
            _postIds.Add(postId);
        }

        /// <summary>
        /// Отменяет назначение должности
        /// </summary>
        /// <param name="postId">id должности</param>
        public void CancelPost(int postId)
        {
            _postIds.Remove(postId);
            // Clears the main post if it was the one removed, which keeps the main post among the
            // assigned posts.
            if (_mainPostId != null && _mainPostId == postId)
                _mainPostId = null;
        }

        #endregion
    }
}
