/*
 * Wraps a unit name that always passes validation: it is non-blank, trimmed and at most 255
 * characters. Create returns a failed Result with a message instead of throwing, while the
 * explicit string cast throws on invalid input. Two names are equal when their trimmed strings
 * match exactly.
 */
using CSharpFunctionalExtensions;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Units
{
    public sealed class UnitName : ValueObject
    {
        public string Value { get; }

        private UnitName(string value)
        {
            Value = value;
        }

        public static Result<UnitName> Create(string value)
        {
            var maxLength = 255;

            if (string.IsNullOrWhiteSpace(value))
            {
                return Result.Failure<UnitName>("Название подразделения является обязательным");
            }

            // Trimming happens before the length check, so "  Sales  " is stored as "Sales" and
            // only the trimmed length counts.
            value = value.Trim();

            if (value.Length > maxLength)
            {
                return Result.Failure<UnitName>($"Длина названия подразделения не должна превышать {maxLength} символов. Вы ввели {value.Length} символов");
            }

            return Result.Success(new UnitName(value));
        }

        protected override IEnumerable<System.IComparable> GetEqualityComponents()
        {
            yield return Value;
        }

        public override string ToString()
        {
            return Value;
        }

        public static implicit operator string(UnitName unitName)
        {
            return unitName.Value;
        }

        public static explicit operator UnitName(string value)
        {
            // Reading Value from a failed Result throws, so casting a blank or overlong string
            // fails at this point.
            return Create(value).Value;
        }
    }
}
