/*
 * Single integer ISROOT column, named without the leading underscore the other row shapes use.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
  internal class DtoCOMM_IsRoot
  {
    [Column]
    public int ISROOT { get; set; }
  }
}
