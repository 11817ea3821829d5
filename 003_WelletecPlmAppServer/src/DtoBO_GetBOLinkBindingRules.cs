using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // f09931fb-1119-4d05-9046-e92d8c3baa4b
    // Получает список связей и правил привязки для связей к бизнес-обозревателю
    // Получает список правил привязки значений связей
    
    class DtoBO_GetBOLinkBindingRules
    {
        /// <summary>
        /// Each row pairs a parent-child link with its binding rule. _IS_QUANTITY marks links that
        /// are components.
        /// </summary>
        [Column] public int _TYPE_AND_TYPE_ID { get; set; } // Ключ Тип-Тип объекта - Дочерние
        [Column] public int _CHILD_ID { get; set; } // Дочерние: Дочерний тип объекта
        [Column] public string _CHILD_NAME { get; set; } // Дочерние: Название дочернего типа объекта
        [Column] public int _LINK_ID { get; set; } // Дочерние: Тип связи
        [Column] public string _LINK_NAME { get; set; } // Дочерние: Имя тип связи
        [Column] public bool _IS_QUANTITY { get; set; } // Атрибут: Является составляющей
        [Column] public string _BINDING_RULE { get; set; } // Значение атрибута для док/нед объекта
        /// <summary>
        /// Code of the object type added through this link.
        /// </summary>
        [Column] public string _LINK_CODE { get; set; } // Атрибут: Код типа добавляемого объекта
    }
}
