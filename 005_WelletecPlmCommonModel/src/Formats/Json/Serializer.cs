/*
 * Converts between the in-memory CommonModel.Model graph and the JSON document classes Model and
 * Property, in both directions, with System.Text.Json producing the text. On reading, the JSON is
 * first deserialized into the flat document, then replayed into a new model: objects are created
 * in array order and links name their parent and child by position in that array. On writing, the
 * model is flattened back into property dictionaries, an objects list and a links list of index
 * pairs. Blob values travel as a format hint plus a byte array, which the two ConvertBlob methods
 * map to and from null, DBNull, UTF-16 text or raw bytes. The overloads without options share one
 * read-only options instance built in the static constructor.
 */
using System;
using System.Buffers.Text;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Encodings.Web;
using System.Text.Unicode;

namespace Welletec.Plm.CommonModel.Formats.Json
{
  public static class Serializer
  {
    /// <summary>
    /// Frozen by MakeReadOnly, so it can be shared by every call; callers who need changes start
    /// from the copy returned by GetDefaultOptions.
    /// </summary>
    private static readonly JsonSerializerOptions DefaultOptions;

    static Serializer()
    {
      // Enums are written as strings, so Hint values appear under their JsonStringEnumMemberName
      // names. Property names are camelCased but dictionary keys stay as given, and non-ASCII text
      // is left unescaped. Reading tolerates comments, trailing commas, any name casing and a
      // "$property" discriminator that is not the first key. Per-property JsonIgnore attributes
      // override WhenWritingDefault, so a link Parent of 0 is still written.
      var options = new JsonSerializerOptions()
      {
        AllowOutOfOrderMetadataProperties = true,
        AllowTrailingCommas = true,
        Converters = {new JsonStringEnumConverter()},
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault,
        Encoder = JavaScriptEncoder.Create(UnicodeRanges.All),
        PropertyNameCaseInsensitive = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        DictionaryKeyPolicy = null,
        ReadCommentHandling = JsonCommentHandling.Skip,
        ReferenceHandler = null,
        WriteIndented = false,
      };
      // Passing true also fills in the default type-info resolver, which a read-only options
      // instance needs before it can be used.
      options.MakeReadOnly(true);
      DefaultOptions = options;
    }

    /// <summary>
    /// Возвращает параметры по умолчанию.
    /// </summary>
    public static JsonSerializerOptions GetDefaultOptions()
    {
      // The copy constructor returns a mutable instance, so changing it leaves DefaultOptions
      // untouched.
      return new JsonSerializerOptions(DefaultOptions);
    }

    /// <summary>
    /// When serializing through a Utf8JsonWriter, the writer's own options decide escaping and
    /// indentation, so the matching serializer settings are copied across here.
    /// </summary>
    private static JsonWriterOptions GetWriterOptions(JsonSerializerOptions options)
    {
      return new JsonWriterOptions()
      {
        Encoder = options.Encoder,
        Indented = options.WriteIndented,
        IndentSize = options.IndentSize,
        IndentCharacter = options.IndentCharacter,
        NewLine = options.NewLine,
        MaxDepth = options.MaxDepth,
        SkipValidation = false,
      };
    }

    public static CommonModel.Model Deserialize(Stream utf8json)
    {
      return Deserialize(utf8json, DefaultOptions);
    }

    public static CommonModel.Model Deserialize(string json)
    {
      return Deserialize(json, DefaultOptions);
    }

    public static CommonModel.Model Deserialize(Stream utf8json, JsonSerializerOptions options)
    {
      // Because of JsonRequired, input without "properties", "objects" or "links" makes the
      // deserializer throw JsonException before conversion starts.
      return Convert(
        JsonSerializer.Deserialize<Model>(utf8json, options)!
      );
    }

    public static CommonModel.Model Deserialize(string json, JsonSerializerOptions options)
    {
      return Convert(
        JsonSerializer.Deserialize<Model>(json, options)!
      );
    }

