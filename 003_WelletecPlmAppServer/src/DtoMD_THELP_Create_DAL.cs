/*
 * Carries four strings and one int, each a public get/set property tagged Column; it has no
 * constructor or behavior.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

class DtoMD_THELP_Create_DAL
{
    [Column] public string _DOCUMENT { get; set; }
    [Column] public string _PARENT { get; set; }
    [Column] public string _CHILD { get; set; }
    [Column] public string _LINK { get; set; }
    [Column] public int _ID_LINKTYPE { get; set; }
}
