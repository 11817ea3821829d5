/*
 * Result of reading one object: its class id, product and state strings, resolved attribute
 * values, link instances and location.
 */
namespace Welletec.Plm.AppServer.BoReference.Models
{
    public class BoObjectValue
    {
        public string ClassId { get; set; }
        public string Product { get; set; }
        public BoAttributeValue[] Attributes { get; set; }
        public BoLinkInstance[] Links { get; set; }
        public string State { get; set; }

        /// <summary>
        /// Полный путь к объекту Поликома (ревизии)
        /// </summary>
        public string Location { get; set; }
    }
}
