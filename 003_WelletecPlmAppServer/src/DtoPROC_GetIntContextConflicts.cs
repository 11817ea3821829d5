/*
 * Holds a parent id, child type and product, two version number strings and a bool marking whether
 * the version passed.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

internal class DtoPROC_GetIntContextConflicts
{
	[Column] public int _PARENT_ID { get; set; }

	[Column] public string _CHILD_TYPE { get; set; }

	[Column] public string _CHILD_PRODUCT { get; set; }

	/// <summary>
	/// Both version numbers are strings, so comparing them is textual unless the caller parses
	/// them.
	/// </summary>
	[Column] public string _CONTEXT_VERSION_NUMBER { get; set; }

	[Column] public string _LINKED_VERSION_NUMBER { get; set; }

	[Column] public bool _IS_VERSION_PASSED { get; set; }
}
