using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // 1744d2ce-7c41-4a64-b194-abdb409c1d62
    // Получает независимые атрибуты связей и правила привязки для их
    
    
    class DtoBO_GetBOIndependentLinkAttrBindingRules
    {
        /// <summary>
        /// Same columns as DtoBO_GetBOIndependentAttrBindingRules, but the rows come from link
        /// attributes.
        /// </summary>
        [Column] public int _ID { get; set; } // Ключ атрибута
        [Column] public int _ORDER { get; set; } // Порядок сортировки
        [Column] public string _GROUP_NAME { get; set; } // Строковый идентификатор группы
        [Column] public string _CONCEPT_NAME { get; set; } // Строковый идентификатор понятия
        [Column] public string _BINDING_RULE { get; set; } // Значение атрибута
    }
}
