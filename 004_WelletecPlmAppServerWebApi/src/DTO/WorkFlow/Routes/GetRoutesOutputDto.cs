/*
 * Holds one route row for route listings. Each property is paired by its Column attribute with an
 * underscore-prefixed field. The fields cover identity, state, owner, dates, linked product and
 * PDM id, task, lock, result code, warning flag and nullable PDM descriptors.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using AppServer.Contracts.Enums.Workflow;

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes
{
    public class GetRoutesOutputDto
    {
        [Column("_ID_ROUTE")]
        public int Id { get; set; }

        [Column("_ROUTENAME")]
        public string Name { get; set; }

        [Column("_WF_STATE")]
        public ProcessStates State { get; set; }

        /// <summary>
        /// OwnerId reads _OWNER_ID, while the completed, favorite and detail route DTOs read the
        /// owner id from _ID_OWNER; keep this spelling when changing the source.
        /// </summary>
        [Column("_OWNER_ID")]
        public int OwnerId { get; set; }

        [Column("_OWNERNAME")]
        public string OwnerName { get; set; }

        [Column("_OWNER_FULLNAME")]
        public string OwnerFullName { get; set; }

        [Column("_DATE_CREATE")]
        public DateTime DateOfCreate { get; set; }

        [Column("_DATE_START")]
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// EndDate reads _DATE_END, not the _DATE_STOP field that the other route DTOs use for the
        /// stop date.
        /// </summary>
        [Column("_DATE_END")]
        public DateTime? EndDate { get; set; }

        [Column("_PDM_PRODUCT")]
        public string PdmProduct { get; set; }

        [Column("_PARENT_ID_ROUTE")]
        public int ParentRouteId { get; set; }

        [Column("_PDM_ID")]
        public int PdmId { get; set; }

        [Column("_TASK")]
        public string Task { get; set; }

        [Column("_LOCKED")]
        public bool IsLocked { get; set; }

        [Column("_LOCKED_NAME")]
        public string UserLoginWhoLocked { get; set; }

        [Column("_RESULT_CODE")]
        public int ResultCode { get; set; }

        /// <summary>
        /// HasWarnings is nullable, so an absent _WARNING value stays null.
        /// </summary>
        [Column("_WARNING")]
        public bool? HasWarnings { get; set; }


        [Column("_PDM_TYPE")]
        public string? PdmType { get; set; }
        
        [Column("_PDM_VERSION")]
        public string? PdmVersion { get; set; }
        
        [Column("_PDM_STATE")]
        public string? PdmState { get; set; }

        [Column("_PDM_ISDOCUMENT")]
        public bool? PdmIsDocument { get; set; }
        
        [Column("_PDM_ACCESSLEVEL")]
        public AccessLevels? PdmAccessLevel { get; set; }

        [Column("_PDM_LOCKED")]
        public ObjectLockedVariants? PdmLocked { get; set; }
    }
}
