namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// One element of NewObjectsInputDto.ObjectsData. IsProject is false when omitted.
    /// </summary>
    public class NewObjectInputDto
    {
        public string TypeName { get; set; }

        public string StateName { get; set; }

        /// <summary>
        /// Ключевой атрибут объекта
        /// </summary>
        public string KeyAttribute { get; set; }

        /// <summary>
        /// Нужно ли заполнять тип проекта в зависимости от текущего стенда
        /// </summary>
        public bool IsProject { get; set; }
    }
}
