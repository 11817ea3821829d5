namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// тип значения, на основании которого происходит сравнение
    /// </summary>
    public enum ComparedEntityTypeEnum 
    {
        /// <summary>
        /// Values are explicit, so a new member does not shift the others. cetNone (0) is also the
        /// value of an unassigned field.
        /// </summary>
        cetNone = 0,

        // объект
        cetObjAttribute = 1,        // значение атрибута объекта
        cetObjVersion = 2,          // рабочая версия объекта
        cetObjCreated = 3,          // создатель объекта
        cetObjIdent = 4,            // идентификатор объекта
        cetObjQuantity = 5,         // количество объекта
        cetObjState = 6,            // состояние объекта
        cetObjProduct = 7,          // продукт

        // связь
        cetLinkAttribute = 8,       // значение атрибута связи

        // вхождение
        cetEntryIdent = 9,         // идентификатор вхождения
        cetEntryPlmKey = 10,       // PLM-ключ 
        cetEntryFamilyKey = 11,    // family-ключ
        cetEntryCadKey = 12,       // CAD-ключ
        cetEntryCadPlacement = 13, // позиция вхождения в базовой подсборке
        cetEntryQuantity = 14,     // количество дочерних вхождений
        cetEntryAttribute = 15,    // значение атрибута состава сборки 
        /// <summary>
        /// Values 16 to 19 are not assigned. A new member must take a free number rather than
        /// simply the one after 15.
        /// </summary>
        cetAbsPlacement = 20       // абсолютная позиция в сборке
        
    }
}
