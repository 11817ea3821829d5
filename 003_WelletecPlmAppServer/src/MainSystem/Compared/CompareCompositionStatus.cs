namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// статусы сравнения связей состава сборки
    /// </summary>
    public enum CompareCompositionStatus 
    {
        /// <summary>
        /// Values are implicit, so ccNew is 0 and ccRemove is 4. Reordering the members changes
        /// their numbers.
        /// </summary>
        ccNew,          // новая
        ccEqual,        // признаки состава совпадают
        ccVersion,      // найдена связь с указанным вхождением, но версия отличается
        ccModify,       // найдена другая связь, у которой (новое) вхождение совпадает  с вхождением найденной связи
        ccRemove        // связь удалена
    }
}
