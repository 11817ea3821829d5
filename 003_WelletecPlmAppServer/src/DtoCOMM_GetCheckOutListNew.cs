/*
 * Smaller check-out row shape with an integer _CHECKOUTNAME, a description string and a creation
 * timestamp, all tagged as mapped columns.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
  internal class DtoCOMM_GetCheckOutListNew
  {
    [Column]
    public int _CHECKOUTNAME { get; set; }

    [Column]
    public string _DESCRIPTION { get; set; }

    [Column]
    public DateTime _DATEOFCREATE { get; set; }
  }
}
