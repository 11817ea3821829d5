namespace Welletec.Plm.AppServer.SSO.JsonValidation
{
    using CSharpFunctionalExtensions;
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Checks a DTO string property by the rules of a domain value object (its Create). Null passes: a missing
    /// value is reported by NotNull.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public abstract class ValueObjectAttribute : ValidationAttribute
    {
        protected abstract Result Check(string value);

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null)
            {
                return ValidationResult.Success;
            }

            var result = Check(value as string);
            return result.IsSuccess
                ? ValidationResult.Success
                : new ValidationResult($"Свойство {validationContext.GetJsonPropertyName()}: {result.Error}");
        }
    }
}
