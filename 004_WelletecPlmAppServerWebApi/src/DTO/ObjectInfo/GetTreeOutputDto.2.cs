using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// One row of the tree query. Type, State and LinkType are text names, not ids. Locked and
    /// AccesLevel map to _LOCKED and _ACCESSLEVEL, so the property names differ from the column
    /// names; keep the Column attributes when renaming.
    /// </summary>
    public class GetTreeOutputDto
    {
        /// <summary>
        /// id действующей связи между вершинами
        /// </summary>
        [Column("_ID_LINK")]
        public int LinkId { get; set; }

        /// <summary>
        /// id версии файла
        /// </summary>
        [Column("_ID_VERSION")]
        public int VersionId { get; set; }

        /// <summary>
        /// описание типа файла
        /// </summary>
        [Column("_TYPE")]
        public string Type { get; set; }

        /// <summary>
        /// id документа 
        /// </summary>
        [Column("_DOCUMENT")]
        public int Document { get; set; }

        /// <summary>
        /// обозначение
        /// </summary>
        [Column("_PRODUCT")]
        public string Product { get; set; }

        /// <summary>
        /// номер версии
        /// </summary>
        [Column("_VERSION")]
        public string Version { get; set; }

        /// <summary>
        /// наименование стадии жизненного цикла
        /// </summary>
        [Column("_STATE")]
        public string State { get; set; }

        /// <summary>
        /// тип связи
        /// </summary>
        [Column("_LINKTYPE")]
        public string LinkType { get; set; }

        /// <summary>
        /// признак(1-есть|0 нет) потомков версии
        /// </summary>
        [Column("_HAS_LINK")]
        public int HasLink { get; set; }

        /// <summary>
        /// id_lock пользователя, если объект захвачен
        /// </summary>
        [Column("_LOCKED")]
        public int Locked { get; set; }

        /// <summary>
        /// _ACCESSLEVEL
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public int AccesLevel { get; set; }

        /// <summary>
        /// id метки - REAL|INDEPENDENT|VIRTUAL
        /// </summary>
        [Column("_LABEL")]
        public int Label { get; set; }

        /// <summary>
        /// Name of the label whose id is in Label. It is read from _LABEL_NAME.
        /// </summary>
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }

    }
}
