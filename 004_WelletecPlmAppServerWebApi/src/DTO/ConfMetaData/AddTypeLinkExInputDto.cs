/*
 * Describes a link between a parent and a child type, all named by string, with flags for quantity
 * and rights transfer.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class AddTypeLinkExInputDto
    {
        public string ParentTypeName { get; set; }

        public string ChildTypeName { get; set; }

        public string LinkTypeName { get; set; }

        public bool IsQuantity { get; set; }

        /// <summary>
        /// Multiplicity is a TypesLinkRules enum here, where AddTypeLinkInputDto carries it as the
        /// int MultLink.
        /// </summary>
        public TypesLinkRules MultiplicityRule { get; set; }

        public bool IsTransferRights { get; set; }

        public TypesLinkActionsOnCreateVersion ActionOnCreateVersion { get; set; }

        public TypesLinkActionsOnCreateCopy ActionOnCreateCopy { get; set; }
    }
}
