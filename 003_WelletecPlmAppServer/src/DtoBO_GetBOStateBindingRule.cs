using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // 7c43dcdc-6452-4852-9ecf-8f435c2979e8
    // Получает правила привязки состояний основного атрибута на состояния бизнес-обозревателя
    
    class DtoBO_GetBOStateBindingRule
    {
        /// <summary>
        /// State rule rows join on _TYPE_BINDING_RULE_ID, the same key as the key-attribute rule.
        /// </summary>
        [Column] public int _TYPE_BINDING_RULE_ID { get; set; } // Ключ правила привязки
        [Column] public string _BINDING_RULE { get; set; } // Значение атрибута
        [Column] public string _STATE_SOURCE { get; set; } // Источник для состояния
    }
}
