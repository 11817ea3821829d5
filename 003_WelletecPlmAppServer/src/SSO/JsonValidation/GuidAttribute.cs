/*
 * Validation attribute that accepts a string property only if it parses as a Guid; null and typed
 * Guid values pass.
 */
namespace Welletec.Plm.AppServer.SSO.JsonValidation
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Атрибут определяющий строковое свойство Guid в DTO
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class GuidAttribute : ValidationAttribute
    {
        /// <inheritdoc/>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null || value is Guid)
            {
                return ValidationResult.Success;
            }

            // The message starts with the JSON key from GetJsonPropertyName, e.g. the id key for
            // SSOGuid.
            var name = "Свойство " + validationContext.GetJsonPropertyName() + ' ';

            if (value is not string content)
            {
                return new ValidationResult(name + "не является корректной строкой");
            }

            // Guid.TryParse accepts hyphenated, braced or 32-digit forms; "" left by trimming
            // fails here.
            if (!Guid.TryParse(content, out var _))
            {
                return new ValidationResult(name + "не является корректным Guid");
            }

            return ValidationResult.Success;
        }
    }
}
