/*
 * Holds a path type, an order number, a link entry id and a placement string, all tagged for
 * column mapping as non-nullable members.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

internal class DtoPROC_CheckLinkEntriesPathOnCalcPlacement
{
	[Column] public int _PATH_TYPE { get; set; }

	[Column] public int _ORDER { get; set; }

	[Column] public int _ID_LINKENTRY { get; set; }

	[Column] public string _CAD_PLACEMENT { get; set; }
}
