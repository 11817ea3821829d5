namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// PropertyEnum
    /// Перечисление требуемых параметров / признаков сравнения. 
    /// Если параметр отсутствует в объекте модели, то при сравнении присвоится 
    /// ошибка  НЕ НАЙДЕН СООТВЕТСТВУЮЩИЙ АТРИБУТ В МОДЕЛИ СРАВНЕНИЯ
    /// </summary>
    public enum PropertyEnum
    {
        /// <summary> Атрибут</summary> 
        cutAttribute = 0,
        /// <summary> Версия</summary> 
        cutVersion = 1,
        /// <summary> Создатель</summary> 
        cutCreator = 2,
        /// <summary> Идентификатор</summary> 
        cutIdent = 3,
        /// <summary> Количество</summary> 
        cutQuantity = 4,
        /// <summary> Состояние</summary> 
        cutState = 5,
        /// <summary> Продукт</summary> 
        cutProduct = 6,
        /// <summary> PLM ключ</summary> 
        cutPlmKey = 7,
        /// <summary> Family ключ</summary> 
        cutFamilyKey = 8,
        /// <summary> Кад ключ</summary> 
        cutCadKey = 9,
        /// <summary> Позиция размещения в базовой подсборке</summary> 
        cutCadPlacement = 10,
        /// <summary> Абсолютная позиция в сборке</summary> 
        cutAbsPlacement = 11,
        /// <summary> Полный путь расположения файла</summary> 
        cutPath = 12,
        /// <summary> Главный документ этого файла</summary> 
        cutSource = 13
    }
}
