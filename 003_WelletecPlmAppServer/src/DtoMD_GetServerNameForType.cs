/*
 * Holds six values, five strings and one int, as public settable properties marked with the Column
 * attribute; it has no logic of its own.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

class DtoMD_GetServerNameForType
{
    [Column]
    public string _NAME { get; set; }
    [Column]
    public string _SERVER_NAME { get; set; }
    [Column]
    public string _CLIENT_NAME { get; set; }
    [Column]
    public int _OPTIONS { get; set; }
    [Column]
    public string _CONNECTIONSTRING { get; set; }
    [Column]
    public string _NODE { get; set; }
}
