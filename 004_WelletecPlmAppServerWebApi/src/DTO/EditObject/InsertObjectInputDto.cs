namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Identifies the parent and the new object by type, product and version strings, not by
    /// numeric ids. KeyInsert is false when omitted.
    /// </summary>
    public class InsertObjectInputDto
    {
        public string ParentType { get; set; }

        public string ParentProduct { get; set; }

        public string ParentVersion { get; set; }

        public string TypeName { get; set; }

        public string ProductName { get; set; }

        public string VersionNumber { get; set; }

        public string Link { get; set; }

        public string StateName { get; set; }

        /// <summary>
        /// Кол. состояние: true - включать в другие признаки принадлежности к виртуальным типам при создании объекта, false - не включать в другие признаки принадлежности к виртуальным типам при создании объекта
        /// </summary>
        public bool KeyInsert { get; set; }
    }
}
