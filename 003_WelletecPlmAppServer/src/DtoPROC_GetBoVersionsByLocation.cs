/*
 * Gathers twelve column-tagged values for one version: its id, type and state names, product,
 * version, Guid as a string, binding rule details and two bool markers. The binding rule id is the
 * only nullable member; the rule group and concept are plain strings alongside it.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

internal class DtoPROC_GetBoVersionsByLocation
{
	[Column] public int _VERSION_ID { get; set; }
	[Column] public string _TYPE_NAME { get; set; }
	[Column] public string _PRODUCT { get; set; }
	[Column] public string _VERSION { get; set; }
	[Column] public int _STATE_ID { get; set; }
	[Column] public string _STATE_NAME { get; set; }
	/// <summary>
	/// The Guid is held as a string here, while other shapes in this program type Guid columns as
	/// System.Guid.
	/// </summary>
	[Column] public string _GUID { get; set; }
	[ColumnNullable] public int? _BINDING_RULE_ID { get; set; }
	[Column] public string _BINDING_RULE_GROUP { get; set; }
	[Column] public string _BINDING_RULE_CONCEPT { get; set; }
	[Column] public bool _IS_INTEGRATED { get; set; }
	[Column] public bool _IS_CLASSIFIED { get; set; }
}
