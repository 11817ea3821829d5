// Stand-in for FastReport's exports (FastReport.Export.*; not served, PDFExport is only in the commercial
// edition). Every export renders the report plainly: the texts of its text objects and the rows of its data
// tables, one a line, as UTF-8 text; the HTML export puts them in a page.
using System.Net;
using System.Text;

namespace FastReport.Export
{
   public abstract class ExportBase
   {
      internal virtual void Export(Report report, Stream stream)
      {
         var bytes = Encoding.UTF8.GetBytes(string.Join("\n", Lines(report)));
         stream.Write(bytes, 0, bytes.Length);
      }

      internal static IEnumerable<string> Lines(Report report)
      {
         foreach (var text in report.Texts())
            yield return text;
         foreach (var table in report.Dictionary.Connections.SelectMany(c => c.Tables))
            foreach (var row in table.Rows)
               yield return string.Join("\t", table.Columns.Where(c => !c.Calculated).Select(c => row.TryGetValue(c.Name, out var v) ? v : null));
      }
   }
}

namespace FastReport.Export.Html
{
   public class HTMLExport : Export.ExportBase
   {
      public bool EmbedPictures { get; set; }

      internal override void Export(Report report, Stream stream)
      {
         var html = "<html><body>" + string.Concat(Lines(report).Select(l => "<p>" + WebUtility.HtmlEncode(l) + "</p>")) + "</body></html>";
         var bytes = Encoding.UTF8.GetBytes(html);
         stream.Write(bytes, 0, bytes.Length);
      }
   }
}

namespace FastReport.Export.Image
{
   public enum ImageExportFormat { Bmp, Png, Jpeg, Gif, Tiff, Metafile }

   public class ImageExport : Export.ExportBase
   {
      public ImageExportFormat ImageFormat { get; set; }
   }
}

namespace FastReport.Export.OoXML
{
   public class Word2007Export : Export.ExportBase
   {
   }

   public class Excel2007Export : Export.ExportBase
   {
   }
}

namespace FastReport.Export.Odf
{
   public class ODTExport : Export.ExportBase
   {
   }

   public class ODSExport : Export.ExportBase
   {
   }
}

namespace FastReport.Export.Pdf
{
   public class PDFExport : Export.ExportBase
   {
   }
}
