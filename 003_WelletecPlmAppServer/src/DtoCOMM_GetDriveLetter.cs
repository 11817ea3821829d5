/*
 * Row shape with only a _PARAMVALUE string property, tagged as a mapped column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
  internal class DtoCOMM_GetDriveLetter
  {
    [Column]
    public string _PARAMVALUE { get; set; }
  }
}
