/*
 * Names one entry and one attribute whose values are to be deleted.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class DeleteLinkEntriesAttributeValuesInputDto
    {
        public int LinkEntryId { get; set; }

        public string AttributeName { get; set; }
    }
}
