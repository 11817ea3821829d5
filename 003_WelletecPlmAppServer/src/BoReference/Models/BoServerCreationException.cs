using System;

namespace Welletec.Plm.AppServer.BoReference.Models
{
    /// <summary>
    /// Исключение, выдаваемое при создании экземпляра сервера объекотов внешней системы
    /// </summary>
    public class BoServerCreationException : Exception
    {
        /// <summary>
        /// Carries only a message, no inner exception.
        /// </summary>
        public BoServerCreationException(string message) : base(message)
        {
        }
    }
}
