/*
 * Validates and holds a user login. Create turns raw text into a UserLogin or into a failed Result
 * with a Russian message, and the explicit cast from string goes through Create, so a login that
 * breaks the rules cannot be cast without failing.
 */
using CSharpFunctionalExtensions;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Users
{
    /// <summary>
    /// Логин пользователя: required, stored trimmed, at most 255 characters after trimming (as UnitName).
    /// </summary>
    public sealed class UserLogin : ValueObject
    {
        public string Value { get; }

        private UserLogin(string value)
        {
            Value = value;
        }

        public static Result<UserLogin> Create(string value)
        {
            var maxLength = 255;

            // Null, empty and all-space logins fail as missing; trimming happens only after this
            // check.
            if (string.IsNullOrWhiteSpace(value))
            {
                return Result.Failure<UserLogin>("Логин пользователя является обязательным");
            }

            value = value.Trim();

            if (value.Length > maxLength)
            {
                return Result.Failure<UserLogin>($"Длина: логин пользователя не должна превышать {maxLength} символов. Вы ввели {value.Length} символов");
            }

            return Result.Success(new UserLogin(value));
        }

        /// <summary>
        /// Equality compares the trimmed text with string equality, so "Admin" and "admin" are
        /// different logins.
        /// </summary>
        protected override IEnumerable<System.IComparable> GetEqualityComponents()
        {
            yield return Value;
        }

        public override string ToString() => Value;

        public static implicit operator string(UserLogin value) => value.Value;

        public static explicit operator UserLogin(string value) => Create(value).Value;
    }
}
