namespace Welletec.Plm.AppServer.WebApi.Controllers.Pdm.Dto
{
    /// <summary>
    /// Модель для метода создания нового объекта
    /// </summary>
    public class ObsoleteNewObjectInputDto
    {
        /// <summary>
        /// Input for creating an object: its type, initial state and product name. IsProject marks
        /// the object as a project.
        /// </summary>
        public string TypeName    { get; set; }
        public string StateName   { get; set; }
        public string ProductName { get; set; }
        public bool   IsProject   { get; set; }
    }
}
