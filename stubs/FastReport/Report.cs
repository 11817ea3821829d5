// Stand-in for FastReport's Report and its Dictionary (the report designer engine, not served). It keeps the
// .frx template as XML: the script text and the data connections of its Dictionary; Prepare reads the JSON
// data of the connections; exporting renders plainly (see ExportBase). No report bands are laid out.
using System.Text;
using System.Xml.Linq;
using FastReport.Data;
using FastReport.Data.JsonConnection;
using FastReport.Export;

namespace FastReport
{
   public class Report : IDisposable
   {
      private XDocument _template = new(new XElement("Report"));

      public string FileName { get; set; }

      public string ScriptText { get; set; } = string.Empty;

      public Dictionary Dictionary { get; } = new();

      /// <summary> True once Prepare has read the data of every connection. </summary>
      public bool IsPrepared { get; private set; }

      public void Load(Stream stream)
      {
         _template = XDocument.Load(stream);
         ScriptText = _template.Root?.Element("ScriptText")?.Value ?? string.Empty;
         Dictionary.Connections.Clear();
         foreach (var element in _template.Root?.Element("Dictionary")?.Elements() ?? [])
            if (element.Name.LocalName == "JsonDataConnection")
               Dictionary.Connections.Add(new JsonDataSourceConnection
               {
                  Name = (string)element.Attribute("Name"),
                  ConnectionString = (string)element.Attribute("ConnectionString") ?? string.Empty,
               });
         IsPrepared = false;
      }

      public static Report FromString(string text)
      {
         var report = new Report();
         report.Load(new MemoryStream(Encoding.UTF8.GetBytes(text)));
         return report;
      }

      public string SaveToString()
      {
         var root = new XElement(_template.Root ?? new XElement("Report"));
         root.SetElementValue("ScriptText", string.IsNullOrEmpty(ScriptText) ? null : ScriptText);
         var dictionary = root.Element("Dictionary");
         if (dictionary == null)
            root.Add(dictionary = new XElement("Dictionary"));
         dictionary.Elements("JsonDataConnection").Remove();
         foreach (var connection in Dictionary.Connections.OfType<JsonDataSourceConnection>())
            dictionary.Add(new XElement("JsonDataConnection",
               new XAttribute("Name", connection.Name ?? string.Empty),
               new XAttribute("ConnectionString", connection.ConnectionString ?? string.Empty)));
         return root.ToString();
      }

      public bool Prepare()
      {
         foreach (var connection in Dictionary.Connections.OfType<JsonDataSourceConnection>())
            connection.CreateAllTables();
         return IsPrepared = true;
      }

      public Task<bool> PrepareAsync() => Task.FromResult(Prepare());

      /// <summary> The prepared report: its template with the connections as they are now. </summary>
      public void SavePrepared(Stream stream)
      {
         var bytes = Encoding.UTF8.GetBytes(SaveToString());
         stream.Write(bytes, 0, bytes.Length);
      }

      public void Export(ExportBase export, Stream stream) => export.Export(this, stream);

      /// <summary> The texts of the template's text objects, in document order. </summary>
      internal IEnumerable<string> Texts() =>
         _template.Descendants().Where(e => e.Name.LocalName == "TextObject").Select(e => (string)e.Attribute("Text") ?? string.Empty);

      public void Dispose()
      {
      }
   }

   /// <summary> The report's data dictionary: its connections. </summary>
   public class Dictionary
   {
      public List<DataConnectionBase> Connections { get; } = new();
   }
}

// FastReport.Utils holds no member that the code calls.
namespace FastReport.Utils
{
}
