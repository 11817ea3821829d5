/*
 * Holds one row from a list of multi-task workers, with the same post, user, sign-role, decision
 * and group data as the single-worker details type. Unlike that type, Id is bound to the _ID
 * column, UserId is not nullable, and there is no route id.
 */
using System;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    public sealed class GetMultiTaskWorkersOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_ID_STAGE")]
        public int MultiTaskId { get; set; }

        [Column("_ID_ROLE")]
        public int? PostId { get; set; }

        [Column("_ROLE_NAME")]
        public string PostName { get; set; }

        /// <summary>
        /// Plain int, so every row in this list is expected to carry a user id.
        /// </summary>
        [Column("_ID_USER")]
        public int UserId { get; set; }

        [Column("_USER_NAME")]
        public string UserLogin { get; set; }

        [Column("_USER_FULLNAME")]
        public string UserFullName { get; set; }

        [Column("_SIGNROLE_ID")]
        public int? SignRoleId { get; set; }

        [Column("_SIGNROLE_NAME")]
        public string SignRoleName { get; set; }

        /// <summary>
        /// Read into MultiTaskDecisions; DateOfDecision and Comment are the matching date and text.
        /// </summary>
        [Column("_DECISION")]
        public MultiTaskDecisions Decision { get; set; }

        [Column("_DECISION_DATE")]
        public DateTime? DateOfDecision { get; set; }

        [Column("_RESOLUTION")]
        public string Comment { get; set; }

        /// <summary>
        /// Nullable group id; GroupName belongs with it.
        /// </summary>
        [Column("_USER_GROUP_ID")]
        public int? GroupId { get; set; }

        [Column("_USER_GROUP_NAME")]
        public string GroupName { get; set; }
    }
}
