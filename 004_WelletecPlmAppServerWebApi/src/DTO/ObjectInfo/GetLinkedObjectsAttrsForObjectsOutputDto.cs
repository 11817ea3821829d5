/*
 * Holds one link row that names the link, its parent and child ids, and the link type by both id
 * and name. It also carries the linked object's type, product, version, state, quantities, access
 * level, label and lock id. Each property is bound through the column name in its attribute.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetLinkedObjectsAttrsForObjectsOutputDto
    {
        [ColumnAttribute("_ID_LINK")]
        public int LinkId { get; set; }

        [ColumnAttribute("_ID_PARENT")]
        public int ParentId { get; set; }

        [ColumnAttribute("_ID_CHILD")]
        public int ChildId { get; set; }

        [ColumnAttribute("_ID_LINK_TYPE")]
        public int LinkTypeId { get; set; }

        [ColumnAttribute("_LINK_TYPE_NAME")]
        public string LinkTypeName { get; set; }

        [ColumnAttribute("_ID_TYPE")]
        public int TypeId { get; set; }

        [ColumnAttribute("_PRODUCT")]
        public string Product { get; set; }

        [ColumnAttribute("_VERSION")]
        public string Version { get; set; }

        [ColumnAttribute("_ID_STATE")]
        public int StateID { get; set; }

        /// <summary>
        /// The quantities are non-nullable double here, unlike the double? bounds in the Mode
        /// classes.
        /// </summary>
        [ColumnAttribute("_MIN_QUANTITY")]
        public double MinQuantity { get; set; }

        [ColumnAttribute("_MAX_QUANTITY")]
        public double MaxQuantity { get; set; }

        [ColumnAttribute("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }

        [ColumnAttribute("_LABEL")]
        public int Label { get; set; }

        [ColumnAttribute("_LABEL_NAME")]
        public string LabelName { get; set; }

        [ColumnAttribute("_ID_LOCK")]
        public int LockId { get; set; }

        /// <summary>
        /// _ID_LINK_1 binds to Link1Id, a column separate from the _ID_LINK column that fills
        /// LinkId.
        /// </summary>
        [ColumnAttribute("_ID_LINK_1")]
        public int Link1Id { get; set; }
    }
}
