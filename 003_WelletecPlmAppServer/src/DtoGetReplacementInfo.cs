/*
 * Pairs two user names with a begin date and an optional end date, each property tagged for column
 * mapping.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

internal class DtoGetReplacementInfo
{
	[Column]
	public string _MISSING_USER_NAME { get; set; }

	[Column]
	public string _ALT_USER_NAME { get; set; }

	[Column]
	public DateTime _DATE_BEGIN { get; set; }

	/// <summary>
	/// The end date is nullable, so a record can hold a start with no end.
	/// </summary>
	[ColumnNullable]
	public DateTime? _DATE_END { get; set; }
}
