/*
 * Input targeting a marker element by id and integer ElementType, with a text value and byte
 * content.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class UpdMarkerForElementInputDto
    {
        public int MarkerElementId { get; set; }
        public int ElementType { get; set; }
        public string MarkerValue { get; set; } = null!;
        public byte[] MarkerContent { get; set; } = null!;
    }
}
