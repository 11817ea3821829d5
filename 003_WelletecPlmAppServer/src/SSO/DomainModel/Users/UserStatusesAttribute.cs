using System;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.SSO.JsonValidation;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Users
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class UserStatusesAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Accepts a defined UserStatuses value, or any value whose numeric or name form is
            // defined in the enum. A missing value is accepted and left to [Required].
            if (value == null || (value is UserStatuses status && Enum.IsDefined(status)) || Enum.IsDefined(typeof(UserStatuses), value))
            {
                return ValidationResult.Success;
            }

            // The message uses the JSON property name so it matches what the client sent.
            var propertyName = $"Свойство {validationContext.GetJsonPropertyName()} ";
            return new ValidationResult(propertyName + $"не является корректным статусом пользователя");
        }
    }
}
