/*
 * Output row describing a proxy: its id, name and module, an optional condition group, binary
 * content and three permission flags.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class GetProxiesOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_MODULE")]
        public string ModuleName { get; set; }
        /// <summary>
        /// This is the only ColumnNullable tag here, which matches its int? type, so a proxy may
        /// have no condition group.
        /// </summary>
        [ColumnNullable("_ID_CONDITIONS")]
        public int? ConditionGroupId { get; set; }
        [Column("_CONTENT")]
        public byte[] Content { get; set; }
        /// <summary>
        /// The three Can flags are ints here, while GetUseCaseByExtOutputDto reads the same column
        /// names into bools.
        /// </summary>
        [Column("_CAN_CREATE")]
        public int CanCreate { get; set; }
        [Column("_CAN_OPEN")]
        public int CanOpen { get; set; }
        [Column("_CAN_READ")]
        public int CanRead { get; set; }
    }
}
