namespace Welletec.Plm.AppServer.WebApi.Controllers.Pdm.Dto
{
    /// <summary>
    /// Модель представления данных о атрибуте с типом данных TEXT 
    /// которая используется на выходе из метода
    /// </summary>
    public class AttrPlainTextValueOutputDto : AppServerDTO.AttrPlainTextValueDto
    {
        /// <summary>
        /// Plain text of the TEXT-type attribute, added to the fields of the base
        /// AppServerDTO.AttrPlainTextValueDto.
        /// </summary>
        public string Text           { get; set; }
    }
}
