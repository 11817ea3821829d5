/*
 * Holds one row of a filtered process listing. It carries route, owner, date, lock, result,
 * warning and PDM object data, plus the current user's rights on the typical route and a
 * subscription flag. Unlike the sibling route DTOs it has no Column attributes, so its properties
 * are not tied to named fields.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes
{
    public sealed class GetProcessesWithFilterOutputDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public ProcessStates State { get; set; }

        public int OwnerId { get; set; }

        public string OwnerName { get; set; }

        public string OwnerFullName { get; set; }

        public DateTime DateOfCreate { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? LastChangedDate { get; set; }

        public DateTime? EndDate { get; set; }

        public string PdmProduct { get; set; }

        public int ParentRouteId { get; set; }

        public int PdmId { get; set; }

        public string Task { get; set; }

        public bool IsLocked { get; set; }

        public string UserLoginWhoLocked { get; set; }

        public int ResultCode { get; set; }

        /// <summary>
        /// Nullable, so a row can carry no warning value at all.
        /// </summary>
        public bool? HasWarnings { get; set; }

        public string? PdmType { get; set; }

        public string? PdmVersion { get; set; }

        public string? PdmState { get; set; }

        public bool? PdmIsDocument { get; set; }

        public AccessLevels? PdmAccessLevel { get; set; }

        public ObjectLockedVariants? PdmLocked { get; set; }

        public TypicalRouteRights CurrentUserRouteAccessRights { get; set; }

        /// <summary>
        /// TypicalRouteId is a non-nullable int here, whereas the route detail DTO keeps it
        /// nullable; left unset it is 0.
        /// </summary>
        public int TypicalRouteId { get; set; }

        public bool IsCurrentUserSubscriber { get; set; }
    }
}
