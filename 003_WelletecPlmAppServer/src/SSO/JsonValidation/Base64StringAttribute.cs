/*
 * Validates a property's value as Base64 text: null passes, a non-string fails, and a string fails
 * if Convert.FromBase64String rejects it.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.SSO.JsonValidation
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class Base64StringAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value is null)
                return ValidationResult.Success;

            var errorStart = $"Свойство {validationContext.GetJsonPropertyName()} ";
            if (value is not string str)
                return new($"{errorStart}не является корректной строкой");
            try
            {
                // The decoded bytes are discarded; an empty string decodes to nothing and passes,
                // while malformed text throws into the catch.
                _ = Convert.FromBase64String(str);
            }
            catch
            {
                return new($"{errorStart}не является корректной строкой в формате Base64");
            }
            return ValidationResult.Success;
        }
    }
}
