using System.Text.Json;

namespace Welletec.Plm.AppServer.Polynom.BindingRule
{
    /// <summary>
    /// Serializes with default System.Text.Json options, so property names keep their C# casing.
    /// </summary>
    public static class Serialize
    {
        /// <summary>
        /// Сериализация модели правила привязки в JSON
        /// </summary>
        public static string ToJson(this Integration.Models.BindingRule self) => JsonSerializer.Serialize(self);
    }
}
