/*
 * Holds the details of one worker on a multi-task: the route and stage it belongs to, the assigned
 * post, user, group and sign role, and the worker's decision with its date and comment. The role,
 * user, group and sign-role ids are nullable, so any of them can be absent from a row.
 */
using System;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    public sealed class GetInfoAboutMultiTaskWorkerOutputDto
    {
        /// <summary>
        /// Id has no Column attribute, unlike every other property in this class, so no result
        /// column is named for it.
        /// </summary>
        public int Id { get; set; }
        [Column("_ID_ROUTE")]
        public int RouteId { get; set; }
        /// <summary>
        /// The stage id column is read as MultiTaskId, the multi-task this worker belongs to.
        /// </summary>
        [Column("_ID_STAGE")]
        public int MultiTaskId { get; set; }
        [Column("_ID_ROLE")]
        public int? PostId { get; set; }

        [Column("_ROLE_NAME")]
        public string PostName { get; set; }

        [Column("_ID_USER")]
        public int? UserId { get; set; }

        [Column("_USER_NAME")]
        public string UserLogin { get; set; }

        [Column("_USER_FULLNAME")]
        public string UserFullName { get; set; }

        [Column("_USER_GROUP_ID")]
        public int? UserGroupId { get; set; }

        [Column("_USER_GROUP_NAME")]
        public string UserGroupName { get; set; }

        [Column("_SIGNROLE_ID")]
        public int? SignRoleId { get; set; }

        [Column("_SIGNROLE_NAME")]
        public string SignRoleName { get; set; }

        /// <summary>
        /// The decision column is read into MultiTaskDecisions, so its numbers must match that
        /// enum's members.
        /// </summary>
        [Column("_DECISION")]
        public MultiTaskDecisions Decision { get; set; }

        [Column("_DECISION_DATE")]
        public DateTime? DecisionDate { get; set; }

        [Column("_RESOLUTION")]
        public string DecisionComment { get; set; }
    }
}
