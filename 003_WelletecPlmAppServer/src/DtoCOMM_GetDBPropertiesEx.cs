/*
 * One name and value pair held as strings, plus an integer _PARAMTYPE column, each tagged for
 * mapping.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
  internal class DtoCOMM_GetDBPropertiesEx
  {
    [Column]
    public string _PARAMNAME { get; set; }

    [Column]
    public string _PARAMVALUE { get; set; }

    [Column]
    public int _PARAMTYPE { get; set; }
  }
}
