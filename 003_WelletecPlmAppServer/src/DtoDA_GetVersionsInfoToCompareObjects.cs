/*
 * Row holder for one version's creation time and owner, giving the owner id, name and full name
 * plus an _ID_MAIN integer. Unset, the creation time stays DateTime.MinValue.
 */
using Welletec.Plm.Common.Mapping;
using System;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetVersionsInfoToCompareObjects
    {
        [Column()]
        public int _ID_VERSION { get; set; }

        [Column()]
        public DateTime _CREATED { get; set; }

        [Column()]
        public int _ID_OWNER { get; set; }

        [Column()]
        public int _ID_MAIN { get; set; }

        [Column()]
        public string _OWNER_NAME { get; set; }

        [Column()]
        public string _OWNER_FULLNAME { get; set; }
    }

}
