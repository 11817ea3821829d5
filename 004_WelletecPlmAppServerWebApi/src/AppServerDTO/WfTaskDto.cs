/*
 * Carries one workflow task row for the web API. It joins the operation, its route and base
 * process, the owner, and the linked PDM object into a single flat record. Each property names its
 * source column through the Column attribute. Dates are nullable and flags are int, so unset
 * columns become null or 0.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class WfTaskDto
    {
        /// <summary>
        /// idOperation identifies the row; route, role and user ids follow as separate int columns.
        /// </summary>
        [Column("_ID_OPERATION")]
        public int idOperation { get; set; }
        [Column("_STATE")]
        public int state { get; set; }
        [Column("_ID_ROLE")]
        public int idRole { get; set; }
        [Column("_ROLENAME")]
        public string roleName { get; set; }
        [Column("_ID_USER")]
        public int idUser { get; set; }
        [Column("_USERNAME")]
        public string userName { get; set; }
        [Column("_USER_FULLNAME")]
        public string userFullname { get; set; }
        [Column("_TASK")]
        public string task { get; set; }
        /// <summary>
        /// All dates in this class are DateTime?, so any date a task has not reached yet can stay
        /// null instead of a sentinel value.
        /// </summary>
        [Column("_DATE_SEND")]
        public DateTime? dateSend { get; set; }
        [Column("_DATE_START")]
        public DateTime? dateStart { get; set; }
        /// <summary>
        /// timeLimit and timePlan are ints, while the critical date is given separately as
        /// dateCritical.
        /// </summary>
        [Column("_TIME_LIMIT")]
        public int timeLimit { get; set; }
        [Column("_TIME_PLAN")]
        public int timePlan { get; set; }
        [Column("_DATE_CRITICAL")]
        public DateTime? dateCritical { get; set; }
        [Column("_DATE_STOP")]
        public DateTime? dateStop { get; set; }
        /// <summary>
        /// The acceptor is kept as an id plus a name, like role, user and owner.
        /// </summary>
        [Column("_ACCEPT_ID")]
        public int acceptId { get; set; }
        [Column("_ACCEPT_NAME")]
        public string acceptName { get; set; }
        [Column("_ID_ROUTE")]
        public int idRoute { get; set; }
        [Column("_ROUTENAME")]
        public string routeName { get; set; }
        [Column("_IS_TYPICAL")]
        public int isTypical { get; set; }
        /// <summary>
        /// Columns with a _BP suffix describe the base process record rather than the operation
        /// itself. Examples are taskBp, lockedBp and dateCreateBp.
        /// </summary>
        [Column("_TASK_BP")]
        public string taskBp { get; set; }
        [Column("_RIGHT_EDITBP")]
        public int rightEditBp { get; set; }
        [Column("_LOCKED")]
        public int locked { get; set; }
        [Column("_LOCKED_BP")]
        public int lockedBp { get; set; }
        [Column("_ID_BASEPROC")]
        public int idBaseProc { get; set; }
        [Column("_LOCKED_NAME")]
        public string lockedName { get; set; }
        [Column("_WF_STATE")]
        public int wfState { get; set; }
        /// <summary>
        /// parentIdRoute and parentId are plain ints, so a task without a parent reads 0 for them.
        /// </summary>
        [Column("_PARENT_ID_ROUTE")]
        public int parentIdRoute { get; set; }
        [Column("_OWNERNAME")]
        public string ownerName { get; set; }
        [Column("_ID_OWNER")]
        public int idOwner { get; set; }
        [Column("_OWNER_FULLNAME")]
        public string ownerFullname { get; set; }
        [Column("_BASENAME")]
        public string baseName { get; set; }
        [Column("_PDM_ID")]
        public int pdmId { get; set; }
        [Column("_DATE_CREATE_BP")]
        public DateTime? dateCreateBp { get; set; }
        [Column("_DATE_CREATE")]
        public DateTime? dateCreate { get; set; }
        [Column("_DATE_START_BP")]
        public DateTime? dateStartBp { get; set; }
        [Column("_DATE_CHANGE")]
        public DateTime? dateChange { get; set; }
        /// <summary>
        /// _YOU is an int column read as is; its values are not interpreted here.
        /// </summary>
        [Column("_YOU")]
        public int you { get; set; }
        [Column("_DATE_STOP_BP")]
        public DateTime? dateStopBp { get; set; }
        [Column("_RECEIVED")]
        public int received { get; set; }
        [Column("_CHILD_STATE")]
        public int childState { get; set; }
        [Column("_TYPE")]
        public int type { get; set; }
        [Column("_STOP")]
        public int stop { get; set; }
        [Column("_PARENT_ID")]
        public int parentId { get; set; }
        [Column("_CANTRANSFORM")]
        public int canTransform { get; set; }
        [Column("_FROM_BPSTART")]
        public int fromBpStart { get; set; }
        /// <summary>
        /// Type, product, version and state of the linked PDM object arrive as strings, not ids as
        /// in VersionDto. pdmId stays the numeric key.
        /// </summary>
        [Column("_PDM_TYPE")]
        public string pdmType { get; set; }
        [Column("_PDM_PRODUCT")]
        public string pdmProduct { get; set; }
        [Column("_PDM_VERSION")]
        public string pdmVersion { get; set; }
        [Column("_PDM_STATE")]
        public string pdmState { get; set; }
        [Column("_PDM_ISDOCUMENT")]
        public int pdmIsDocument { get; set; }
        [Column("_PDM_ACCESSLEVEL")]
        public int pdmAccessLevel { get; set; }
        [Column("_PDM_LOCKED")]
        public int pdmLocked { get; set; }
    }
}
