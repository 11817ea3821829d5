/*
 * Rejects a message property whose value is not a named MQEventTypes member, and reports the
 * property by its JSON name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.SSO.JsonValidation;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Common
{
    /// <summary> The event type of a message must be one of MQEventTypes. </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class MQEventTypesAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Null, a value of another type, or a number with no named member all fail this test.
            if (value is MQEventTypes type && Enum.IsDefined(type))
            {
                return ValidationResult.Success;
            }

            return new ValidationResult($"Свойство {validationContext.GetJsonPropertyName()} не является известным типом события");
        }
    }
}
