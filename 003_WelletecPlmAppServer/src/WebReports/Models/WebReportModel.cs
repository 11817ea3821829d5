/*
 * View model for the WebReport page. It holds a WebReport preset to full-size designer mode with
 * Russian locale and designer files under /WebReport/static, plus an Error that stays empty unless
 * loading failed.
 */
using FastReport.Utils;
using FastReport.Web;

namespace Welletec.Plm.AppServer.WebReports.Models;

public sealed class WebReportModel
{
    public string Error { get; set; } = String.Empty;

    public WebReport WebReport { get; set; } = new WebReport
    {
        Layers = false,
        Width = "100%",
        Height = "100%",
        Mode = WebReportMode.Designer,
        EmbedPictures = true,
        Debug = true,
        Designer = new()
        {
            Path = "/WebReport/static/WebReportDesigner/index.html",
            ScriptCode = true,
            Locale = "ru",
        },
    };
}
