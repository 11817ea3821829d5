/*
 * Internal record of author and message properties in which _DATE_SEND and _AUTHOR_ROLE_ID are
 * nullable, while _AUTHOR_ID is a plain int.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetCorrespondenceList
    {
        [Column] public int _ID_LETTER { get; set; }

        [ColumnNullable]
        public DateTime? _DATE_SEND { get; set; }

        /// <summary>
        /// A null role id here can sit beside a null _AUTHOR_ROLE string, because nothing in this
        /// record ties the two together.
        /// </summary>
        [ColumnNullable]
        public int? _AUTHOR_ROLE_ID { get; set; }

        [Column] public string _AUTHOR_ROLE { get; set; }
        [Column] public int _AUTHOR_ID { get; set; }
        [Column] public string _AUTHOR_USER { get; set; }
        [Column] public string _AUTHOR_FULLNAME { get; set; }
        [Column] public string _MSG_SUBJECT { get; set; }
        [Column] public string _MSG_BODY { get; set; }
        [Column] public int _CREATOR { get; set; }
        [Column] public int _AUDITOR { get; set; }
    }
}
