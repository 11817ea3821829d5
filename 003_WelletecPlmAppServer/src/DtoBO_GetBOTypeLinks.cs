using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // 287afdf6-1581-4702-8ec1-f5b1482bf52c
    // Получает список связей для типа объекта
    
    
    class DtoBO_GetBOTypeLinks
    {
        /// <summary>
        /// One row per parent-child link of a type. The alias columns hold display synonyms next to
        /// the system names.
        /// </summary>
        [Column] public int _ID { get; set; } // Ключ Тип-Тип-Дочерние
        [Column] public int _ID_PARENT { get; set; } // Родитель: Вид объекта
        [Column] public string _PARENT_NAME { get; set; } // Родитель: имя родительского типа объекта
        [Column] public int _ID_CHILD { get; set; } // Дочерние: Дочерний тип объекта
        [Column] public string _CHILD_NAME { get; set; } // Дочерние: Название дочернего типа объекта
        [Column] public string _CHILD_ALIAS { get; set; } // Дочерние: Синоним дочернего типа объекта
        [Column] public int _ID_LINK_TYPE { get; set; } // Дочерние: Тип связи
        [Column] public string _LINK_NAME { get; set; } // Дочерние: Имя тип связи
        [Column] public string _LINK_ALIAS { get; set; } // Дочерние: Синоним тип связи
        /// <summary>
        /// Marks links whose child counts as a component.
        /// </summary>
        [Column] public bool _IS_QUANTITY { get; set; } // Дочерние: Является составляющей
    }
}
