/*
 * Returns the file name templates from FileNameTemplates.ini, fetched through the injected file
 * manager and read as Windows-1251 text. Lines holding '=' are split into key and value. Caption
 * and template values are collected in file order and paired by position into a
 * FileNameTemplateDTO.
 */
using System.Text;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.WebApi.Controllers.IniConfig.Dto;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.IniConfig;

[Tags("IniConfig")]
[Route("api/IniConfig")]
[ApiVersion("1.0")]
public class IniConfigControllerV1 : ApiController
{
    private readonly ICodFileManager _codFileManager;

    public IniConfigControllerV1(ICodFileManager codFileManager)
    {
        _codFileManager = codFileManager;
    }
    
    [HttpGet("file-name-templates")]
    public ActionResult<List<List<string>>> GetFileNameTemplates()
    {
        var templates = new List<FNTemplate>();
        var templateData = new FileNameTemplateDTO();
        var enc = Encoding.GetEncoding(1251);
        var captions = new List<string>();
        var paths = new List<string>();
        using Stream iniStream = _codFileManager.GetFileByPathAsync("/Settings/Common/FileNameTemplates.ini").Result;
        using (var sr = new StreamReader(iniStream, enc))
        {
            while (!sr.EndOfStream)
            {
                var line = sr.ReadLine();
                if (line != null && line.Contains("="))
                {
                    var lineParts = line.Split('=').ToList();
                    // Keys match case-insensitively but are not trimmed; for Template=a=b the
                    // value taken is b, the part after the last '='.
                    if (lineParts.First().ToLower() == "caption")
                        captions.Add(lineParts.Last());
                    if (lineParts.First().ToLower() == "template")
                        paths.Add(lineParts.Last());
                }
            }
        }
        
        // If the counts differ, no pairs are built and an empty template list is returned.
        if (captions.Count == paths.Count)
        {
            for (int i = 0; i < captions.Count; i++)
            {
                templates.Add(new FNTemplate{Caption = captions[i], Template = paths[i]});
            }
        }

        templateData.Templates = templates;
        return Ok(templateData);
    }
}
