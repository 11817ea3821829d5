namespace Welletec.Plm.AppServer.Effectivity
{
    /// <summary>
    /// Условие выбора единственной версии
    /// </summary>
    public enum SingleVersionCondition
    {
        /// <summary>
        /// Zero means no single version is chosen; the other values name the ordering used to pick
        /// the latest one.
        /// </summary>
        NotSelectSingleVersion = 0,
        LastDateOfCreate = 1,
        LastChangeDate = 2,
        LastNumber = 3
    }
}
