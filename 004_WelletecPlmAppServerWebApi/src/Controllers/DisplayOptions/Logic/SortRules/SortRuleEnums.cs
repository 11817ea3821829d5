/*
 * Defines sort kinds twice: SortTypes as combinable bit flags, and SortTypeIndexes as positions
 * where index n matches flag 1 << n (index 2 gives 4).
 */
using System;
using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules
{
	[Flags]
	public enum SortTypes
	{
		TypeSort = 1,

		[EnumMember(Value = "TableAttributes")]
		TableAttributes = 2,

		[EnumMember(Value = "TreeAttributes")]
		TreeAttributes = 4
	}

	public enum SortTypeIndexes
	{
		TypeSort = 0,

		// ReSharper disable once InconsistentNaming
		TableAttributes = 1,

		// ReSharper disable once InconsistentNaming
		TreeAttributes = 2
	}
}
