using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // -- dfd4c9f9-e1f1-4810-8e1b-2a3d9b5e9defa0b7c53b-0d8c-4227-8bb5-5769bd43ec91
    // -- Получает список атрибутов связей типа и правил привязки значений для составляющих (связей)
    
    class DtoBO_GetBOLinkQuantityBindingRules
    {
        /// <summary>
        /// Rows are applied in ascending _ORDER, so a rule with a lower order runs before a rule
        /// with a higher one.
        /// </summary>
        [Column] public int _ID { get; set; } // Ключ атрибута
        [Column] public string _BO_PROPERTY_NAME { get; set; } // Системное имя свойства в классе
        [Column] public int _ORDER { get; set; } // Порядковый номер правила привязки в последовательности применения
        [Column] public string _BINDING_RULE { get; set; } // Значение атрибута для док/нед объекта
        [Column] public string _QUANTITY_CODE { get; set; } // Код добавляемого типа
    }
}
