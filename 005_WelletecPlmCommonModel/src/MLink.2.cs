using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Welletec.Plm.CommonModel
{
  /// <summary>
  /// Структурная связь между двумя объектами модели.
  /// </summary>
  [DebuggerDisplay("{Type}")]
  public class MLink
  {
    /// <summary>
    /// Построить связь.
    /// </summary>
    internal MLink(MObject parent, MObject child)
    {
      Parent = parent;
      Child = child;
    }

    /// <summary>
    /// Родительский объект.
    /// </summary>
    public MObject Parent { get; }

    /// <summary>
    /// Дочерний объект.
    /// </summary>
    public MObject Child { get; }

    /// <summary>
    /// Атрибуты.
    /// </summary>
    public PropertyCollection Properties { get; } = new PropertyCollection();

    /// <summary>
    /// Связанные данные
    /// </summary>
    public object? AttachedData { get; set; }

    /// <summary>
    /// Экземпляры структурных связей.
    /// </summary>
    public List<LinkEntry> Entries = new List<LinkEntry>();

    /// <summary>
    /// Добавить атрибут в коллекцию.
    /// </summary>
    public void Add(string attributeName, string attributeValue)
    {
      Properties.Add(attributeName, attributeValue);
    }

    /// <summary>
    /// Добавить атрибут в коллекцию.
    /// </summary>
    public void Add(Property property)
    {
      Properties.Add(property);
    }

    /// <summary>
    /// Добавить атрибуты в коллекцию.
    /// </summary>
    public void AddRange(IEnumerable<Property> properties)
    {
      Properties.AddRange(properties);
    }

    /// <summary>
    /// Получить или установить значение атрибута.
    /// </summary>
    public string? this[string attributeName]
    {
      get => Properties[attributeName]?.Value;
      set => Properties.Add(attributeName, value);
    }

    /// <summary>
    /// Тип связи.
    /// </summary>
    public string Type
    {
      // Every property returns null when the attribute is absent; the null-forgiving operator only
      // quiets the compiler, so callers still get null for a link without a "TYPE" attribute.
      get => this["TYPE"]!;
      set => this["TYPE"] = value;
    }

    /// <summary>
    /// Признак обратной структурной ссылки.
    /// </summary>
    public bool Inverse
    {
      // Any value other than "TRUE" in any letter case, including a missing attribute, reads as
      // false.
      get => "TRUE".EqualsIgnoreCase(this["INVERSE"]);
      set => this["INVERSE"] = value ? "TRUE" : "FALSE";
    }

    /// <summary>
    /// Добавить экземпляр структурной связи.
    /// </summary>
    public LinkEntry AddEntry()
    {
      // The entry keeps a back-reference to this link; Id is left at zero until set by the caller.
      var element = new LinkEntry(this);
      Entries.Add(element);
      return element;
    }

    /// <summary>
    /// Добавить экземпляр структурной связи.
    /// </summary>
    public LinkEntry AddEntry(string CadKey, string CadPlacement, double MinQuantity, double MaxQuantity)
    {
      // The text of CadPlacement and both quantities goes into the same attribute collection, so
      // repeated calls overwrite the same keys on a new entry only.
      var entry = AddEntry();
      entry.CadKey = CadKey;
      entry["CADPLACEMENT"] = CadPlacement;
      // Formatting uses the current culture, so 1.5 may be stored as "1,5" on some machines;
      // readers must parse with the same culture.
      entry["QUANTITY_MIN"] = MinQuantity.ToString();
      // The upper bound of the range is stored under "QUANTITY", not under a name with a MAX
      // suffix.
      entry["QUANTITY"] = MaxQuantity.ToString();
      return entry;
    }
  }
}