    /// <summary>
    /// Each MObject is built with root and is not added explicitly, yet links are then resolved
    /// through root.Objects by index. For that reason every object is created before the first
    /// link; for example, a link with parent 0 and child 2 joins the first and third entries of
    /// "objects".
    /// </summary>
    private static CommonModel.Model Convert(Model document)
    {
      var root = new CommonModel.Model();

      Convert(document.Properties, root.Properties);

      foreach (var i in document.Objects)
      {
        var obj = new MObject(root);
        Convert(i.Properties, obj.Properties);
      }

      foreach (var i in document.Links)
      {
        var parent = root.Objects[i.Parent];
        var child = root.Objects[i.Child];

        var link = parent.AddLink(child);

        Convert(i.Properties, link.Properties);

        foreach (var j in i.Entries)
        {
          var entry = link.AddEntry();
          Convert(j.Properties, entry.Properties);
        }
      }

      return root;
    }

    private static void Convert(IEnumerable<KeyValuePair<string, Property>> elements, PropertyCollection properties)
    {
      foreach (var i in elements)
      {
        properties.Add(Convert(i.Key, i.Value));
      }
    }

    /// <summary>
    /// Only the two concrete subtypes are mapped; any other Property type ends in
    /// NotSupportedException.
    /// </summary>
    private static CommonModel.Property Convert(string name, Property property)
    {
      if (property is BinaryProperty binary)
      {
        return Convert(name, binary);
      }
      else if (property is GenericProperty variable)
      {
        return Convert(name, variable);
      }
      else
      {
        throw new NotSupportedException($"Свойство \"{name}\" имеет неподдерживаемый тип \"{property.GetType().FullName}\"");
      }
    }

    private static CommonModel.Property Convert(string name, BinaryProperty element)
    {
      // The enum is stored as its number, for example AttributeType.Binary becomes 8, because Text
      // is pinned to 5 and the members after it count up from there.
      return new CommonModel.Property(name)
      {
        BlobType = (int)element.Type,
        BlobValue = ConvertBlob(element.Value),
      };
    }

    private static CommonModel.Property Convert(string name, GenericProperty element)
    {
      return new CommonModel.Property(name)
      {
        Value = element.Value,
        IDNature = element.Measure?.Quantity,
        IDUnit = element.Measure?.Unit,
        Mandatory = element.Required,
        ReadOnly = element.ReadOnly
      };
    }


    /// <summary>
    /// The Array bit (8192) is tested first. For Bytes, that is 8192 | 17 = 8209; clearing Array
    /// leaves 17 = Byte, so the content is returned unchanged. Without the Array bit the format
    /// must equal Null (0), DbNull (1) or UTF_16 (8) exactly, and anything else throws.
    /// </summary>
    private static object? ConvertBlob(BinaryProperty.BlobValue value)
    {
      if (value.Format.HasFlag(BinaryProperty.BlobValue.Hint.Array))
      {
        // Массив
        var item = value.Format & ~BinaryProperty.BlobValue.Hint.Array;

        if (item == BinaryProperty.BlobValue.Hint.Byte)
          return value.Content;

        throw new NotSupportedException($"Неподдерживаемый тип элемента массива: \"{item}\"");
      }
      else
      {
        if (value.Format == BinaryProperty.BlobValue.Hint.Null)
        {
          return null;
        }
        else if (value.Format == BinaryProperty.BlobValue.Hint.DbNull)
        {
          return DBNull.Value;
        }
        else if (value.Format == BinaryProperty.BlobValue.Hint.UTF_16)
        {
          // Encoding.Unicode is little-endian UTF-16, the same encoding the writer side uses, so
          // strings round-trip byte for byte.
          return System.Text.Encoding.Unicode.GetString(value.Content!);
        }
        else
        {
          throw new NotSupportedException($"Формат BLOB-атрибутов \"{value.Format}\" не поддерживается");
        }
      }
    }

    public static void Serialize(Stream utf8json, CommonModel.Model model)
    {
      Serialize(utf8json, model, DefaultOptions);
    }

    public static string Serialize(CommonModel.Model model)
    {
      return Serialize(model, DefaultOptions);
    }

    /// <summary>
    /// Disposing the writer at the end of the method flushes it into the stream, while the stream
    /// itself stays open for the caller.
    /// </summary>
    public static void Serialize(Stream utf8json, CommonModel.Model model, JsonSerializerOptions options)
    {
      var document = Convert(model);

      using var writer = new Utf8JsonWriter(utf8json, GetWriterOptions(options));
      JsonSerializer.Serialize(writer, document, options);
    }

    public static string Serialize(CommonModel.Model model, JsonSerializerOptions options)
    {
      return JsonSerializer.Serialize(Convert(model), options);
    }

