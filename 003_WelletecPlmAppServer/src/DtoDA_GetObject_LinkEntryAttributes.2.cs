using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // e51bf923-2856-4a39-89b3-90e1e882fc4b
    // Получение атрибутов подсвойств объекта
    
    class DtoDA_GetObject_LinkEntryAttributes
    {
        /// <summary>
        /// Attributes are keyed by system name, with no attribute ID as in
        /// DtoCOMM_GetLayerLinkEntryAttrs. Join to the entries through _ID_LINKENTRY.
        /// </summary>
        [Column] public int _ID_LINKENTRY { get; set; }       // ID подсвойства связи
        [Column] public string _ATTRIBUTE_NAME { get; set; }  // Имя(системное) атрибута
        [Column] public int _ATTRIBUTE_TYPE { get; set; }     // Тип атрибута
        [Column] public string _VALUE { get; set; }           // Значение атрибута
        [Column] public string _ID_UNIT { get; set; }         // Идентификатор выбранной единицы измерения
        [Column] public byte[] _IMAGE { get; set; }           // Изображение (для атрибутов с типом CONNECTION)
    }
}
