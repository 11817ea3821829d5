/*
 * Maps one workflow stage row: operation, route, task text, state, role, user and signing role
 * names, and three dates.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class WFStageInfoDto
    {
        [Column("_ID_OPERATION")]
        public int id { set; get; }
        [Column("_ID_ROUTE")]
        public int idRoute { set; get; }
        [Column("_TASK")]
        public string task { set; get; }
        [Column("_ACTUATED")]
        public int actuated { set; get; }
        [Column("_STATE")]
        public int state { set; get; }
        [Column("_ROLE_NAME")]
        public string roleName { get; set; }
        [Column("_USER_NAME")]
        public string userName { get; set; }
        [Column("_SIGNROLE_NAME")]
        public string signroleName { get; set; }
        /// <summary>
        /// These dates are non-nullable, unlike those in WfTaskDto. A stage with no send, start or
        /// stop date therefore holds DateTime.MinValue, so callers cannot tell it from a real value
        /// by a null check.
        /// </summary>
        [Column("_DATE_SEND")]
        public DateTime dateSend { get; set; }
        [Column("_DATE_START")]
        public DateTime dateStart { get; set; }
        [Column("_DATE_STOP")]
        public DateTime dateStop { get; set; }
    }
}
