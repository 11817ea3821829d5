/*
 * Describes a link attribute association: link and parent identifiers with their names, plus a
 * TypeAndTypeId number.
 */
namespace Welletec.Plm.AppServer.Polynom.Integration.Models
{
    /// <summary>
    /// Ассоциация атрибута связи
    /// </summary>
    public interface ILinkAttrAssociation
    {
        int TypeAndTypeId { get; set; }

        int ParentId { get; set; }

        string ParentName { get; set; }

        int LinkId { get; set; }

        string LinkName { get; set; }
    }
}
