namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Moves a link onto another version.
    /// </summary>
    public class MoveLinkToVersionInputDto
    {
        public int LinkId { get; set; }
        public int VersionId { get; set; }
    }
}
