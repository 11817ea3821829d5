/*
 * Describes how stored view-params XML maps to objects through XmlSerializer. The root element
 * ViewParamsGroupsList holds ViewParamsGroup elements, and each group holds ViewParamsItem
 * children. Scalar fields are attributes, and an optional Options child carries the link settings.
 * ViewParamsControllerV2 deserializes stored bodies into this model and calls ConvertToDto when
 * reading. When writing, it builds the same model from input DTOs and serializes it, so reads and
 * writes share one shape.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ViewParams.Models
{
    [XmlRoot("ViewParamsGroupsList")]
    public class ViewParamsDocument
    {
        /// <summary>
        /// Groups have no wrapper element and sit directly under the root, so an empty list
        /// serializes to a root with no children.
        /// </summary>
        [XmlElement("ViewParamsGroup")]
        public List<ViewParamsGroup> Groups { get; set; } = new();

        /// <summary>
        /// Copies each group and item field by field into new lists and keeps the XML order. An
        /// item with no Options element keeps Options as null instead of getting an empty options
        /// DTO.
        /// </summary>
        public ViewParamsDocumentDto ConvertToDto()
        {
            var dto = new ViewParamsDocumentDto
            {
                Groups = Groups.Select(g => new ViewParamsGroupOutputDto
                {
                    Name = g.Name,
                    Type = g.Type,
                    Items = g.Items.Select(i =>
                    {
                        var itemDto = new ViewParamsItemOutputDto
                        {
                            Name = i.Name,
                            Type = i.Type,
                            Mode = i.Mode,
                            Options = i.Options != null
                        ? new ViewParamsOptionsOutputDto
                        {
                            PropertiesType = i.Options.PropertiesType,
                            LinkParamName = i.Options.LinkParamName,
                            LinkParamType = i.Options.LinkParamType,
                            LinkParamRevers = i.Options.LinkParamRevers,
                            LinkViewParams = i.Options.LinkViewParams
                        }
                        : null
                        };
                        return itemDto;
                    }).ToList()
                }).ToList()
            };

            return dto;
        }
    }

    public class ViewParamsGroup
    {
        /// <summary>
        /// An attribute missing from the XML leaves the empty-string default in place, because
        /// XmlSerializer only assigns properties that appear in the input.
        /// </summary>
        [XmlAttribute("Name")]
        public string Name { get; set; } = string.Empty;

        [XmlAttribute("Type")]
        public string Type { get; set; } = string.Empty;

        [XmlElement("ViewParamsItem")]
        public List<ViewParamsItem> Items { get; set; } = new();
    }

    public class ViewParamsItem
    {
        [XmlAttribute("Name")]
        public string Name { get; set; } = string.Empty;

        [XmlAttribute("Type")]
        public string Type { get; set; } = string.Empty;

        [XmlAttribute("Mode")]
        public string Mode { get; set; } = string.Empty;

        [XmlElement("Options")]
        public ViewParamsOptions? Options { get; set; }
    }

    public class ViewParamsOptions
    {
        [XmlAttribute("PropertiesType")]
        public string PropertiesType { get; set; } = string.Empty;

        [XmlAttribute("LinkParamName")]
        public string LinkParamName { get; set; } = string.Empty;

        [XmlAttribute("LinkParamType")]
        public string LinkParamType { get; set; } = string.Empty;

        /// <summary>
        /// This is read as an xs:boolean attribute, so "true", "false", "1" and "0" are accepted.
        /// When the attribute is absent, the value stays false.
        /// </summary>
        [XmlAttribute("LinkParamRevers")]
        public bool LinkParamRevers { get; set; } = false;

        [XmlAttribute("LinkViewParams")]
        public string LinkViewParams { get; set; } = string.Empty;
    }
}
