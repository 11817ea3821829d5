/*
 * Row holder for version details looked up by a GUID. Here _GUID is a string rather than a Guid,
 * so its format is not checked when it is assigned.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetInfoAboutVersionByGuid
    {
        [Column()]
        public string _GUID { get; set; }

        [Column]
        public int _ID_VERSION { get; set; }

        [Column()]
        public int _ID_TYPE { get; set; }

        [Column()]
        public string _TYPE { get; set; }

        [Column()]
        public string _PRODUCT { get; set; }

        [Column()]
        public string _VERSION { get; set; }

        [Column()]
        public int _ID_STATE { get; set; }

        [Column()]
        public string _STATE { get; set; }

        [Column()]
        public int _ACCESSLEVEL { get; set; }

        /// <summary>
        /// _LOCKED is typed int, not bool, so it can hold values other than 0 and 1.
        /// </summary>
        [Column()]
        public int _LOCKED { get; set; }

        [Column()]
        public string _LOCATION { get; set; }
    }

}
