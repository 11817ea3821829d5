/*
 * Ties a version id to its creation time and to an owner given both as an integer id and as name
 * and full-name strings.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetVersionsInfoToCompareObjects
    {
        [Column]
        public int _ID_VERSION { get; set; }

        [Column]
        public DateTime _CREATED { get; set; }

        [Column]
        public int _ID_OWNER { get; set; }

        [Column]
        public string _OWNER_NAME { get; set; }

        [Column]
        public string _OWNER_FULLNAME { get; set; }
    }
}
