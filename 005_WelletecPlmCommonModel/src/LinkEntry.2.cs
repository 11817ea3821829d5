using System.Collections.Generic;
using System.Diagnostics;

namespace Welletec.Plm.CommonModel
{
  /// <summary>
  /// Экземпляр структурной связи.
  /// </summary>
  [DebuggerDisplay("{CadKey}")]
  public class LinkEntry
  {
    // Конструктор
    internal LinkEntry(MLink link)
    {
      // The link is fixed at construction, so an entry cannot be moved to another link.
      Link = link;
    }

    /// <summary>
    /// Атрибуты.
    /// </summary>
    public PropertyCollection Properties { get; } = new PropertyCollection();

    /// <summary>
    /// Структурная связь, частью которой является экземпляр.
    /// </summary>
    public MLink Link { get; }

    /// <summary>
    /// Идентификатор экземпляра связи.
    /// </summary>
    public int Id;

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
    /// Обозначение CadKey.
    /// </summary>
    public string CadKey
    {
      // A missing "CADKEY" attribute returns null despite the declared non-nullable type.
      get => this["CADKEY"]!;
      set => this["CADKEY"] = value;
    }
  }
}
