/*
 * Sealed row pairing an object id, filled from _ID, with its note count, filled from _NOTES_COUNT.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Note
{
    public sealed class GetAdditionalInfoForObjectsOutputDto
    {
        [Column("_ID")]
        public int ObjectId { get; set; }

        [Column("_NOTES_COUNT")]
        public int Count { get; set; }
    }
}
