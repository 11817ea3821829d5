/*
 * Returns file-name templates kept on the configuration server. An INI file is read as
 * Windows-1251 text, and every caption= and template= line is collected in file order. The i-th
 * caption is then paired with the i-th template, and the pairs go out wrapped in
 * FileNameTemplateDTO.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.WebApi.Controllers.IniConfig.Dto;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Welletec.Plm.AppServer.WebApi.Controllers.IniConfig
{
    [ApiController]
    [Route("api/[controller]")]
    [ApiVersion("1.0")]
    public class IniConfigController : ControllerBase
    {
        private readonly ICodFileManager _codFileManager;

        public IniConfigController(ICodFileManager codFileManager)
        {
            _codFileManager = codFileManager;
        }

        /// <summary>
        /// GET api/IniConfig/file-name-templates; the body is a FileNameTemplateDTO whose Templates
        /// list is always set, though it may be empty.
        /// </summary>
        [HttpGet("file-name-templates")]
        public ActionResult<List<List<string>>> GetFileNameTemplates()
        {
            List<FNTemplate> templateDump = new List<FNTemplate>();
            FileNameTemplateDTO fileNameTemplate = new FileNameTemplateDTO();
            //конвертирование в декодировку 1251 (кириллица)
            Encoding defaultEcoding = Encoding.GetEncoding(1251);
            List<string> listCaption = new List<string>();
            List<string> listTemplate = new List<string>();
            // .Result blocks the request thread until the file stream is available; the stream is
            // disposed when the using block exits.
            using (var fileStream = _codFileManager.GetFileByPathAsync("/Settings/Common/FileNameTemplates.ini").Result)
            {
                using (var streamReader = new StreamReader(fileStream, defaultEcoding))
                {
                    while (!streamReader.EndOfStream)
                    {
                        string? dump = streamReader.ReadLine();
                        if (dump != null && dump.Contains("="))
                        {
                            // Keys are matched case-insensitively but not trimmed, and the value
                            // is the text after the last '='. "Caption=a=b" yields "b", while
                            // "caption = x" matches nothing.
                            var key = dump.Split('=').ToList();
                            if (key.First().ToLower() == "caption")
                            {
                                listCaption.Add(key.Last());
                            }

                            if (key.First().ToLower() == "template")
                            {
                                listTemplate.Add(key.Last());
                            }
                        }
                    }
                }

                // Pairing is positional, so any count mismatch drops every pair: three captions
                // and two templates return an empty list.
                if (listCaption.Count == listTemplate.Count)
                {
                    for (int i = 0; i < listCaption.Count; i++)
                    {
                        templateDump.Add(new FNTemplate
                        {
                            Caption = listCaption[i],
                            Template = listTemplate[i]
                        });
                    }
                }

                fileNameTemplate.Templates = templateDump;
                return Ok(fileNameTemplate);
            }
        }
    }
}
