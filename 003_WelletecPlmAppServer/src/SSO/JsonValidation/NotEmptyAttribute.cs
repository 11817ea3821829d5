namespace Welletec.Plm.AppServer.SSO.JsonValidation
{
    using System;
    using System.Collections;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;

    /// <summary>
    /// Атрибут, указывающий, проверяемое свойство не должно быть пустым (null, "", пробелы) или значением по-умолчанию(для типов значений)
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class NotEmptyAttribute : ValidationAttribute
    {
        /// <summary>
        /// Null, whitespace-only strings, empty collections and default value-type values all fail.
        /// </summary>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var name = "Свойство " + validationContext.GetJsonPropertyName() + ' ';

            if (value == null)
            {
                return new ValidationResult(name + "не должно быть пустым");
            }

            // string is also a collection, check it first
            if (value is string stringValue)
            {
                // Whitespace-only strings fail as well, though strings are trimmed before
                // validation in any case.
                if (string.IsNullOrWhiteSpace(stringValue))
                {
                    return new ValidationResult(name + "не должно быть пустым или состоять из пробелов");
                }

                return ValidationResult.Success;
            }

            // next, check that is not empty collection
            if (value is IEnumerable enumerable)
            {
                // Null items are skipped, so a collection holding only nulls counts as empty.
                var collection = enumerable.OfType<dynamic>();
                if (!collection.Any())
                {
                    return new ValidationResult(name + "не должно быть пустой коллекцией");
                }

                return ValidationResult.Success;
            }

            var type = value.GetType();

            // if type is value, then compare the default value.
            // A value type will always have default variable.
            if (type.IsValueType)
            {
                // For example an enum 0, Guid.Empty or DateTime.MinValue equals the default
                // instance and fails.
                var defaultInstance = Activator.CreateInstance(type);
                if (value.Equals(defaultInstance))
                {
                    return new ValidationResult(name + "не должно быть равным значению по-умолчанию");
                }
            }

            return ValidationResult.Success;
        }
    }
}
