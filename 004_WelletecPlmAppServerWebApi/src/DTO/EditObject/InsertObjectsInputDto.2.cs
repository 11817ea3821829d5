using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Input shape for inserting one object under a parent. Guid is nullable, so a caller may omit
    /// it, while ParentId is a plain int and defaults to zero when absent from the request.
    /// MinQuantity and MaxQuantity are also nullable; nothing here checks that the minimum is at
    /// most the maximum.
    /// </summary>
    public class InsertObjectsInputDto
    {
        /// <summary>
        /// Guid сущности
        /// </summary>
        public Guid ? Guid { get; set; }

        /// <summary>
        /// Имя типа сущности
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// Имя объекта
        /// </summary>
        public string ProductName { get; set; }
        
        /// <summary>
        /// Имя состояния
        /// </summary>
        public string StateName { get; set; }
        
        /// <summary>
        /// Имя типа связи
        /// </summary>
        public string LinkType { get; set; }
        
        /// <summary>
        /// Признак проектной версии
        /// </summary>
        public bool IsProject { get; set; }
        
        /// <summary>
        /// Id родителя
        /// </summary>
        public int ParentId { get; set; }

        /// <summary>
        /// Минимальное количество
        /// </summary>
        public double ? MinQuantity { get; set; }

        /// <summary>
        /// Максимальное количество
        /// </summary>
        public double? MaxQuantity { get; set; }
        
        /// <summary>
        /// Guid единицы измерения
        /// </summary>
        public string UnitGuid { get; set; }
    }
}
