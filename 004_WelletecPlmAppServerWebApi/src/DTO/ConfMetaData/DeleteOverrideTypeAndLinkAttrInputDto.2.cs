namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Identifies a link-level attribute override. The link is addressed by numeric TypeTypeLinkId,
    /// whereas type-level overrides are addressed by name.
    /// </summary>
    public sealed class DeleteOverrideTypeAndLinkAttrInputDto
    {
        /// <summary>
        /// Идентификатор типа и связи
        /// </summary>
        public int TypeTypeLinkId { get; set; }
        
        /// <summary>
        /// Имя атрибута
        /// </summary>
        public string AttributeName { get; set; }
    }
}
