using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // 0af448cd-e067-4875-9ac8-f2a5a8a74c75
    // Получает зависимые атрибуты связей и их привязки для типа объекта
    
    
    class DtoBO_GetBODependentLinkAttrList
    {
        /// <summary>
        /// Like DtoBO_GetBODependentAttributeList, plus the link the attribute belongs to. The same
        /// attribute can appear once per link.
        /// </summary>
        [Column] public int _ID { get; set; } // Ключ: Тип-Тип объекта-Атрибут родительского объекта-ФинСтадии
        [Column] public int _LINK_ID { get; set; } // Ключ: Тип связи
        [Column] public string _LINK_NAME { get; set; } // Тип связи: Имя
        [Column] public int _ATTR_ID { get; set; } // Ключ: Атрибут родительского объекта
        [Column] public string _ATTR_NAME { get; set; } // Атрибут родительского объекта: Имя
        [Column] public int _ATTR_TYPE { get; set; } // Атрибут родительского объекта: Тип атрибута
    }
}
