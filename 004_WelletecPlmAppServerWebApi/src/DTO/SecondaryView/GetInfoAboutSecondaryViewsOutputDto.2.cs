using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.SecondaryView
{
    /// <summary>
    /// Выходной DTO GetInfoAboutSecondaryViews.
    /// </summary>
    public class GetInfoAboutSecondaryViewsOutputDto
    {
        /// <summary>
        /// Идентификатор связи между документом и его вторичным представлением указанного формата.
        /// </summary>
        [Column("_REVISION_ID")]
        public int RevisionId { get; set; }

        /// <summary>
        /// Идентификатор документа.
        /// </summary>
        [Column("_DOC_ID")]
        public int DocumentId { get; set; }

        /// <summary>
        /// Расширение вторичного представления.
        /// </summary>
        [Column("_EXT")]
        public string Extension { get; set; }
    }
}
