namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для SetChangeGroupForObj
    /// </summary>
    public class SetChangeGroupForObjInputDto
    {
        /// <summary>
        /// <para>SQL-идентификатор объекта</para>
        /// </summary>
        public int VersionId { get; set; }

        /// <summary>
        /// <para>SQL-идентификатор группы изменения</para>
        /// </summary>
        public int ChangeGroupId { get; set; }
        
        /// <summary>
        /// Sent along with the version and group ids. It has no summary of its own.
        /// </summary>
        public bool IsBasic { get; set; }
    }
}
