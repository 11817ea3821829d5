/*
 * Row pairing a type with an effectivity type: row id, effectivity type id and name, Inherited,
 * and two copy fields, all tagged with columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity
{
    public class GetTypesEffectivityOfTypeOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_ID_EFF_TYPE")]
        public int IdEffType { get; set; }

        [Column("_EFF_TYPE_NAME")]
        public string EffTypeName { get; set; } = null!;

        [Column("_INHERITED")]
        public int Inherited { get; set; }

        /// <summary>
        /// Property names differ from their columns here: _ON_CREATE_DO_COPY fills
        /// CopyOnCreateVersion.
        /// </summary>
        [Column("_ON_CREATE_DO_COPY")]
        public int CopyOnCreateVersion { get; set; }

        [Column("_ON_CREATE_COPY_DO_COPY")]
        public int CopyOnCreateCopy { get; set; }
    }
}
