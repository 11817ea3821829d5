using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    /// <summary>
    /// Обертка для возвращаемого результата
    /// Состоит из результата выполнения метода и описания ошибки
    /// </summary>
    public class Envelope<T>
    {
        /// <summary>
        /// Not serialized. True when either the code or the message is set, so an envelope with
        /// only a message still counts as an error. FieldName alone does not.
        /// </summary>
        [JsonIgnore]
        public bool HasError
        {
            get { return ErrorCode != null || ErrorMessage != null; }
        }

        /// <summary>
        /// Not serialized. A null part becomes empty text, e.g. code "NotFoundException" with no
        /// message gives "NotFoundException: ".
        /// </summary>
        [JsonIgnore]
        public string Error
        {
            get { return ErrorCode + ": " + ErrorMessage; }
        }

        /// <summary>
        /// Результат выполнения метода
        /// </summary>
        [JsonPropertyName("result")]
        public T? Result { get; set; }

        /// <summary>
        /// Код ошибки соответствующей типу "Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService.Error"
        /// Может равняться следующим значениям: ArgumentException, HandlerException, ScriptAuthentificationException, PlmUnavailableException, DataBaseException, NotFoundException, InvalidOperationException, InternalError
        /// </summary>
        [JsonPropertyName("errorCode")]
        public string? ErrorCode { get; set; }

        /// <summary>
        /// Описывает имя параметра метода вызвавшее ошибку проверки, определенную атрибутами класса System.ComponentModel.DataAnnotations
        /// Заполняется в случае ошибки
        /// </summary>
        [JsonPropertyName("fieldName")]
        public string? FieldName { get; set; }

        /// <summary>
        /// Описание ошибки, если результата нет
        /// </summary>
        [JsonPropertyName("errorMessage")]
        public string? ErrorMessage { get; set; }

        /// <summary>
        /// Время создания обертки
        /// </summary>
        [JsonPropertyName("timeGeneratedUtc")]
        public DateTime TimeGeneratedUtc { get; set; }

        /// <summary>
        /// Создает оболочку с результатом
        /// </summary>
        public static Envelope<T> Create(T result)
        {
            // Success envelope: all error fields are null, so HasError is false. The time is taken
            // from DateTime.UtcNow when the envelope is built.
            return new Envelope<T>()
            {
                Result = result,
                ErrorCode = null,
                FieldName = null,
                ErrorMessage = null,
                TimeGeneratedUtc = DateTime.UtcNow
            };
        }

        /// <summary>
        /// Always returns the non-generic Envelope with a null Result, whatever T is.
        /// </summary>
        public static Envelope Create()
        {
            return new Envelope()
            {
                Result = null,
                ErrorCode = null,
                FieldName = null,
                ErrorMessage = null,
                TimeGeneratedUtc = DateTime.UtcNow
            };
        }

        /// <summary>
        /// Error envelope without FieldName. HasError is true unless both arguments are null.
        /// </summary>
        public static Envelope Create(string errorCode, string errorMessage)
        {
            return new Envelope()
            {
                Result = null,
                ErrorCode = errorCode,
                FieldName = null,
                ErrorMessage = errorMessage,
                TimeGeneratedUtc = DateTime.UtcNow
            };
        }

        /// <summary>
        /// Keeps the error fields and the original timestamp but drops Result, so a typed failure
        /// can be returned as the non-generic envelope.
        /// </summary>
        public Envelope ConvertToErrorEnvelope()
        {
            return new Envelope()
            {
                Result = null,
                ErrorCode = ErrorCode,
                FieldName = FieldName,
                ErrorMessage = ErrorMessage,
                TimeGeneratedUtc = TimeGeneratedUtc
            };
        }

        /// <summary>
        /// Same as above for another result type. Result becomes default(TResult).
        /// </summary>
        public Envelope<TResult> ConvertToErrorEnvelope<TResult>()
        {
            return new Envelope<TResult>()
            {
                Result = default,
                ErrorCode = ErrorCode,
                FieldName = FieldName,
                ErrorMessage = ErrorMessage,
                TimeGeneratedUtc = TimeGeneratedUtc
            };
        }
    }

    /// <summary>
    /// Non-generic form with a string result, used when there is no typed result.
    /// </summary>
    public sealed class Envelope : Envelope<string>
    {
    }
}
