namespace Welletec.Plm.AppServer.WebApi.DTO.UserProperty
{
    /// <summary>
    /// Выходной DTO GetUserProperty 
    /// </summary>
    public class SetUserPropertyOutputDto
    {
        /// <summary>
        /// Имя области хранения объекта
        /// </summary>
        public string AttrName { get; set; }

        /// <summary>
        /// Значение свойства
        /// </summary>
        public byte[] PropertyValue { get; set; }
    }
}
