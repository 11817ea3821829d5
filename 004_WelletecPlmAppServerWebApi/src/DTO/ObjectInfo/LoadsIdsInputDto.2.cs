namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// Входные параметры для LoadsIds
    /// </summary>
    public class LoadsIdsInputDto
    {
        /// <summary>
        /// Текстовое представление перечня id разделенных точкой с запятой
        ///<remarks>ID-ы объектов, разделенные ";". Например, "1;2"</remarks>
        /// </summary>
        public string Ids { get; set; }
        /// <summary>
        /// тип выборки метаданных
        ///  <remarks>
        ///  0 - минимальный набор
        /// На данный момент (19.11.2019), минимальный набор состоит из метаданных перечисленных в перечении MetadataListDto. 
        /// Сюда входят ИД метаданных, обозначения, версии и т.д. 
        /// 1 - максимальный набор (похож на 0 полей + прочие поля (минимально необходимые для отображения в объектном браузере) 
        /// 2 - свой набор
        ///  </remarks>
        /// </summary>
        public int Mode { get; set; }
        }
}
