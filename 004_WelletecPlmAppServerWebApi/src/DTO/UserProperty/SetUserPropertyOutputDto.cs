using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserProperty
{
    /// <summary>
    /// PropertyValue is raw bytes. System.Text.Json writes a byte array as a Base64 string.
    /// </summary>
    public class SetUserPropertyOutputDto
    {
        /// <summary>
        /// Имя свойства
        /// </summary>
        public string? AttrName { get; set; }

        /// <summary>
        /// Значение свойства
        /// </summary>
        public byte[]? PropertyValue { get; set; }
    }
}
