using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // 557e7db6-9c1e-4df3-9fc4-ab74f70d6615
    // Получает независимые атрибуты связей и их привязки для типа объекта
    
    
    class DtoBO_GetBOIndependentLinkAttrList
    {
        /// <summary>
        /// Same shape as DtoBO_GetBODependentLinkAttrList, for independent link attributes.
        /// </summary>
        [Column] public int _ID { get; set; } // Ключ: Тип-Тип объекта-Атрибут родительского объекта-ФинСтадии
        [Column] public int _LINK_ID { get; set; } // Ключ: Тип связи
        [Column] public string _LINK_NAME { get; set; } // Тип связи: Имя
        [Column] public int _ATTR_ID { get; set; } // Ключ: Атрибут родительского объекта
        [Column] public string _ATTR_NAME { get; set; } // Атрибут родительского объекта: Имя
        [Column] public int _ATTR_TYPE { get; set; } // Атрибут родительского объекта: Тип атрибута
    }
}
