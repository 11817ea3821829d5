using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.ValidationAttributes
{
    /// <summary>
    /// The value must be an entity id: a positive integer. Null passes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class EntityIdAttribute : ValidationAttribute
    {
        protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
        {
            return value is null or > 0 ? ValidationResult.Success
                : new ValidationResult($"Поле {validationContext.DisplayName} должно содержать идентификатор больше нуля");
        }
    }
}
