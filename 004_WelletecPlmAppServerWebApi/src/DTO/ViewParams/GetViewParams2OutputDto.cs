/*
 * Defines the XML shape of a view-parameters list for XmlSerializer. The ViewParamsGroupsList root
 * holds repeated ViewParamsGroup elements. Each group holds repeated ViewParamsItem elements, and
 * each item may hold one Options element. Names, types and modes stay as plain string attributes.
 * The only typed value, LinkParamRevers, is kept as a nullable bool and passes through a string
 * attribute, so the XML may hold true/false or a number.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    [XmlRoot("ViewParamsGroupsList")]
    public class GetViewParams2OutputDto
    {
        /// <summary>
        /// With no wrapper element, each group is a direct child of the root. The list starts
        /// empty, so XML without groups yields zero groups rather than null.
        /// </summary>
        [XmlElement("ViewParamsGroup")]
        public List<ViewParamsGroupDto_V2> ViewParamsGroup { get; set; } = new();

        public class ViewParamsGroupDto_V2
        {
            [XmlAttribute("Name")]
            public string? Name { get; set; }

            [XmlAttribute("Type")]
            public string? Type { get; set; }

            [XmlElement("ViewParamsItem")]
            public List<ViewParamsItemDto_V2> ViewParamsItem { get; set; } = new();
        }

        public class ViewParamsItemDto_V2
        {
            [XmlAttribute("Name")]
            public string? Name { get; set; }

            [XmlAttribute("Type")]
            public string? Type { get; set; }

            [XmlAttribute("Mode")]
            public string? Mode { get; set; }

            /// <summary>
            /// When this is null, the Options element is left out of the written XML.
            /// </summary>
            [XmlElement("Options")]
            public ViewParamsOptionsDto_V2? Options { get; set; }
        }

        public class ViewParamsOptionsDto_V2
        {
            [XmlAttribute("PropertiesType")]
            public string? PropertiesType { get; set; }

            [XmlAttribute("LinkParamName")]
            public string? LinkParamName { get; set; }

            [XmlAttribute("LinkParamType")]
            public string? LinkParamType { get; set; }

            // XmlIgnore → не пишем булево напрямую
            [XmlIgnore]
            public bool? LinkParamRevers { get; set; }

            // Свойство, которое через [XmlAttribute("LinkParamRevers")] превратится в строку
            [JsonIgnore]
            [XmlAttribute("LinkParamRevers")]
            public string? LinkParamReversXml
            {
                // Writes lowercase "true" or "false", which the setter reads back unchanged. The
                // bool itself is ignored for XML and this string is ignored for JSON, so each
                // format carries the value once.
                get
                {
                    // A null return makes XmlSerializer omit the attribute, so an unset flag
                    // leaves no LinkParamRevers in the output.
                    if (LinkParamRevers == null) return null;
                    // false -> "false", true -> "true"
                    return LinkParamRevers.Value ? "true" : "false";
                }
                // Tries each case in order. Empty gives null. Next is bool.TryParse, which ignores
                // case, so "True" gives true. Next is an integer: "1" gives true, and "0" or "-3"
                // give false. Anything else, such as "yes", gives null.
                set
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        LinkParamRevers = null;
                        return;
                    }

                    // Пытаемся распарсить как bool
                    if (bool.TryParse(value, out var boolResult))
                    {
                        LinkParamRevers = boolResult;
                        return;
                    }

                    // Либо парсим как число: > 0 -> true, иначе false
                    if (int.TryParse(value, out var intVal))
                    {
                        LinkParamRevers = (intVal > 0);
                        return;
                    }

                    // Если совсем не распарсилось - оставляем null
                    LinkParamRevers = null;
                }
            }

            [XmlAttribute("LinkViewParams")]
            public string? LinkViewParams { get; set; }

            [XmlAttribute("CalculateFile")]
            public string? CalculateFile { get; set; }
        }
    }
}
