namespace Welletec.Plm.AppServer.BoReference.Models
{
    /// <summary>
    /// Path expressions for one class of the external system; Product and State may hold several
    /// ';'-separated expressions.
    /// </summary>
    public class BoClassSource
    {
        /// <summary>
        /// Код класса объекта системы ОП
        /// </summary>
        public string ClassId { get; set; }

        /// <summary>
        /// Выражение обозначения изделия
        /// </summary>
        public string Product { get; set; }

        /// <summary>
        /// Выражение стадии жизненного цикла изделия
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Источник полей
        /// </summary>
        public BoAttributeSource[] Attributes { get; set; }

        /// <summary>
        /// Источник связанных объектов
        /// </summary>
        public BoLinkSource[] Links { get; set; }
    }
}
