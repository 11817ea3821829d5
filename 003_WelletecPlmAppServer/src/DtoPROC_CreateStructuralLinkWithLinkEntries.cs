/*
 * Carries a path number, source link entry, target link and target link entry ids, plus a bool
 * marking whether the link is new.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

internal class DtoPROC_CreateStructuralLinkWithLinkEntries
{
	[Column] public int _PATH_NUMBER { get; set; }

	[Column] public int _ID_LINKENTRY_SOURCE { get; set; }

	[Column] public int _ID_LINK_TARGET { get; set; }

	[Column] public int _ID_LINKENTRY_TARGET { get; set; }

	/// <summary>
	/// _IS_NEW_LINK is a bool, unlike the int markers in sibling shapes.
	/// </summary>
	[Column] public bool _IS_NEW_LINK { get; set; }
}
