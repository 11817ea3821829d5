/*
 * Describes one link in a tree: the link, parent, child and main ids, the product, type, state and
 * version, creation and modification times, and link type, fixed and linked version ids with a
 * direction value. All sixteen members are non-nullable, so each needs a value when filled, with
 * DateTime members falling back to DateTime.MinValue and ints to zero if left unset.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

internal class DtoPROC_GetDynamicTreeThrough
{
	[Column] public int _LINK_ID { get; set; }

	[Column] public int _PARENT_ID { get; set; }

	[Column] public int _CHILD_ID { get; set; }

	[Column] public int _MAIN_ID { get; set; }

	[Column] public string _PRODUCT { get; set; }

	[Column] public int _TYPE_ID { get; set; }

	[Column] public string _TYPE_NAME { get; set; }

	[Column] public int _STATE_ID { get; set; }

	[Column] public string _STATE_NAME { get; set; }

	[Column] public string _VERSION { get; set; }

	[Column] public DateTime _DATEOFCREATE { get; set; }

	[Column] public DateTime _MODIFIED { get; set; }

	[Column] public int _LINK_TYPE_ID { get; set; }

	[Column] public int _FIXED_VERSION_ID { get; set; }

	[Column] public int _LINKED_VERSION_ID { get; set; }

	/// <summary>
	/// The direction is held as a plain int, with no enum to bound its range.
	/// </summary>
	[Column] public int _LINK_DIRECTION { get; set; }
}
