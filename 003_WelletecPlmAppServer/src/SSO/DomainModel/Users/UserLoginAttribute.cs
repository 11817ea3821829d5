using System;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.SSO.JsonValidation;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Users
{
    /// <summary>
    /// Checks a DTO property by the rules of UserLogin.Create. Null passes: a missing value is reported by NotNull.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class UserLoginAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null)
            {
                return ValidationResult.Success;
            }

            var result = UserLogin.Create(value as string);
            return result.IsSuccess
                ? ValidationResult.Success
                : new ValidationResult($"Свойство {validationContext.GetJsonPropertyName()}: {result.Error}");
        }
    }
}
