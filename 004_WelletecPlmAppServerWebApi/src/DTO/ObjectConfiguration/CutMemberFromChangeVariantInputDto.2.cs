namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для CutMemberFromChangeVariant в ObjectConfigurationController
    ///</summary>
    public class CutMemberFromChangeVariantInputDto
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
