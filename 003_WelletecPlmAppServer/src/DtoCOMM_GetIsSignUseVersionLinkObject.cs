/*
 * One-property row shape: a _PARAMVALUE string tagged for the column mapping, nothing else.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
  internal class DtoCOMM_GetIsSignUseVersionLinkObject
  {
    [Column]
    public string _PARAMVALUE { get; set; }
  }
}
