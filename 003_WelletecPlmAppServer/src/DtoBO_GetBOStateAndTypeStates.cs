using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // 98c40f3d-2d07-4f65-92b0-9ed47a5d0d57
    // Получает список соответствия состояний из СПДС Полином и правил привязки к ним состояний бизнес-обозревателя для типа документов
    class DtoBO_GetBOStateAndTypeStates1
    {
        /// <summary>
        /// First result set of the state query, one row per type state.
        /// </summary>
        [Column] public int _TYPE_STATE_ID { get; set; } // Ключ Тип-Состояние
        [Column] public int _STATE_ID { get; set; } // Ключ Состояние
        [Column] public string _STATE_NAME { get; set; } // Атрибут: Состояние в PLM
    }

    /// <summary>
    /// Second result set of the same query. It is mapped separately because it has its own column
    /// shape.
    /// </summary>
    class DtoBO_GetBOStateAndTypeStates2
    {
        [Column] public string _BO_STATE_VALUE { get; set; } // Атрибут: Отображение состояния в СПДС Полином
    }
}
