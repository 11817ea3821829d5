namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// DTO входных данных метода получения значений атрибутов.
    /// </summary>
    public class GetAttributesValues2InputDto
    {
        /// <summary>
        /// Список идентификаторов объектов, разделенных символом «:».
        /// </summary>
        public string Ids { get; set; }

        /// <summary>
        /// Список идентификаторов атрибутов, разделенных символом «:».
        /// </summary>
        public string AttrIds { get; set; }
    }
}
