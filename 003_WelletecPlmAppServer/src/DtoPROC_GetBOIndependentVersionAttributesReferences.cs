/*
 * Holds an attribute id and name, an optional binding rule id and an object location string,
 * matching the link-attributes shape member for member.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

internal class DtoPROC_GetBOIndependentVersionAttributesReferences
{
	[Column] public int _ATTRIBUTE_ID { get; set; }
	[Column] public string _ATTRIBUTE_NAME { get; set; }
	[ColumnNullable] public int? _BINDING_RULE_ID { get; set; }
	[Column] public string _OBJECT_LOCATION { get; set; }
}
