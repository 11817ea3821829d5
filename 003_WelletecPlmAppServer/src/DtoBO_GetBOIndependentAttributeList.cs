using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // dd4d1cf0-3c93-472c-aec6-4e6aa595a4d5
    // Получает независимые атрибуты и их привязки для типа объекта
    
    
    class DtoBO_GetBOIndependentAttributeList
    {
        /// <summary>
        /// Same shape as DtoBO_GetBODependentAttributeList, for independent attributes.
        /// </summary>
        [Column] public int _ID { get; set; } // Ключ: Тип-Тип объекта-Атрибут родительского объекта-ФинСтадии
        [Column] public int _ATTR_ID { get; set; } // Ключ: Атрибут родительского объекта
        [Column] public string _ATTR_NAME { get; set; } // Атрибут родительского объекта: Имя
        [Column] public int _ATTR_TYPE { get; set; } // Атрибут родительского объекта: Тип атрибута
    }
}
