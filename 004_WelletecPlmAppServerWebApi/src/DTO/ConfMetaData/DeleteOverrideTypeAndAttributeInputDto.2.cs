namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Identifies a type-level attribute override to delete by type name and attribute name, with
    /// no numeric id.
    /// </summary>
    public sealed class DeleteOverrideTypeAndAttributeInputDto
    {
        /// <summary>
        /// Имя типа сущности
        /// </summary>
        public string TypeName { get; set; }
        
        /// <summary>
        /// Имя атрибута
        /// </summary>
        public string AttributeName { get; set; }
    }
}
