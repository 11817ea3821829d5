/*
 * Flag values OneToOne (1) and OneToMany (2); combined, they give 3.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
	[Flags]
	public enum AssociationTypeWithPolynomEnum
	{
		OneToOne = 1,
		OneToMany = 2
	}
}
