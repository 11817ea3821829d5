/*
 * Validation attribute limiting the length of a string or the element count of any collection to
 * MaxLength; null passes.
 */
namespace Welletec.Plm.AppServer.SSO.JsonValidation
{
    using System;
    using System.Collections;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;

    /// <summary>
    /// Атрибут определяющий ограничение на длину строки и коллекции
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class MaxLengthAttribute : ValidationAttribute
    {
        /// <summary>
        /// Limit set once through the constructor, e.g. 255 or 512 on the DTO fields.
        /// </summary>
        public int MaxLength { get; }

        public MaxLengthAttribute(int maxLength)
            : base()
        {
            MaxLength = maxLength;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null)
            {
                return ValidationResult.Success;
            }

            var name = "Свойство " + validationContext.GetJsonPropertyName() + ' ';

            if (value is string content)
            {
                // The limit is inclusive: with 255, a 255-character string passes and a
                // 256-character one fails.
                if (content.Length > MaxLength)
                {
                    return new ValidationResult(name + $"длина строки не может превышать {MaxLength} символов. " + $"Было введено {content.Length} символов");
                }
            }

            // A string within its limit also reaches here, since string is IEnumerable; counting
            // its chars gives the same number, so it passes again.
            if (value is IEnumerable enumerable)
            {
                // Counts by enumerating every element, so a lazy sequence is walked in full.
                var quantity = enumerable.OfType<dynamic>().Count();
                if (quantity > MaxLength)
                {
                    return new ValidationResult(name + $"количество элементов в коллекции не может превышать {MaxLength} элементов. " + $"В результирующем наборе оказалось {quantity} элементов");
                }
            }

            return ValidationResult.Success;
        }
    }
}
