using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // fe3fbdf7-9d80-4d6d-a2df-3df9b40be5ac
    //Получает список типов, входящих соответствия с СПДС Полином
    class DtoBO_GetIntegrationTypeWithPolynom
    {
        /// <summary>
        /// Each row ties a document type to a Polynom builder, and _SERVER names the server
        /// component that builds it.
        /// </summary>
        [Column] public int _TYPE_AND_POLYNOM_ID { get; set; } // Ключ Тип-Типовой документ
        [Column] public string _SERVER { get; set; } // Компонент-сервер для построителя Полином
        [Column] public int _ASSOCIATION_TYPE { get; set; } // Атрибут: Тип объекта в PLM
        /// <summary>
        /// Stored as 0 or 1 and mapped to bool.
        /// </summary>
        [Column] public bool _ALLOW_NON_BO_OBJECTS { get; set; } // Атрибут: Разрешить недокументные объекты. 0 - Нет 1 - Да.
    }
}
