namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Link-level counterpart of SetBlobAttrDisplayValueInputDto, with the same fields keyed by
    /// LinkId.
    /// </summary>
    public class SetLinkBlobAttrDisplayValueInputDto
    {
        /// <summary>
        /// Id связи
        /// </summary>
        public int LinkId {get; set;}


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
