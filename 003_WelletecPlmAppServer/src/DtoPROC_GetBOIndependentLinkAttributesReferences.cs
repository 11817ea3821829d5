/*
 * Holds an attribute id and name, an optional binding rule id and an object location string. The
 * version-attributes shape has the same four members.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

internal class DtoPROC_GetBOIndependentLinkAttributesReferences
{
	[Column] public int _ATTRIBUTE_ID { get; set; }
	[Column] public string _ATTRIBUTE_NAME { get; set; }
	[ColumnNullable] public int? _BINDING_RULE_ID { get; set; }
	[Column] public string _OBJECT_LOCATION { get; set; }
}
