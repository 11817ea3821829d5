/*
 * Holds six column-tagged values: an integer id, product and version strings, and integer type,
 * state and deleted markers.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

internal class DtoGetCheckOutLockedObjects
{
	[Column] public int _ID { get; set; }
	[Column] public string _PRODUCT { get; set; }
	[Column] public string _VERSION { get; set; }
	[Column] public int _TYPE_ID { get; set; }
	[Column] public int _STATE_ID { get; set; }
	[Column] public int _IS_DELETED { get; set; }
}
