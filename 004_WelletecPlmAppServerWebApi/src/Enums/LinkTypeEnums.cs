/*
 * Defines the link type enums: variant and kind (with the same 0/1 values), meta type, direction
 * from -1 to 1, and quantity direction flags.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum LinkTypeVariants
	{
		Vertical = 0,
		Horizontal = 1
	}

	public enum LinksMetaTypes
	{
		BetweenObjectTypes = 0,
		BetweenDocumentTypes = 1,
		BetweenObjectTypeAndDocumentType = 2
	}

	public enum LinkTypeDirections
	{
		OnlyInOppositeDirection = -1,
		InForwardAndOppositeDirection = 0,
		OnlyInForwardDirection = 1
	}

	public enum LinkTypeKinds
	{
		Vertical = 0,
		Horizontal = 1
	}

	[Flags]
	public enum LinkTypeQuantityDirections
	{
		None = 0,
		FromCurrentToTarget = 1,
		FromTargetToCurrent = 2,
		/// <summary>
		/// Both equals FromCurrentToTarget | FromTargetToCurrent, since 1 | 2 = 3.
		/// </summary>
		Both = 3
	}
}
