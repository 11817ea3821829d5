using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // 09a4d2c1-1202-4fbe-a79a-83e609bdc28f
    // Получает список типов, входящих соответствия с СПДС Полином
    
    
    class DtoBO_GetClassificationTypeInPolynom
    {
        /// <summary>
        /// Flags that say whether classification runs when a version is created or when a copy is
        /// created.
        /// </summary>
        [Column] public int _TYPE_AND_POLYNOM_ID { get; set; } // Ключ Тип-Типовой документ
        [Column] public string _SERVER { get; set; } // Компонент-сервер для построителя Полином
        [Column] public bool _ON_CREATE_VERSION { get; set; } // Атрибут: Создание новой версии
        [Column] public bool _ON_CREATE_COPY { get; set; } // Атрибут: При создании копии
    }
}
