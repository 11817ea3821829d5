/*
 * Validation attribute that fails only when the property is null; empty or blank strings pass, so
 * NotEmpty is used where text is required.
 */
namespace Welletec.Plm.AppServer.SSO.JsonValidation
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Атрибут, указывающий, что проверяемое свойство не может быть пустым.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class NotNullAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var name = "Свойство " + validationContext.GetJsonPropertyName() + ' ';
            if (value == null)
            {
                // The message names the JSON key via GetJsonPropertyName, e.g. id for SSOGuid.
                return new ValidationResult(name + "является обязательным");
            }

            return ValidationResult.Success;
        }
    }
}
