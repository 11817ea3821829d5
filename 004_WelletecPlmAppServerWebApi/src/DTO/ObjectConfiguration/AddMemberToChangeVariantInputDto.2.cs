namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для AddMemberToChangeVariant в ObjectConfigurationController
    /// </summary>
    public class AddMemberToChangeVariantInputDto
    {
        /// <summary>
        /// ИД варианта изменения
        /// </summary>
        public int ChangeVariantId { get; set; }

        /// <summary>
        /// ИД связи состава
        /// </summary>
        public int LinkId { get; set; }
    }
}
