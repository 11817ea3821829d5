/*
 * Carries a path number, source entry, target link and target link entry ids, and a new-link bool;
 * it mirrors the create shape, though its source id is named for an entry of a different kind.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

internal class DtoPROC_ReCreateStructuralLinkWithLinkEntries
{
	[Column] public int _PATH_NUMBER { get; set; }

	[Column] public int _ID_ABSENTRY_SOURCE { get; set; }

	[Column] public int _ID_LINK_TARGET { get; set; }

	[Column] public int _ID_LINKENTRY_TARGET { get; set; }

	[Column] public bool _IS_NEW_LINK { get; set; }
}
