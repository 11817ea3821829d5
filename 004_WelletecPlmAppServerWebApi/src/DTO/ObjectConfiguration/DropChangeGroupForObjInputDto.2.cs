namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для DropChangeGroupForObj
    /// </summary>
    public class DropChangeGroupForObjInputDto
    {
        /// <summary>
        /// ИД версии состава
        /// </summary>
        public int VersionId { get; set; }

        /// <summary>
        /// ИД группы изменений
        /// </summary>
        public int ChangeGroupId { get; set; }
    }
}
