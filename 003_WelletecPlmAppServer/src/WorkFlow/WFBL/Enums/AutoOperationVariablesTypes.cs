namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Enums
{
    /// <summary>
    /// Implicit values: String 0, Integer 1, RealNUmber 2, Logical 3; reordering changes these
    /// numbers.
    /// </summary>
    public enum AutoOperationVariablesTypes
    {
        /// <summary>
        /// Строковая переменная
        /// </summary>
        String,
        /// <summary>
        /// Целочисленная переменная
        /// </summary>
        Integer,
        /// <summary>
        /// Действительная переменная
        /// </summary>
        RealNUmber,
        /// <summary>
        /// Логическая переменная
        /// </summary>
        Logical
    }
}
