/*
 * Describes one route: its name, workflow state, owner, creation and start times, parent route,
 * task text, lock holder and result code, plus pdm-prefixed fields that give an id, product, type,
 * version, state, document flag, access level and lock value.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class RouteDto
    {
        [Column("_ID_ROUTE")]
        public int id { get; set; }

        [Column("_ROUTENAME")]
        public string routeName { get; set; }

        [Column("_WF_STATE")]
        public int state { get; set; }

        [Column("_OWNERNAME")]
        public string? ownerName { get; set; }

        [Column("_OWNER_FULLNAME")]
        public string? ownerFullName { get; set; }

        /// <summary>
        /// dateCreate and dateStart are non-nullable, so a route with no value reads as
        /// DateTime.MinValue.
        /// </summary>
        [Column("_DATE_CREATE")]
        public DateTime dateCreate { get; set; }

        [Column("_DATE_START")]
        public DateTime dateStart { get; set; }

        [Column("_PDM_PRODUCT")]
        public string? pdmProduct { get; set; }

        /// <summary>
        /// parentRouteId is a plain int, so an unset parent reads as 0.
        /// </summary>
        [Column("_PARENT_ID_ROUTE")]
        public int parentRouteId { get; set; }

        [Column("_PDM_ID")]
        public int pdmId { get; set; }

        [Column("_TASK")]
        public string task { get; set; }

        [Column("_LOCKED")]
        public bool locked { get; set; }

        [Column("_LOCKED_NAME")]
        public string? lockedName { get; set; }

        [Column("_RESULT_CODE")]
        public int resultCode { get; set; }

        [Column("_PDM_TYPE")]
        public string pdmType { get; set; }

        [Column("_PDM_VERSION")]
        public string pdmVersion { get; set; }

        [Column("_PDM_STATE")]
        public string? pdmState { get; set; }

        [Column("_PDM_ISDOCUMENT")]
        public bool pdmIsDocument { get; set; }

        [Column("_PDM_ACCESSLEVEL")]
        public int pdmAccessLevel { get; set; }

        /// <summary>
        /// pdmLocked is an int, while locked is a bool.
        /// </summary>
        [Column("_PDM_LOCKED")]
        public int pdmLocked { get; set; }
    }
}
