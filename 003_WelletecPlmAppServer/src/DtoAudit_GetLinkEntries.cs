/*
 * Holds one row of link and link-entry data as plain auto-properties tagged with the Column
 * attribute from the shared mapping namespace. It has no logic, so each value is whatever the
 * filling code assigns. The parent, child and link fields sit beside the entry fields in one flat
 * object, so a single instance describes both the link and one of its entries at once.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    // ReSharper disable once InconsistentNaming
    internal class DtoAudit_GetLinkEntries
    {
        #region Link Info
        [Column()]
        public int _PARENT_ID { get; set; }

        [Column()]
        public string _PARENT_TYPE { get; set; }

        [Column()]
        public string _PARENT_NAME { get; set; }

        [Column()]
        public string _PARENT_VERSION { get; set; }

        [Column()]
        public int _CHILD_ID { get; set; }

        [Column()]
        public string _CHILD_TYPE { get; set; }

        [Column()]
        public string _CHILD_NAME { get; set; }

        [Column()]
        public string _CHILD_VERSION { get; set; }

        [Column()]
        public int _LINK_ID { get; set; }

        [Column()]
        public string _LINK_TYPE { get; set; }
        #endregion

        #region LinkEntry Info
        [Column()]
        public int _ENTRY_ID { get; set; }

        [Column()]
        public int _ENTRY_KIND { get; set; }

        [Column()]
        public Guid _ENTRY_GUID { get; set; }

        [Column()]
        public Guid _ENTRY_FAMILY { get; set; }

        /// <summary>
        /// Minimum and maximum quantities are separate doubles, and nothing here checks that the
        /// minimum does not exceed the maximum.
        /// </summary>
        [Column()]
        public double _ENTRY_QUANTITY_MIN { get; set; }

        [Column()]
        public double _ENTRY_QUANTITY_MAX { get; set; }

        [Column()]
        public string _ENTRY_BO_KEY { get; set; }

        [Column()]
        public string _ENTRY_CAD_KEY { get; set; }

        [Column()]
        public string _ENTRY_CAD_PLACEMENT { get; set; }
        #endregion
    }
}
