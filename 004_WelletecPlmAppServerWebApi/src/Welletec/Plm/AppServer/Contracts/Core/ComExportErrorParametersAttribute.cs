using System;

namespace Welletec.Plm.AppServer.Contracts.Core
{
    /// <summary>
    /// Атрибут, определяющий метод, который вместо исключений возвращает код и/или текст ошибки
    /// в параметрах
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ComExportErrorParametersAttribute: Attribute
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса ComExportErrorParametersAttribute.
        /// </summary>
        public ComExportErrorParametersAttribute(string errorCodeParameter, string errorMessageParameter)
        {
            // Both values are parameter names, not the error values themselves. They name the
            // method parameters that carry the error code and the error text.
            ErrorCodeParameter = errorCodeParameter;
            ErrorMessageParameter = errorMessageParameter;
        }

        /// <summary>
        /// Получает значения кода ошибки.
        /// </summary>
        public string ErrorCodeParameter { get;}
        
        /// <summary>
        /// Получает текста ошибки.
        /// </summary>
        public string ErrorMessageParameter { get;}
    }
}
