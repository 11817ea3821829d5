/*
 * Spec info string for a main object chosen by id, with a consumer.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class SetMainSpecInfoByIdInputDto
    {
        public string Consumer { get; set; }
        public int MainId { get; set; }
        public string SpecInfo { get; set; }
    }
}
