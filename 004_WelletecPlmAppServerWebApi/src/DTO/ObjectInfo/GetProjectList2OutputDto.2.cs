/*
 * Holds one project-list row and can turn it into a tree node. ConvertToGetTree2OutputDto builds a
 * new GetTree2OutputDto from the fields the two shapes share and fills the link-related fields
 * with fixed values. The result therefore has the same shape as a tree row.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetProjectList2OutputDto
    {
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }
        [Column("_ID_TYPE")]
        public int IdType { get; set; }
        [Column("_PRODUCT")]
        public string Product { get; set; }
        [Column("_VERSION")]
        public string Version { get; set; }
        [Column("_REVISION")]
        public int Revision { get; set; }
        [Column("_ID_STATE")]
        public int IdState { get; set; }
        [Column("_HAS_LINK")]
        public int HasLink { get; set; }
        [Column("_ID_LOCK")]
        public int IdLock { get; set; }
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
        [Column("_LABEL")]
        public int Label { get; set; }
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }
        [Column("_GUID")]
        public string Guid { get; set; }

        /// <summary>
        /// Copies ids, text, flags, label and Guid unchanged, and Revision is not among the copied
        /// fields. IdLink and IdLinkType become -1, both quantities become 0, and the measure and
        /// unit fields become null, whatever the row held. Each call returns a new object.
        /// </summary>
        public GetTree2OutputDto ConvertToGetTree2OutputDto()
        {
            return new()
            {
                IdVersion = IdVersion,
                IdType = IdType,
                Product = Product,
                Version = Version,
                IdState = IdState,
                HasLink = HasLink,
                IdLock = IdLock,
                AccessLevel = AccessLevel,
                Label = Label,
                LabelName = LabelName,
                Guid = Guid,

                IdLink = -1,
                IdLinkType = -1,
                MinQuantity = 0,
                MaxQuantity = 0,
                IdMeasure = null,
                Measure = null,
                IdUnit = null,
                Unit = null
            };
        }
    }
}
