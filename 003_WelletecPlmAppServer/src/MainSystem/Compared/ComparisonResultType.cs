namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// статус сравнения
    /// </summary>
    public enum ComparisonResultType
    {
        /// <summary>
        /// These are sequential codes 0 to 8 written in hex, not bit flags. crDifference (3) does
        /// not mean crEqual | crIdentical.
        /// </summary>
        crUndefined = 0,        // не определен
        crEqual = 0x0001,       // признаки равны
        crIdentical = 0x0002,   // не различаются
        crDifference = 0x0003,  // различаются
        crCleared = 0x0004,     // очищено значение
        crFilled = 0x0005,      // заполнено значение
        crError = 0x0006,            // ошибка выполнения сравнения
        crConfigCompareError = 0x0007, // значение не найдено в моделе объекта сравнения
        crConfigEtalonError = 0x0008  // значение не найдено в эталонной моделе
    }
}
