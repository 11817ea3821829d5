using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Request to create a type with an alias and a description. Parent and KeyAttr are nullable
    /// and may be omitted. The bool flags default to false, so without them the type is concrete,
    /// versioned, not a document and not for projects.
    /// </summary>
    public class NewTypeExInputDto
    {
        /// <summary>
        /// Наименование
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Название атрибута объекта содержащего ключевое значение объекта
        /// </summary>
        public string? KeyAttr { get; set; }
        /// <summary>
        /// Признак абстрактного типа
        /// </summary>
        public bool Abstract { get; set; }
        /// <summary>
        /// Признак типа без версионирования
        /// </summary>
        public bool NoVersions { get; set; }
        /// <summary>
        /// Признак типа документа
        /// </summary>
        public bool Document { get; set; }
        /// <summary>
        /// Признак типа для проекта
        /// </summary>
        public bool CanBeProject { get; set; }
        /// <summary>
        /// Иконка в формате .bmp (32 x 32 16 бит)
        /// </summary>
        public byte[]? Icon { get; set; }
        /// <summary>
        /// Родитель
        /// </summary>
        public string? Parent { get; set; }
        /// <summary>
        /// Жизненный цикл
        /// </summary>
        public string State { get; set; }
        /// <summary>
        /// Псевдоним
        /// </summary>
        public string Alias { get; set; }
        /// <summary>
        /// Описание
        /// </summary>
        public string Description { get; set; }
    }
}
