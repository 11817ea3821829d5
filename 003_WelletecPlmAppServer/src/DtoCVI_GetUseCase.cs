using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for use cases. It joins handler, document, parent and both translators by id and name.
    /// Every id column is a non-nullable int, so the query must return a value for each of them.
    /// </summary>
    internal class DtoCVI_GetUseCase
    {
        /// <summary>
        /// Id.
        /// </summary>
        [Column]
        public int _ID { get; set; }

        /// <summary>
        /// IdProxy.
        /// </summary>
        [Column]
        public int _ID_PROXY { get; set; }

        /// <summary>
        /// Proxyname.
        /// </summary>
        [Column]
        public string _PROXYNAME { get; set; }

        /// <summary>
        /// IdDocument.
        /// </summary>
        [Column]
        public int _ID_DOCUMENT { get; set; }

        /// <summary>
        /// Docname.
        /// </summary>
        [Column]
        public string _DOCNAME { get; set; }

        /// <summary>
        /// IdParent.
        /// </summary>
        [Column]
        public int _ID_PARENT { get; set; }

        /// <summary>
        /// Parentname.
        /// </summary>
        [Column]
        public string _PARENTNAME { get; set; }

        /// <summary>
        /// Description.
        /// </summary>
        [Column]
        public string _DESCRIPTION { get; set; }

        /// <summary>
        /// Extension.
        /// </summary>
        [Column]
        public string _EXTENSION { get; set; }

        /// <summary>
        /// IdIntranslator.
        /// </summary>
        [Column]
        public int _ID_INTRANSLATOR { get; set; }

        /// <summary>
        /// NameIntranslator.
        /// </summary>
        [Column]
        public string _NAME_INTRANSLATOR { get; set; }

        /// <summary>
        /// IdOutranslator.
        /// </summary>
        [Column]
        public int _ID_OUTRANSLATOR { get; set; }

        /// <summary>
        /// NameOutranslator.
        /// </summary>
        [Column]
        public string _NAME_OUTRANSLATOR { get; set; }

        /// <summary>
        /// IdCondition.
        /// </summary>
        [Column]
        public int _ID_CONDITION { get; set; }

        /// <summary>
        /// CanCreate.
        /// </summary>
        [Column]
        public int _CAN_CREATE { get; set; }

        /// <summary>
        /// CanOpen.
        /// </summary>
        [Column]
        public int _CAN_OPEN { get; set; }

        /// <summary>
        /// CanRead.
        /// </summary>
        [Column]
        public int _CAN_READ { get; set; }
    }
}
