namespace Welletec.Plm.AppServer.Polynom
{
    /// <summary>
    /// Операторы сравнения значений в критерии поиска.
    /// </summary>
    internal enum SearchOperator
    {
        /// <summary>
        /// Равно указанному значению.
        /// </summary>
        Equal = 0,
        
        /// <summary>
        /// Строго меньше указанного значения.
        /// </summary>
        Less = 1,
        
        /// <summary>
        /// Меньше или равно указанному значению.
        /// </summary>
        LessOrEqual = 2,
        
        /// <summary>
        /// Строго больше указанного значения.
        /// </summary>
        Greater = 3,
        
        /// <summary>
        /// Больше или равно указанному значению.
        /// </summary>
        GreaterOrEqual = 4,
        
        /// <summary>
        /// Значение атрибута в объекте содержит указанное значение.
        /// </summary>
        Contains = 5,
        
        /// <summary>
        /// Значение атрибута в объекте совпадает с точным до
        /// указанного значения.
        /// </summary>
        Match = 6,
        
        /// <summary>
        /// Значение атрибута объекта отсутствует.
        /// </summary>
        NullValue = 7,
        
        /// <summary>
        /// Значение атрибута объекта содержит какое-либо значение.
        /// </summary>
        AnyValue = 8
    }
}
