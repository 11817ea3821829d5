/*
 * Each row gives an id with its version id, product, type id, integer state and group; every
 * property is a non-nullable Column, and _ID and _ID_VERSION are separate int values.
 */
namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Класс для отображения результатов работы процедуры tech_.tech_SameStkeyattrList
    /// </summary>
    internal class DtoDbAdmin_SameStkeyattrList
    {
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_VERSION { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _PRODUCT { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_TYPE { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int _STATE { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int _GROUP { get; set; }
    }

}
