// Stand-in for FastReport.Web's WebReport (the browser viewer and designer; not served): it holds the report
// and the designer settings the code sets, and renders the report plainly as HTML (no designer).
using System.Text;
using FastReport.Export.Html;
using Microsoft.AspNetCore.Html;

namespace FastReport.Web
{
   public enum WebReportMode { Preview, Designer, Dialog }

   public class DesignerSettings
   {
      public string Path { get; set; }

      public bool ScriptCode { get; set; }

      public string Locale { get; set; }

      public Func<string, string, string, CancellationToken, Task<string>> SaveMethodAsync { get; set; }
   }

   public class WebReport
   {
      public Report Report { get; set; } = new();

      public bool Layers { get; set; }

      public string Width { get; set; }

      public string Height { get; set; }

      public WebReportMode Mode { get; set; }

      public bool EmbedPictures { get; set; }

      public bool Debug { get; set; }

      public DesignerSettings Designer { get; set; } = new();

      public Task<HtmlString> Render()
      {
         using var stream = new MemoryStream();
         Report.Export(new HTMLExport(), stream);
         return Task.FromResult(new HtmlString(Encoding.UTF8.GetString(stream.ToArray())));
      }
   }
}
