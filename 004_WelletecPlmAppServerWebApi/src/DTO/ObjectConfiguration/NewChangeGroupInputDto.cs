namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры NewChangeGroup
    /// </summary>
    public sealed class NewChangeGroupInputDto
    {
        /// <summary>
        /// id версии файла
        /// </summary>
        public int VersionId { get; set; }
    }
}