    /// <summary>
    /// Links are gathered by walking each object's Links in turn, and their ends are written as
    /// MObject.Index. Reading treats those numbers as positions in "objects", so a round trip
    /// depends on Index matching the order of model.Objects. The Links capacity is only an initial
    /// size.
    /// </summary>
    private static Model Convert(CommonModel.Model model)
    {
      var objectsCount = model.Objects.Count;

      var doc = new Model()
      {
        Properties = Convert(model.Properties),
        Objects = new List<Model.Object>(objectsCount),
        Links = new List<Model.Link>(objectsCount)
      };

      foreach (var obj in model.Objects)
      {
        doc.Objects.Add(new Model.Object()
        {
          Properties = Convert(obj.Properties)
        });

        foreach (var link in obj.Links)
        {
          // Entries is always an array here, possibly empty, so WhenWritingNull never drops
          // "entries" on output.
          doc.Links.Add(new Model.Link()
          {
            Parent = link.Parent.Index,
            Child = link.Child.Index,
            Properties = Convert(link.Properties),
            Entries = link.Entries.Select(Convert).ToArray()
          });
        }
      }

      return doc;
    }

    private static Model.Link.Entry Convert(LinkEntry entry)
    {
      return new Model.Link.Entry()
      {
        Properties = Convert(entry.Properties),
      };
    }

    private static Dictionary<string, Property> Convert(PropertyCollection properties)
    {
      // ToDictionary throws ArgumentException when two properties share a name. Keys are written
      // verbatim because DictionaryKeyPolicy is null.
      return properties.ToDictionary(x => x.Name, Convert);
    }

    private static Property Convert(CommonModel.Property property)
    {
      if (property.IsBlob)
      {
        return ConvertBinary(property);
      }
      else
      {
        return ConvertGeneric(property);
      }
    }

    private static BinaryProperty ConvertBinary(CommonModel.Property property)
    {
      var blobValue = ConvertBlob(property.BlobValue);
      // Any int is cast; with JsonStringEnumConverter, a number that matches no AttributeType
      // member is written as a plain integer.
      return new BinaryProperty()
      {
        Type = (BinaryProperty.AttributeType)property.BlobType,
        Value = new BinaryProperty.BlobValue()
        {
          Format = blobValue.Format,
          Content = blobValue.Content
        }
      };
    }

    private static GenericProperty ConvertGeneric(CommonModel.Property property)
    {
      return new GenericProperty()
      {
        Value = property.Value,
        Measure = ConvertMeasurement(property),
        Required = property.Mandatory,
        ReadOnly = property.ReadOnly
      };

      // The measure is dropped only when both parts are null, empty or whitespace. For instance, a
      // blank IDNature with IDUnit "mm" still writes a measure whose quantity is kept as given.
      static GenericProperty.Measurement? ConvertMeasurement(CommonModel.Property x)
      {
        if (string.IsNullOrWhiteSpace(x.IDNature) && string.IsNullOrWhiteSpace(x.IDUnit))
          return null;

        return new GenericProperty.Measurement()
        {
          Quantity = x.IDNature,
          Unit = x.IDUnit
        };
      }
    }

    /// <summary>
    /// This mirrors the reading ConvertBlob: null gives format Null and DBNull gives DbNull, both
    /// with no content. A string becomes UTF-16 bytes, and a byte array is stored by reference
    /// without copying. Any other value type throws NotSupportedException.
    /// </summary>
    private static BinaryProperty.BlobValue ConvertBlob(object? value)
    {
      if (value == null)
      {
        return new BinaryProperty.BlobValue()
        {
          Format = BinaryProperty.BlobValue.Hint.Null,
          Content = null
        };
      }
      else if (value is DBNull)
      {
        return new BinaryProperty.BlobValue()
        {
          Format = BinaryProperty.BlobValue.Hint.DbNull,
          Content = null
        };
      }
      else if (value is string text)
      {
        return new BinaryProperty.BlobValue()
        {
          Format = BinaryProperty.BlobValue.Hint.UTF_16,
          Content = System.Text.Encoding.Unicode.GetBytes(text)
        };
      }
      else if (value is byte[] bytes)
      {
        return new BinaryProperty.BlobValue()
        {
          Format = BinaryProperty.BlobValue.Hint.Bytes,
          Content = bytes
        };
      }
      else
      {
        throw new NotSupportedException($"Значения BLOB-атрибутов типа \"{value.GetType().FullName}\" не поддерживаются");
      }
    }
  }
}
