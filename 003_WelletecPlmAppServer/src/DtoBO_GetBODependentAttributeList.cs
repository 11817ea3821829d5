using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // 76e898fe-81b8-4db5-bbf0-249babf51804
    // Получает зависимые атрибуты и их привязки для типа объекта 
    
    
    class DtoBO_GetBODependentAttributeList
    {
        /// <summary>
        /// _ID is the composite binding key. _ATTR_ID identifies the attribute itself.
        /// </summary>
        [Column] public int _ID { get; set; } // Ключ: Тип-Тип объекта-Атрибут родительского объекта-ФинСтадии
        [Column] public int _ATTR_ID { get; set; } // Ключ: Атрибут родительского объекта
        [Column] public string _ATTR_NAME { get; set; } // Атрибут родительского объекта: Имя
        [Column] public int _ATTR_TYPE { get; set; } // Атрибут родительского объекта: Тип атрибута
    }
}
