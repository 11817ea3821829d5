using System;

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Per-entry result. LinkEntryId is nullable, so an entry reported with IsSuccess false can
    /// come back without an id.
    /// </summary>
    public class AddLinkEntriesOutputDto
    {
        public bool IsSuccess { get; set; }

        public int LinkId { get; set; }

        public int? LinkEntryId { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// Идентификатор состава для классов изделий AdditiveProduct, DrillingProduct, MetalProduct
        /// </summary>
        public Guid? LinkEntryGuid { get; set; }

        /// <summary>
        /// Идентификатор группы изделий AdditivePartsGroup для классов изделий AdditiveProduct, DrillingProduct, MetalProduct
        /// </summary>
        public Guid? FamilyKey { get; set; }
    }
}
