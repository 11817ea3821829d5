using System;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.SSO.JsonValidation;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Roles
{
    /// <summary>
    /// Checks a DTO property by the rules of RoleName.Create. Null passes: a missing value is reported by NotNull.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class RoleNameAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null)
            {
                return ValidationResult.Success;
            }

            var result = RoleName.Create(value as string);
            return result.IsSuccess
                ? ValidationResult.Success
                : new ValidationResult($"Свойство {validationContext.GetJsonPropertyName()}: {result.Error}");
        }
    }
}
