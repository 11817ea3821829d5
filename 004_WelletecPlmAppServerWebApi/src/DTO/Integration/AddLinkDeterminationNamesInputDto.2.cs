/*
 * Names-based input that finds the link by parent type, child type and link name, together with a
 * document name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class AddLinkDeterminationNamesInputDto
    {
        public string ParentTypeName { get; set; }
        public string ChildTypeName { get; set; }
        public string LinkName { get; set; }
        public string DocumentName { get; set; }
    }
}
