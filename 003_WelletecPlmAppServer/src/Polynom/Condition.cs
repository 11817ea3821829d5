namespace Welletec.Plm.AppServer.Polynom
{
    /// <summary>
    /// Представляет один фильтр
    /// </summary>
    internal struct Condition
    {
        /// <summary>
        /// Равенство
        /// </summary>
        public SearchOperator Operator
        {
            get;
            set;
        }

        /// <summary>
        /// Значение
        /// </summary>

        public string Value
        {
            // Null for NullValue and AnyValue filters; otherwise the operand with its surrounding
            // quotes removed.
            get; set;
        }
    }
}
