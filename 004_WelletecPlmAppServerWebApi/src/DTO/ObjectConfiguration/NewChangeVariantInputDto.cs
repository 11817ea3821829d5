namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для NewChangeVariant
    /// </summary>
    public sealed class NewChangeVariantInputDto
    {
        /// <summary>
        /// id группы изменений
        /// </summary>
        public int ChangeGroupId { get; set; }

        /// <summary>
        /// id связи состава
        /// </summary>
        public int LinkFirstVariantId { get; set; }
    }
}
