namespace Welletec.Plm.AppServer.MainSystem.Compared.Model
{
    /// <summary>
    /// Результат сравнения позиций в сборке вхождений состава сборки
    /// </summary>
    public enum PlacementCompareStatus
    {
        /// <summary>
        /// Values are implicit 0, 1 and 2. Only the absolute position decides between csMatches and
        /// csDifferent.
        /// </summary>
        csUnknown,   // не определен
        csMatches,   // абсолютная позиция не различается - считаем, что вхождения совпадают
        csDifferent  // абсолютная позиция различается - считаем, что вхождения различается
    }
}
