/*
 * Input naming a check-out and a database, with an ObjectIds array, a KeepLocked flag and an
 * integer Options value.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut
{
    public class PartialSaveChangesInputDto
    {
        public string CheckOut { get; set; } = null!;
        public string DbName { get; set; } = null!;
        public bool KeepLocked { get; set; }
        public int[] ObjectIds { get; set; } = null!;
        public int Options { get; set; }
    }
}
