namespace Welletec.Plm.AppServer.BoReference.Models
{
    /// <summary>
    /// One configured output attribute: target name plus a path expression.
    /// </summary>
    public class BoAttributeSource
    {
        public string Name { get; set; }

        public string Source { get; set; }

        /// <summary>
        /// Признак того, что атрибут должен быть числом
        /// </summary>
        public bool IsNumber { get; set; }
    }
}
