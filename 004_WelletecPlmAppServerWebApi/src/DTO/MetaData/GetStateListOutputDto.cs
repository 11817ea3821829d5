/*
 * Holds one state row: its int id, its name and its icon, with the icon kept as raw bytes.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData
{
    public class GetStateListOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_ICON")]
        public byte[] Icon { get; set; }
    }
}
