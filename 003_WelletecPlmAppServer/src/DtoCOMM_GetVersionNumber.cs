/*
 * Single-column row shape with one _VERSION string, tagged for mapping.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
  internal class DtoCOMM_GetVersionNumber
  {
    [Column]
    public string _VERSION { get; set; }
  }
}
