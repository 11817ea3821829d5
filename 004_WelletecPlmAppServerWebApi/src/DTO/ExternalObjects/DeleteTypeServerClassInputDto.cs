/*
 * Input holding only the integer ClassId; an omitted value reads as 0.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects
{
    /// <summary>
    /// Scs3.DeleteTypeServerClass
    /// </summary>
    public class DeleteTypeServerClassInputDto
    {
        public int ClassId { get; set; }
    }
}
