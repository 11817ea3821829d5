/*
 * Wraps System.Text.Json in CSharpFunctionalExtensions Result values so callers get failures
 * instead of exceptions. Deserializing runs in a fixed order: parse with the shared options, trim
 * every public string property, then run the property attributes such as NotNull, Guid and
 * MaxLength. Because trimming comes first, the rules see trimmed text: "   " becomes "" and fails
 * NotEmpty, and length limits count characters after trimming. All validation messages are joined
 * into one failure string, so a caller sees every broken rule at once.
 */
namespace Welletec.Plm.AppServer.SSO.JsonValidation
{
    using CSharpFunctionalExtensions;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Reflection;
    using System.Text.Encodings.Web;
    using System.Text.Json;
    using ResultFunctional = CSharpFunctionalExtensions.Result;

    /// <summary>
    /// Функциональный сериалайзер
    /// <para>Для представления результата сериализации/десериализации используется функциональный класс Result</para>
    /// <para>При использовании функционального класса Result необходимо объявленный модификатор конструктора аттрибута сделать открытым</para>
    /// </summary>
    public static class JsonFunctionalSerializer
    {
        /// <summary>
        /// Builds a fresh options object on every access. JsonPropertyName attributes override the
        /// camel-case policy, name matching stays case-sensitive, and relaxed escaping writes
        /// non-ASCII text such as Cyrillic unescaped.
        /// </summary>
        private static JsonSerializerOptions SerializerOptions =>
            new()
            {
                PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                WriteIndented = true,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            };

        /// <summary>
        /// Сериализовать объект
        /// </summary>
        /// <typeparam name="TSource">Тип объекта для сериализации</typeparam>
        /// <param name="obj">Объект для сериализации</param>
        /// <returns>Результат выполнения операции сериализации объекта obj</returns>
        public static Result<string> TrySerialize<TSource>(TSource obj)
        {
            // A null input fails before reaching the serializer.
            if (obj is null)
            {
                return ResultFunctional.Failure<string>("Входной объект не инициализирован!");
            }

            string content;
            try
            {
                content = JsonSerializer.Serialize(obj, SerializerOptions);
            }
            catch (NotSupportedException)
            {
                // NotSupportedException is reported as a missing parameterless constructor; other
                // exceptions propagate to the caller.
                return ResultFunctional.Failure<string>($"Тип {obj.GetType().FullName} должен иметь конструктор без параметров!");
            }

            if (content is null)
            {
                ResultFunctional.Failure<string>("Сериализуемый объект не идентифицирован!");
            }

            return ResultFunctional.Success(content);
        }

        /// <summary>
        /// Десериализовать в объект
        /// </summary>
        /// <typeparam name="TResult">Тип объекта</typeparam>
        /// <param name="content">Входная строка</param>
        /// <returns>Результат выполнения операции десериализации объекта типа TResult из строки content</returns>
        public static Result<TResult> TryDeserialize<TResult>(string content)
        {
            // Null, empty and whitespace-only text fail here, before parsing.
            if (string.IsNullOrWhiteSpace(content))
            {
                return ResultFunctional.Failure<TResult>("Входная строка не инициализирована!");
            }

            TResult checkingObject;
            try
            {
                checkingObject = JsonSerializer.Deserialize<TResult>(content, SerializerOptions);
            }
            catch (NotSupportedException)
            {
                return ResultFunctional.Failure<TResult>($"Тип {typeof(TResult)} должен иметь конструктор без параметров!");
            }
            catch (JsonException exception)
            {
                // Malformed JSON or a value of the wrong type, e.g. a non-Guid string for a Guid
                // field, lands here with the serializer's message.
                return ResultFunctional.Failure<TResult>($"Десериализация в тип {typeof(TResult)} невозможна, так как {exception.Message}!");
            }

            // The JSON literal null deserializes to null for reference types and is rejected here.
            if (checkingObject is null)
            {
                return ResultFunctional.Failure<TResult>("Десериализуемый объект не идентифицирован!");
            }

            // Trimming must precede validation so that the rules judge the stored, trimmed values.
            TrimAllStringProperties(checkingObject);

            var validationResults = new List<ValidationResult>();
            // The last argument true makes Validator run every property attribute, not only
            // Required; it checks this object's own properties and does not descend into nested
            // objects or list elements.
            var hasValidationErrors = !Validator.TryValidateObject(checkingObject,
                                                                   new ValidationContext(checkingObject),
                                                                   validationResults,
                                                                   true);
            if (hasValidationErrors)
            {
                // Each message becomes a failed Result and Combine joins them with "; ", so two
                // broken rules give "first; second".
                return ResultFunctional.Failure<TResult>(validationResults.Select(x => Result.Failure(x.ErrorMessage))
                                                               .Combine("; ")
                                                               .Error);
            }

            return ResultFunctional.Success(checkingObject);
        }

        /// <summary>
        /// Trims every public instance string property that is both readable and writable; null
        /// values are left null.
        /// </summary>
        private static void TrimAllStringProperties(object resultObj)
        {
            var properties = resultObj.GetType()
                                      .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                      .Where(p => p.CanWrite && p.CanRead && p.PropertyType == typeof(string))
                                      .ToList();
            foreach (var property in properties)
            {
                if (property.GetValue(resultObj) is string content)
                {
                    content = content.Trim();
                    property.SetValue(resultObj, content);
                }
            }
        }
    }
}
