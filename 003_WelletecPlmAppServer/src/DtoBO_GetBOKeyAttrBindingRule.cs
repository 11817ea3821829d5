using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // cb518f93-7400-4591-aa1f-fabcb7e7f594
    // Получает правила привязки основного атрибута к бизнес-обозревателю
    class DtoBO_GetBOKeyAttrBindingRule
    {
        /// <summary>
        /// One key-attribute rule per type binding rule, joined on _TYPE_BINDING_RULE_ID.
        /// </summary>
        [Column] public int _TYPE_BINDING_RULE_ID { get; set; } // Ключ Основного атрибута 
        [Column] public string _BINDING_RULE { get; set; } // Значение атрибута
        [Column] public string _PRODUCT_SOURCE { get; set; } // Источник для обозначения 
    }
}
