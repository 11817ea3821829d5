/*
 * Row of user id, status integer, _OS_USER flag and raw _AUTH_DATA bytes, each tagged for the
 * column mapping.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
  internal class DtoCOMM_GetUserAuthData
  {
    [Column]
    public int _ID_USER { get; set; }

    [Column]
    public byte[] _AUTH_DATA { get; set; }

    [Column]
    public bool _OS_USER { get; set; }

    [Column]
    public int _STATUS { get; set; }
  }
}
