using System;
using System.Buffers.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Encodings.Web;
using System.Text.Unicode;

namespace Welletec.Plm.CommonModel.Formats.Json
{
  /// <summary>
  /// Атрибут.
  /// </summary>
  [JsonPolymorphic(TypeDiscriminatorPropertyName = "$property")]
  [JsonDerivedType(typeof(GenericProperty), "generic")]
  [JsonDerivedType(typeof(BinaryProperty), "blob")]
  public abstract class Property
  {
    /// <summary>
    /// Тип атрибута.
    /// </summary>
    public enum AttributeType
    {
      /// <summary>
      /// Строка.
      /// </summary>
      String,

      /// <summary>
      /// Целое число.
      /// </summary>
      Integer,

      /// <summary>
      /// Вещественное число.
      /// </summary>
      Double,

      /// <summary>
      /// Дата.
      /// </summary>
      DateTime,
      /// <summary>
      /// Values 4 and above are set explicitly from 5, so no member has the value 4. These numbers
      /// travel as a cast from the model's integer BlobType, so changing them changes how stored
      /// blobs are read.
      /// </summary>
      Text = 5,
      Image,
      VersionId,
      Binary,
      Boolean
    }
  }

  /// <summary>
  /// Бинарный атрибут.
  /// </summary>
  public class BinaryProperty : Property
  {
    /// <summary>
    /// Тип атрибута.
    /// </summary>
    [JsonPropertyName("type")]
    [JsonPropertyOrder(0)]
    [JsonRequired]
    public AttributeType Type { get; set; } = default!;

    /// <summary>
    /// Значение BLOB-атрибута.
    /// </summary>
    [JsonPropertyName("value")]
    [JsonPropertyOrder(1)]
    [JsonRequired]
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public BlobValue Value { get; set; } = default!;

    /// <summary>
    /// Представляет значение BLOB-атрибута.
    /// </summary>
    public class BlobValue
    {
      /// <summary>
      /// Возможные значения.
      /// </summary>
      public enum Hint
      {
        /// <summary>
        /// Объект со значением <see langword="null"/>.
        /// </summary>
        [JsonStringEnumMemberName("Null")]
        Null = 0,

        /// <summary>
        /// Объект типа <see cref="DBNull"/>.
        /// </summary>
        [JsonStringEnumMemberName("DbNull")]
        DbNull = 0b0001,

        /// <summary>
        /// Подсказка для разработчиков клиента. Элемент массива: Unicode-символ (UTF-16).
        /// </summary>
        [JsonStringEnumMemberName("UTF-16")]
        UTF_16 = 0b1000,

        /// <summary>
        /// Элемент массива: байт.
        /// </summary>
        [JsonStringEnumMemberName("Byte")]
        Byte = 0b1_0001,

        /// <summary>
        /// Массив.
        /// </summary>
        [JsonStringEnumMemberName("Array")]
        Array = 0b10_0000_0000_0000,

        /// <summary>
        /// Массив байтов.
        /// </summary>
        [JsonStringEnumMemberName("Bytes")]
        Bytes = Byte | Array
      }

      /// <summary>
      /// Формат хранения значения атрибута или массива.
      /// </summary>
      [JsonPropertyName("format")]
      [JsonPropertyOrder(0)]
      [JsonRequired]
      [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
      public Hint Format { get; set; }

      /// <summary>
      /// Содержимое атрибута или массива.
      /// </summary>
      [JsonPropertyName("content")]
      [JsonPropertyOrder(1)]
      public byte[]? Content { get; set; } = default!;
    }
  }

  /// <summary>
  /// Стандартный атрибут фомата ЛС.
  /// </summary>
  public class GenericProperty : Property
  {
    /// <summary>
    /// Значение атрибута.
    /// </summary>
    [JsonPropertyName("value")]
    [JsonPropertyOrder(0)]
    [JsonRequired]
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string? Value { get; set; }

    /// <summary>
    /// Единица измерения.
    /// </summary>
    [JsonPropertyName("measure")]
    [JsonPropertyOrder(1)]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public Measurement? Measure { get; set; }

    /// <summary>
    /// Признак того, что атрибут необходимо задавать.
    /// </summary>
    [JsonPropertyName("mandatory")]
    [JsonPropertyOrder(2)]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public bool Required { get; set; }

    /// <summary>
    /// Признак того, что атрибут нельзя изменять.
    /// </summary>
    [JsonPropertyName("readOnly")]
    [JsonPropertyOrder(3)]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public bool ReadOnly { get; set; }

    /// <summary>
    /// Описание измерения.
    /// </summary>
    public class Measurement
    {
      /// <summary>
      /// Класс атрибута.
      /// </summary>
      [JsonPropertyName("quantity")]
      [JsonPropertyOrder(0)]
      [JsonRequired]
      [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
      public string? Quantity { get; set; }

      /// <summary>
      /// Единица измерения атрибута.
      /// </summary>
      [JsonPropertyName("unit")]
      [JsonPropertyOrder(1)]
      [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
      public string? Unit { get; set; }
    }
  }
}
