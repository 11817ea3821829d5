/*
 * Request naming a parent, child, link, attribute and template by string rather than by id;
 * IsActive here is an int, not a bool.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.InputTemplates
{
    public class AddTypesLinkAttrTemplateInputDto
    {
        public string ParentName { get; set; }

        public string ChildName { get; set; }

        public string LinkName { get; set; }

        public string AttrName { get; set; }

        public string TemplateName { get; set; }

        public int IsActive { get; set; }
    }
}
