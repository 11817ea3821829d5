using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    /// <summary>
    /// Allowed link between an upper-rank and a lower-rank object type, with its direction.
    /// </summary>
    public class LinkTypeDto
    {
        [Column("_TYPE_ID_1")]
        public int idType1 { get; set; } // идентификатор типа объекта верхнего ранга
        [Column("_TYPE_NAME_1")]
        public string typeName1 { get; set; } //Наименование типа объекта верхнего ранга
        [Column("_TYPE_ID_2")]
        public int idType2 { get; set; } //Идентификатор типа объекта нижнего ранга
        [Column("_TYPE_NAME_2")]
        public string typeName2 { get; set; } //Наименование типа объекта нижнего ранга
        [Column("_ID_LINKTYPE")]
        public int idLinkType { get; set; } //Идентификатор типа связи
        [Column("_LINKTYPE")]
        public string linkType { get; set; } //Наименование типа связи
        [Column("_INVERSENAME")]
        public string inverseName { get; set; } //Имя обратной связи
        /// <summary>
        /// Direction is an integer code from the row; its values are not interpreted here.
        /// </summary>
        [Column("_DIRECTION")]
        public int direction { get; set; } //Направление связи
    }
}
