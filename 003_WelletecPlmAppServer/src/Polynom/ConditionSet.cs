namespace Welletec.Plm.AppServer.Polynom
{
    /// <summary>
    /// Представляет одни или несколько фильтров, представленных в строковом виде
    /// Общий вид фильтра - "равенство" "операнд1" ["AND" "равенство" "операнд2"]
    /// </summary>
    internal class ConditionSet
    {
        /// <summary>
        /// Первая часть фильтра
        /// </summary>
        public Condition FirstCondition
        {
            // Condition is a struct, so this always holds a value; for "E" and "!E" only Operator
            // is set.
            get;
            set;
        }

        /// <summary>
        /// Вторая часть фильтра
        /// </summary>
        public Condition? LastCondition
        {
            // Null unless the filter has the "and" form.
            get;
            set;
        }
    }
}
