using System;

namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// тип значений, которые нужно взять для сравнения одного типа
    /// </summary>
    [Flags]
    public enum ComparedValueType 
    {
        /// <summary>
        /// These are flags, so they combine: cvPair | cvAll gives 3. Zero has no name.
        /// </summary>
        cvPair = 0x0001,    // первое значение из первой и первое значение из второй модели
        cvAll = 0x0002      // все значения первой и всех значения второй модели
    }
}
