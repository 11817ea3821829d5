namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// DTO входных данных для метода проверки уникальности имен объектов.
    /// </summary>
    public class CheckUniqueNamesInputDto
    {
        public ObjectData[] ObjectsData { get; set; }

        /// <summary>
        /// Each entry pairs a type name with an object name; absent strings bind as null.
        /// </summary>
        public class ObjectData
        {
            public string TypeName { get; set; }

            public string ProductName { get; set; }
        }
    }
}
