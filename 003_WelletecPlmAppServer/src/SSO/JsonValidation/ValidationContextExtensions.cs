namespace Welletec.Plm.AppServer.SSO.JsonValidation
{
    using System.ComponentModel.DataAnnotations;
    using System.Reflection;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Расширения для работы с контекстом валидации
    /// </summary>
    internal static class ValidationContextExtensions
    {
        /// <summary>
        /// Получить свойство Json объекта из контекста валидации
        /// </summary>
        /// <param name="context">Контекст валидации</param>
        /// <returns>Json свойство объекта из контекста валидации</returns>
        public static string GetJsonPropertyName(this ValidationContext context)
        {
            // DisplayName is looked up as a CLR property name; a DisplayAttribute that changes the
            // display name would make GetProperty return null.
            var props = context.ObjectInstance.GetType().GetProperty(context.DisplayName);
            var name = props.GetCustomAttribute<JsonPropertyNameAttribute>(true);
            if (name is not null)
            {
                return name.Name;
            }

            // With no JsonPropertyName the name is camel-cased by its first letter only. For
            // example SSOGuid becomes "sSOGuid".
            return char.ToLowerInvariant(context.DisplayName[0]) + context.DisplayName[1..];
        }
    }
}
