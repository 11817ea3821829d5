using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // e483e744-3d67-4c12-9286-f5d12fb28f9b
    // Получает зависимые атрибуты объекта и правил привязки для них
    
    class DtoBO_GetBODependentAttributeBindingRules
    {
        /// <summary>
        /// The three link keys are nullable. A row can come from a type attribute, a type-type link
        /// or a link attribute, and only the columns for its own source are filled.
        /// </summary>
        [ColumnNullable] public int? _TYPE_AND_ATTRIBUTE_ID { get; set; } //ATT: Ключ Тип-Атрибут объекта
        [ColumnNullable] public int? _TYPE_AND_TYPE_ID { get; set; } // ATT: Ежключ Тип-Тип объекта
        [ColumnNullable] public int? _TYPE_AND_LINK_ATTR_ID { get; set; } // ATT: Ключ Тип-Атрибут связи
        /// <summary>
        /// Parent and link keys are nullable for the same reason, so check HasValue before use.
        /// </summary>
        [ColumnNullable] public int? _PARENT_ID { get; set; } // ATT: Родитель: Вид объекта
        [Column] public string _PARENT_NAME { get; set; } // ATT: Родитель: имя родительского типа объекта
        [ColumnNullable] public int? _LINK_ID { get; set; } // ATT: Тип связи
        [Column] public string _LINK_NAME { get; set; } // ATT: Имя тип связи
        [Column] public int _ATTRIBUTE_ID { get; set; } // ATT: Атрибут родительского объекта
        [Column] public string _ATTRIBUTE_NAME { get; set; } // ATT: Имя атрибута
        [Column] public bool _ALLOW_EDIT { get; set; } // ATT: Открывать для ручного редактирования
        [Column] public string _BINDING_RULE { get; set; } // Значение атрибута для док/нед объекта
        /// <summary>
        /// Name of the attribute on the business-viewer side that the rule writes to.
        /// </summary>
        [Column] public string _BO_ATTR { get; set; } // Атрибут: Атрибут в системе бизнес-обозревателя
    }
}
