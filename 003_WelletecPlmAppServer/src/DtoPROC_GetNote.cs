/*
 * Holds one record of eighteen values: note, parent, object type and object ids, four dates, two
 * user ids each with a name and full name, text, attachments as one string, a state code and a
 * notify flag. All use the Column attribute and none is nullable, so an unset int reads 0 and an
 * unset bool reads false.
 */
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetNote
    {
        #region Параметры

        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_NOTE { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_PARENT { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int _OBJECT_TYPE { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_OBJECT { get; set; }

        /// <summary>
        /// All four dates are plain DateTime, so none can hold null; an unset one reads
        /// DateTime.MinValue.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public DateTime _DATE_CREATE { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public DateTime _DATE_CHANGED { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public DateTime _DATE_CLOSED { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public DateTime _DATE_DECISION { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_USER { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string _AUTHOR_NAME { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string _AUTHOR_FULLNAME { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_USER_WORKED { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string _WORKED_USER_NAME { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string _WORKED_USER_FULLNAME { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string _TEXT { get; set; }

        /// <summary>
        /// _ATTACHMENTS is a single string; any structure inside it is not parsed here.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public string _ATTACHMENTS { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int _STATE { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public bool _NOTIFY_SUBSCRIBERS { get; set; }

        #endregion
    }
}
