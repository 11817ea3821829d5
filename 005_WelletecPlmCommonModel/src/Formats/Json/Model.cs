using System;
using System.Buffers.Text;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Encodings.Web;
using System.Text.Unicode;

namespace Welletec.Plm.CommonModel.Formats.Json
{
  /// <summary>
  /// Об'ект в дереве линейной структуры.
  /// </summary>
  public class Model
  {
    /// <summary>
    /// Атрибуты изделия.
    /// </summary>
    [JsonPropertyName("properties")]
    [JsonPropertyOrder(0)]
    [JsonRequired]
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public IDictionary<string, Property> Properties { get; set; } = default!;

    /// <summary>
    /// Элементы изделия.
    /// </summary>
    [JsonPropertyName("objects")]
    [JsonPropertyOrder(1)]
    [JsonRequired]
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public ICollection<Object> Objects { get; set; } = default!;

    /// <summary>
    /// Структурные связи элементов изделия.
    /// </summary>
    [JsonPropertyName("links")]
    [JsonPropertyOrder(2)]
    [JsonRequired]
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public ICollection<Link> Links { get; set; } = default!;

    /// <summary>
    /// Структурная связь.
    /// </summary>
    public class Link
    {
      /// <summary>
      /// Родительский объект.
      /// </summary>
      [JsonPropertyName("parent")]
      [JsonPropertyOrder(0)]
      [JsonRequired]
      [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
      public int Parent { get; set; } = default!;

      /// <summary>
      /// Дочерний объект.
      /// </summary>
      [JsonPropertyName("child")]
      [JsonPropertyOrder(1)]
      [JsonRequired]
      [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
      public int Child { get; set; } = default!;

      /// <summary>
      /// Атрибуты структурной связи.
      /// </summary>
      [JsonPropertyName("properties")]
      [JsonPropertyOrder(2)]
      [JsonRequired]
      [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
      public IDictionary<string, Property> Properties { get; set; } = default!;

      /// <summary>
      /// Множество экземпляров структурной связи.
      /// </summary>
      [JsonPropertyName("entries")]
      [JsonPropertyOrder(3)]
      [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
      public ICollection<Entry> Entries { get; set; } = default!;

      /// <summary>
      /// Экземпляр структурной связи.
      /// </summary>
      public class Entry
      {
        /// <summary>
        /// Атрибуты экземпляра структурной связи.
        /// </summary>
        [JsonPropertyName("properties")]
        [JsonPropertyOrder(0)]
        [JsonRequired]
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public IDictionary<string, Property> Properties { get; set; } = default!;
      }
    }

    /// <summary>
    /// Объект.
    /// </summary>
    public class Object
    {
      /// <summary>
      /// Атрибуты изделия.
      /// </summary>
      [JsonPropertyName("properties")]
      [JsonPropertyOrder(0)]
      [JsonRequired]
      [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
      public IDictionary<string, Property> Properties { get; set; } = default!;
    }
  }
}
