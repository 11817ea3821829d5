/*
 * Holds a link id, main id, type name, product and parent id, all non-nullable and tagged for
 * column mapping.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

internal class DtoPROC_GetLayerLinksWithoutVersions
{
	[Column] public int _LINK_ID { get; set; }

	[Column] public int _MAIN_ID { get; set; }

	[Column] public string _TYPE_NAME { get; set; }

	[Column] public string _PRODUCT { get; set; }

	[Column] public int _PARENT_ID { get; set; }
}
