/*
 * Manages download sessions keyed by Guid. CreateSession starts one for a file; the other calls
 * use its id.
 */
using Welletec.Plm.AppServer.Contracts.Models;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.Common
{
  public interface IDownloadsService
  {
    Guid CreateSession(IPdmFile entry);
    void Activate(Guid sessionId);
    void Suspend(Guid sessionId);
    IPdmFile GetProperties(Guid sessionId);
    Task CloseSession(Guid sessionId, CancellationToken cancellation);
  }
}
