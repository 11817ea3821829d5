/*
 * Validates and holds a role name. Create turns raw text into a RoleName or into a failed Result
 * with a Russian message. The casts convert between RoleName and string, and the explicit cast
 * from string goes through Create.
 */
using CSharpFunctionalExtensions;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Roles
{
    /// <summary>
    /// Название роли: required, stored trimmed, at most 255 characters after trimming (as UnitName).
    /// </summary>
    public sealed class RoleName : ValueObject
    {
        public string Value { get; }

        private RoleName(string value)
        {
            Value = value;
        }

        public static Result<RoleName> Create(string value)
        {
            var maxLength = 255;

            // Whitespace-only input fails here as missing, before trimming, so it never reaches
            // the length check.
            if (string.IsNullOrWhiteSpace(value))
            {
                return Result.Failure<RoleName>("Название роли является обязательным");
            }

            value = value.Trim();

            // Length is counted after trimming, so 260 characters with 10 leading spaces pass as
            // 250.
            if (value.Length > maxLength)
            {
                return Result.Failure<RoleName>($"Длина: название роли не должна превышать {maxLength} символов. Вы ввели {value.Length} символов");
            }

            return Result.Success(new RoleName(value));
        }

        protected override IEnumerable<System.IComparable> GetEqualityComponents()
        {
            yield return Value;
        }

        public override string ToString() => Value;

        public static implicit operator string(RoleName value) => value.Value;

        public static explicit operator RoleName(string value) => Create(value).Value;
    }
}
