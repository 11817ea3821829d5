using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // 9e3b80e8-e17f-4dc4-9818-620680d2ed75
    // Получение атрибутов подсвойства для списка экземпляров связей
    
    class DtoCOMM_GetLayerLinkEntryAttrs
    {
        /// <summary>
        /// One row per attribute of a link entry. Rows join to DtoCOMM_GetLayerLinkEntries through
        /// _ID_LINKENTRY, and an entry with no attributes yields no rows.
        /// </summary>
        [Column] public int _ID_LINKENTRY { get; set; }       // ID подсвойства связи
        [Column] public int _ID_ATTRIBUTE { get; set; }       // ID атрибута
        [Column] public string _NAME { get; set; }            // Имя(системное) атрибута
        [Column] public string _VALUE { get; set; }           // Значение атрибута
        [Column] public int _ATTRTYPE { get; set; }           // Тип атрибута
        [Column] public string _ID_UNIT { get; set; }         // Идентификатор выбранной единицы измерения
        /// <summary>
        /// Binary column that can be empty for attributes that carry no image.
        /// </summary>
        [Column] public byte[] _IMAGE { get; set; }           // Изображение (для атрибутов с типом CONNECTION)
        [Column] public bool _IS_UNICODE { get; set; }
    }
}
