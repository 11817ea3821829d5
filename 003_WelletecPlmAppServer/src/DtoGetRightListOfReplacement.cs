/*
 * Holds an id, name, type and state, the state being the one field the sibling missing-user shape
 * lacks.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

internal class DtoGetRightListOfReplacement
{
	[Column] public int _ID { get; set; }
	[Column] public string _NAME { get; set; }
	[Column] public int _TYPE { get; set; }
	[Column] public int _STATE { get; set; }
}
