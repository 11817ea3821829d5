/*
 * Binds the same columns as GetTypeTypesOutputDto under different property names, such as TypeName
 * for _TYPE and MultiplicityRule for _RULE, and adds on-create-version and on-create-copy actions
 * as enum values plus structural and ordered flags.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeTypesOutputDto_V4
    {
        [Welletec.Plm.Common.Mapping.Column("_ID_TYPETYPE")]
        public int TypeTypeId { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ID")]
        public int TypeId { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_TYPE")]
        public string TypeName { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_IS_QUANTITY")]
        public short IsQuantity { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_INHERITED")]
        public int Inherited { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_RULE")]
        public TypesLinkRules MultiplicityRule { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_IS_TRANS_RIGHT")]
        public short IsTransferRights { get; set; }

        /// <summary>
        /// Typed as link-action enums, whereas GetTypeTypeAttrsOutputDto binds the same column
        /// names to short flags.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_ON_CREATE_VERSION")]
        public TypesLinkActionsOnCreateVersion OnCreateVersion { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ON_CREATE_COPY")]
        public TypesLinkActionsOnCreateCopy OnCreateCopy { get; set; }

        /// <summary>
        /// These two flags are bool, while the other flags in this class stay short.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_IS_STRUCTURAL")]
        public bool IsStructural { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_IS_ORDERED")]
        public bool IsOrdered { get; set; }
    }
}
