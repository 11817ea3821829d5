namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// статусы результата сравнений сущности (составляющей)
    /// </summary>
    public enum EssentialResultState 
    {
        erUndefined=0,              // не определен
        erCompared=1,               // сравнение выполнено
        erCannotBeCompared=2,       // сравнение провести не успешно
        erError=3,                  // ошибка
        /// <summary>
        /// Values 4 and 5 here are distinct from the config error codes 7 and 8 in
        /// ComparisonResultType; map between them by name, not number.
        /// </summary>
        erConfigCompareError=4,     // ошибка в моделе объекта сравнения
        erConfigEtalonError = 5     // ошибка в эталонной моделе
    }
}
