/*
 * Reports whether audit logging is enabled and creates XmlLogger instances.
 */
using Welletec.Plm.Common.Log;

namespace Welletec.Plm.AppServer.Audit
{
    public interface IAuditLogFactory
    {
        bool IsEnabled { get; }

        XmlLogger Create();
    }
}
