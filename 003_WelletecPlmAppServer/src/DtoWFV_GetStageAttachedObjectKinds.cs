/*
 * Holds three independent bool flags for one _BPROC_ID and _STAGE_ID pair; nothing in the type
 * stops several flags from being true at once.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetStageAttachedObjectKinds
    {
        [Column]
        public int _BPROC_ID { get; set; }
        [Column]
        public int _STAGE_ID { get; set; }
        [Column]
        public bool _IS_BPROC_OBJECT { get; set; }
        [Column]
        public bool _IS_BPROC_ATTACHMENT { get; set; }
        [Column]
        public bool _IS_STAGE_ATTACHMENT { get; set; }
    }
}
