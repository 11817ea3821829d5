/*
 * Row shape pairing a type with a state, holding an id and a name for each.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
  internal class DtoCOMM_GetTypesAndStates
  {
    [Column]
    public int _ID_TYPE { get; set; }

    [Column]
    public string _TYPE { get; set; }

    /// <summary>
    /// _DOCUMENT and the other flag-like columns are ints here, whereas the layer row holds
    /// _DOCUMENT as bool, so readers compare numbers.
    /// </summary>
    [Column]
    public int _DOCUMENT { get; set; }

    [Column]
    public int _ID_STATE { get; set; }

    [Column]
    public string _STATE { get; set; }

    [Column]
    public int _IS_ABSTRACT { get; set; }

    [Column]
    public int _IS_VERSIONING { get; set; }

    [Column]
    public int _INHERITED { get; set; }
  }
}
