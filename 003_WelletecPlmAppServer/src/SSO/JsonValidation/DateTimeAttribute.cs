/*
 * Validation attribute that accepts a string property only if it parses as DateTime; null and real
 * DateTime values pass.
 */
namespace Welletec.Plm.AppServer.SSO.JsonValidation
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Атрибут определяющий строковое свойство DateTime в DTO
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class DateTimeAttribute : ValidationAttribute
    {
        /// <inheritdoc/>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Null passes so optional fields work; pair it with NotNull or NotEmpty to require a
            // value.
            if (value == null || value is DateTime)
            {
                return ValidationResult.Success;
            }

            var name = "Свойство " + validationContext.GetJsonPropertyName() + ' ';

            if (value is not string content)
            {
                return new ValidationResult(name + "не является корректной строкой");
            }

            // Uses DateTime.TryParse with the current culture, so an ISO 8601 timestamp parses
            // while "abc" or "" yields the error.
            if (!DateTime.TryParse(content, out var _))
            {
                return new ValidationResult(name + "не является корректным DateTime");
            }

            return ValidationResult.Success;
        }
    }
}
