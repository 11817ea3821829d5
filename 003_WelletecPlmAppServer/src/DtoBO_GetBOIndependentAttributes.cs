using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // 1e3bf89d-c223-45fd-87fc-b95a08dbc325
    // Получает независимые атрибуты объекта и правил привязки для них
    
    
    class DtoBO_GetBOIndependentAttributes
    {
        /// <summary>
        /// Same shape as DtoBO_GetBODependentAttributeBindingRules but without the rule columns.
        /// The nullable keys again depend on which source the row comes from.
        /// </summary>
        [ColumnNullable] public int? _TYPE_AND_ATTRIBUTE_ID { get; set; } // ATT: Ключ Тип-Атрибут объекта
        [ColumnNullable] public int? _TYPE_AND_TYPE_ID { get; set; } // ATT: Ежключ Тип-Тип объекта
        [ColumnNullable] public int? _TYPE_AND_LINK_ATTR_ID { get; set; } // ATT: Ключ Тип-Атрибут связи
        [ColumnNullable] public int? _PARENT_ID { get; set; } // ATT: Родитель: Вид объекта
        [Column] public string _PARENT_NAME { get; set; } // ATT: Родитель: имя родительского типа объекта
        [ColumnNullable] public int? _LINK_ID { get; set; } // ATT: Тип связи
        [Column] public string _LINK_NAME { get; set; } // ATT: Имя тип связи
        [Column] public int _ATTRIBUTE_ID { get; set; } // ATT: Атрибут родительского объекта
        [Column] public string _ATTRIBUTE_NAME { get; set; } // ATT: Имя атрибута
        /// <summary>
        /// Stored as 0 or 1 and mapped to bool.
        /// </summary>
        [Column] public bool _ALLOW_EDIT { get; set; } // ATT: Открывать для ручного редактирования
    }
}
