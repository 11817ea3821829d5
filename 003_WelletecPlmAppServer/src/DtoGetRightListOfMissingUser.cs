/*
 * Holds an integer id, a name and an integer type, each tagged for column mapping.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

internal class DtoGetRightListOfMissingUser
{
	[Column] public int _ID { get; set; }
	[Column] public string _NAME { get; set; }
	[Column] public int _TYPE { get; set; }
}
