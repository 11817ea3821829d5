using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // 47cf2f86-478d-4662-a43b-afdba2f38ab5
    // Получает независимые атрибуты объекта и правила привязки для их
    
    class DtoBO_GetBOIndependentAttrBindingRules
    {
        /// <summary>
        /// Independent attribute rules sorted by _ORDER. The columns match the link-attribute
        /// variant.
        /// </summary>
        [Column] public int _ID { get; set; } // Ключ атрибута
        [Column] public int _ORDER { get; set; } // Порядок сортировки
        [Column] public string _GROUP_NAME { get; set; } // Строковый идентификатор группы
        [Column] public string _CONCEPT_NAME { get; set; } // Строковый идентификатор понятия
        [Column] public string _BINDING_RULE { get; set; } // Значение атрибута
    }
}
