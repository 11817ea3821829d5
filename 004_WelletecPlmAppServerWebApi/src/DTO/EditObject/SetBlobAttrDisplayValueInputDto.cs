namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Object-level counterpart of SetLinkBlobAttrDisplayValueInputDto, addressed by ObjectId
    /// instead of LinkId.
    /// </summary>
    public class SetBlobAttrDisplayValueInputDto
    {
        /// <summary>
        /// Id объекта
        /// </summary>
        public int ObjectId {get; set;}


        /// <summary>
        /// Имя атрибута 
        /// </summary>
        public string AttrName { get; set; }


        /// <summary>
        /// Новое значение атрибута  
        /// </summary>
        public string AttrDisplayName {get; set;}
    }
}
