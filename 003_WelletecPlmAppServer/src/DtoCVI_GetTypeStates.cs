using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for a type's states. _TYPE_STATE_ID identifies the pairing of type and state, separate
    /// from the state's own _ID. _IS_VERSIONING and _INHERITED are short flags, while
    /// _ALLOWEDSIGNROLES is a plain int.
    /// </summary>
    internal class DtoCVI_GetTypeStates
    {
        /// <summary>
        /// Id.
        /// </summary>
        [Column]
        public int _ID { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        [Column]
        public string _NAME { get; set; }

        /// <summary>
        /// Alias.
        /// </summary>
        [Column]
        public string _ALIAS { get; set; }

        /// <summary>
        /// IsVersioning.
        /// </summary>
        [Column]
        public short _IS_VERSIONING { get; set; }

        /// <summary>
        /// Inherited.
        /// </summary>
        [Column]
        public short _INHERITED { get; set; }

        /// <summary>
        /// AllowedSignRoles.
        /// </summary>
        [Column]
        public int _ALLOWEDSIGNROLES { get; set; }

        /// <summary>
        /// TypeStateId.
        /// </summary>
        [Column]
        public int _TYPE_STATE_ID { get; set; }
    }
}
