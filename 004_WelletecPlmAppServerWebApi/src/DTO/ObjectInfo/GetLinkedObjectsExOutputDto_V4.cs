/*
 * Describes a linked-object row like GetLinkedObjectsExOutputDto, adding link id, type order, unit
 * and link order. It uses names such as TypeName, StateName, IsDocument and LockedVariant. No
 * property carries a column attribute, so the attribute-based binding the other classes rely on
 * does not apply here.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetLinkedObjectsExOutputDto_V4
    {
        /// <summary>
        /// LinkId, TypeOrder and LinkOrder are the only nullable ints, so they can be null when
        /// absent, while VersionId and the other ints default to 0.
        /// </summary>
        public int? LinkId { get; set; }
        public int VersionId { get; set; }
        public int? TypeOrder { get; set; }
        public string TypeName { get; set; }
        public int IsDocument { get; set; }
        public string StateName { get; set; }
        public string Product { get; set; }
        public string Version { get; set; }
        public string Assembly { get; set; }
        public double MinQuantity { get; set; }
        public double MaxQuantity { get; set; }
        public string UnitGuid { get; set; }
        public string MeasureGuid { get; set; }
        public int Usage { get; set; }
        public AccessLevels AccessLevel { get; set; }
        public int Label { get; set; }
        public string LabelName { get; set; }
        public ObjectLockedVariants LockedVariant { get; set; }
        public int? LinkOrder { get; set; }
    }
}
