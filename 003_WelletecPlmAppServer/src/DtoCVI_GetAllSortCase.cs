/*
 * Plain data holder with no logic: each auto-property is tagged [Column] or [ColumnNullable] from
 * the shared mapping namespace, and the three int? ids can be null.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoCVI_GetAllSortCase
    {
        /// <summary>
        /// Id.
        /// </summary>
        [Column]
        public int _ID { get; set; }

        /// <summary>
        /// IdProfile.
        /// </summary>
        [ColumnNullable]
        public int? _ID_PROFILE { get; set; }

        /// <summary>
        /// IdType.
        /// </summary>
        [ColumnNullable]
        public int? _ID_TYPE { get; set; }
        /// <summary>
        /// Typed int? like the other two ids, so an unset value stays null instead of 0.
        /// </summary>
        [ColumnNullable]
        public int? _ID_LINK { get; set; }

        /// <summary>
        /// Profile.
        /// </summary>
        [ColumnNullable]
        public string _PROFILE { get; set; }

        /// <summary>
        /// Type.
        /// </summary>
		[ColumnNullable]
		public string _TYPE { get; set; }
        /// <summary>
        /// A string needs no ? to hold null; its nullable tag matches _PROFILE and _TYPE.
        /// </summary>
        [ColumnNullable]
		public string _LINK { get; set; }

        /// <summary>
        /// Using.
        /// </summary>
        [Column]
        public int _USING { get; set; }
    }
}
