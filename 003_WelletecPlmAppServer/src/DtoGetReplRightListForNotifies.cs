/*
 * Holds seven column-tagged values: an id, name, type-version, product and version strings, an
 * optional level and an integer type.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

internal class DtoGetReplRightListForNotifies
{
	[Column] public int _ID { get; set; }
	[Column] public string _NAME { get; set; }
	[Column] public string _TYPE_VERSION { get; set; }
	[Column] public string _PRODUCT { get; set; }
	[Column] public string _VERSION { get; set; }
	/// <summary>
	/// _LEVEL is the only nullable member, so a record can carry no level, which stays distinct
	/// from a level of zero.
	/// </summary>
	[ColumnNullable] public int? _LEVEL { get; set; }
	[Column] public int _TYPE { get; set; }
}
