/*
 * Validates a post name into an immutable value object compared by its trimmed text; every
 * instance is built through Create.
 */
using CSharpFunctionalExtensions;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Posts
{
    /// <summary>
    /// Название должности: required, stored trimmed, at most 255 characters after trimming (as UnitName).
    /// </summary>
    public sealed class PostName : ValueObject
    {
        public string Value { get; }

        private PostName(string value)
        {
            Value = value;
        }

        public static Result<PostName> Create(string value)
        {
            var maxLength = 255;

            if (string.IsNullOrWhiteSpace(value))
            {
                return Result.Failure<PostName>("Название должности является обязательным");
            }

            // Trimming comes before the length check, so "  abc  " is stored as "abc" and
            // surrounding spaces never count toward the limit.
            value = value.Trim();

            if (value.Length > maxLength)
            {
                return Result.Failure<PostName>($"Длина: название должности не должна превышать {maxLength} символов. Вы ввели {value.Length} символов");
            }

            return Result.Success(new PostName(value));
        }

        protected override IEnumerable<System.IComparable> GetEqualityComponents()
        {
            yield return Value;
        }

        public override string ToString() => Value;

        public static implicit operator string(PostName value) => value.Value;

        /// <summary>
        /// Throws, through Result.Value, when Create fails; call Create directly to get the failure
        /// as a Result.
        /// </summary>
        public static explicit operator PostName(string value) => Create(value).Value;
    }
}
