/*
 * Flat row holder for absolute-entry data keyed by a version id, built from Column-tagged
 * properties with no logic.
 */
using Welletec.Plm.Common.Mapping;
using System;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetAbsEntriesByVersionsToCompareObjects
    {
        [Column()]
        public int _VERSION_ID { get; set; }

        [Column()]
        public int _ABSENTRY_ID { get; set; }

        [Column()]
        public Guid _ABSENTRY_GUID { get; set; }

        [Column()]
        public Guid _ABSENTRY_FAMILYKEY { get; set; }

        [Column()]
        public Guid _ABSENTRY_SOURCE { get; set; }

        [Column()]
        public Guid _ABSENTRY_BORROWKEY { get; set; }

        /// <summary>
        /// _BORROW_MARK is declared short rather than int, so it cannot hold values outside the
        /// 16-bit range.
        /// </summary>
        [Column()]
        public short _BORROW_MARK { get; set; }
    }

}
