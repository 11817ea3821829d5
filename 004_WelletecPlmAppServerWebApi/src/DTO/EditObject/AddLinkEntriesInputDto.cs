using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// One entry to add under LinkId. The guid fields are nullable because they only apply to some
    /// product classes.
    /// </summary>
    public class AddLinkEntriesInputDto
    {
        public int LinkId { get; set; }

        public string CadKey { get; set; }

        public string CadPlacement { get; set; }

        /// <summary>
        /// MinQuantity and MaxQuantity are not checked against each other here, and each is 0 when
        /// omitted.
        /// </summary>
        public double MinQuantity { get; set; }

        public double MaxQuantity { get; set; }

        /// <summary>
        /// Идентификатор состава. Используется для классов изделий AdditiveProduct, DrillingProduct, MetalProduct
        /// </summary>
        public Guid? LinkEntryGuid { get; set; }

        /// <summary>
        /// Идентификатор группы изделий AdditivePartsGroup для классов изделий AdditiveProduct, DrillingProduct, MetalProduct
        /// </summary>
        public Guid? FamilyKey { get; set; }

        /// <summary>
        /// Ключ представления BO. Используется для PLMBOM
        /// </summary>
        public string BoRepresentationKey { get; set; }

    }
}
