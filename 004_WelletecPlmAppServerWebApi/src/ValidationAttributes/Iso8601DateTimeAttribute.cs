using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace Welletec.Plm.AppServer.WebApi.ValidationAttributes
{
    /// <summary>
    /// The value must be a date and time: a bound DateTimeOffset/DateTime that is set, or a string in
    /// ISO 8601 form (for example 2024-05-01T10:20:30+03:00). Null passes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class Iso8601DateTimeAttribute : ValidationAttribute
    {
        protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
        {
            var valid = value switch
            {
                null => true,
                DateTimeOffset offset => offset != default,
                DateTime dateTime => dateTime != default,
                string text => DateTimeOffset.TryParseExact(text, ["yyyy-MM-dd'T'HH:mm:ss.FFFFFFFK", "yyyy-MM-dd'T'HH:mm:ssK", "yyyy-MM-dd'T'HH:mmK"],
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out _),
                _ => false
            };
            return valid ? ValidationResult.Success
                : new ValidationResult($"Поле {validationContext.DisplayName} должно содержать дату и время в формате ISO 8601");
        }
    }
}
