using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for a type query that also carries the database server it belongs to. Type and server
    /// appear both as id and as name, so one row needs no further lookup. Every column is marked
    /// required, so a null in any of them does not fit this row shape.
    /// </summary>
    internal class DtoCVI_GetTypesBO
    {
        /// <summary>
        /// Id.
        /// </summary>
        [Column]
        public int _ID { get; set; }

        /// <summary>
        /// Идентификатор типа.
        /// </summary>
        [Column]
        public int _ID_TYPE { get; set; }

        /// <summary>
        /// Название типа.
        /// </summary>
        [Column]
        public string _TYPE { get; set; }

        /// <summary>
        /// Идентификатор сервера бд.
        /// </summary>
        [Column]
        public int _ID_SERVER { get; set; }

        /// <summary>
        /// Название сервера бд.
        /// </summary>
        [Column]
        public string _SERVER { get; set; }

        /// <summary>
        /// Бизнес объекты.
        /// </summary>
        [Column]
        public string _CLASS { get; set; }

        /// <summary>
        /// Атрибуты.
        /// </summary>
        [Column]
        public string _ATTR { get; set; }

        /// <summary>
        /// Состояние.
        /// </summary>
        [Column]
        public string _STATE { get; set; }

        /// <summary>
        /// Заголовок.
        /// </summary>
        [Column]
        public string _CAPTION { get; set; }

        /// <summary>
        /// Роутинг-узлы.
        /// </summary>
        [Column]
        public string _CLASS_NODE { get; set; }

        /// <summary>
        /// Роутинг-типы.
        /// </summary>
        [Column]
        public string _TYPE_NODE { get; set; }
    }
}
