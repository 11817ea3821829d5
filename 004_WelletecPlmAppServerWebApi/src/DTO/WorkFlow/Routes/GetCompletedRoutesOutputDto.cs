/*
 * Holds one row of completed-route data. Each property carries a Column attribute naming the
 * underscore-prefixed field it pairs with. The fields cover route identity, state, owner, dates,
 * lock, result code and the linked PDM object. The PDM descriptors are nullable, while the route's
 * own fields are not.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using AppServer.Contracts.Enums.Workflow;

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes
{
    public class GetCompletedRoutesOutputDto
    {
        [Column("_ID_ROUTE")]
        public int Id { get; set; }

        [Column("_ROUTENAME")]
        public string RouteName { get; set; }
        
        [Column("_WF_STATE")]
        public ProcessStates State { get; set; }

        [Column("_ID_OWNER")]
        public int OwnerId { get; set; }

        [Column("_OWNERNAME")]
        public string OwnerName { get; set; }

        [Column("_OWNER_FULLNAME")]
        public string OwnerFullName { get; set; }

        /// <summary>
        /// DateCreate, DateStart and DateStop are non-nullable, so none of them can hold a missing
        /// date; left unset they stay default(DateTime), unlike the nullable start and stop dates
        /// in GetFavoriteRoutesOutputDto.
        /// </summary>
        [Column("_DATE_CREATE")]
        public DateTime DateCreate { get; set; }

        [Column("_DATE_START")]
        public DateTime DateStart { get; set; }

        [Column("_DATE_STOP")]
        public DateTime DateStop { get; set; }

        [Column("_PDM_PRODUCT")]
        public string PdmProduct  { get; set; }

        /// <summary>
        /// ParentRouteId and PdmId are plain ints, so they cannot be null; left unset they are 0.
        /// </summary>
        [Column("_PARENT_ID_ROUTE")]
        public int ParentRouteId { get; set; }

        [Column("_PDM_ID")]
        public int PdmId { get; set; }

        [Column("_TASK")]
        public string Task { get; set; }

        [Column("_LOCKED")]
        public bool Locked { get; set; }

        [Column("_LOCKED_NAME")]
        public string LockedName { get; set; }

        [Column("_RESULT_CODE")]
        public int ResultCode { get; set; }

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
