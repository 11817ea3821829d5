/*
 * Request identifying a templated type-link attribute by its parent, child, link, attribute and
 * template names, all strings.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.InputTemplates
{
    public class DelTypesLinkAttrTemplateInputDto
    {
        public string ParentName { get; set; }

        public string ChildName { get; set; }

        public string LinkName { get; set; }

        public string AttrName { get; set; }

        public string TemplateName { get; set; }
    }
}
