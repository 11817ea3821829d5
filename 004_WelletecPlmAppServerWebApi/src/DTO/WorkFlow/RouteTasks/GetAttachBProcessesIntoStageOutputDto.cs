/*
 * Holds one row describing a business process attached to a stage: the process, its owner, its
 * dates and state, its lock, and who attached it and when. Each property names its source column
 * through the Column attribute, so changing a column string changes which result field fills that
 * property. The DateTime? properties can hold no date, while DateOfCreate and DateOfAttachment are
 * plain DateTime.
 */
using System;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    public sealed class GetAttachBProcessesIntoStageOutputDto
    {
        [Column("_ID_ROUTE")]
        public int Id { get; set; }

        [Column("_ROUTENAME")]
        public string Name { get; set; }

        [Column("_ID_OWNER")]
        public int OwnerId { get; set; }

        [Column("_OWNER_NAME")]
        public string OwnerLogin { get; set; }

        [Column("_OWNER_FULLNAME")]
        public string OwnerFullName { get; set; }

        [Column("_DATE_CREATE")]
        public DateTime DateOfCreate { get; set; }

        [Column("_DATE_CHANGE")]
        public DateTime? LastChangedDate { get; set; }

        /// <summary>
        /// The global:: prefix is needed because, inside the Welletec.Plm.AppServer.WebApi
        /// namespace, a bare AppServer would resolve to Welletec.Plm.AppServer instead of the
        /// contracts namespace.
        /// </summary>
        [Column("_WF_STATE")]
        public global::AppServer.Contracts.Enums.Workflow.ProcessStates State { get; set; }

        [Column("_TASK")]
        public string TaskText { get; set; }

        [Column("_DATE_START")]
        public DateTime? StartDate { get; set; }

        [Column("_DATE_STOP")]
        public DateTime? EndDate { get; set; }

        [Column("_LOCKED")]
        public bool IsLocked { get; set; }

        [Column("_LOCKED_NAME")]
        public string UserLoginWhoLocked { get; set; }

        [Column("_ID_USER_ATTACHED")]
        public int UserIdWhoAttached { get; set; }

        [Column("_ATTACHED_USERNAME")]
        public string UserLoginWhoAttached { get; set; }

        [Column("_ATTACHED_USERFULLNAME")]
        public string UserFullNameWhoAttached { get; set; }

        [Column("_DATE_ATTACHMENT")]
        public DateTime DateOfAttachment { get; set; }
    }
}
