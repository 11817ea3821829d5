/*
 * Defines document content storage. Save stores a stream and returns an item key, which Get and
 * Delete then use. The generic form lets stores narrow both key types. The non-generic form adds
 * overloads that work from the file alone, with Locate returning its item key.
 */
using Welletec.Plm.AppServer.Contracts.Models;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.Common
{
  public interface IDocumentFileStore<
    TStore,
    TItem>
    where TStore : DocumentFileStoreKey
    where TItem : DocumentFileStoreItemKey
  {
    TItem Save(IPdmFile file, Stream content, TStore key);
    Task<Stream> Get(IPdmFile file, TItem key, CancellationToken cancellation = default);
    bool Delete(IPdmFile file, TItem key);
  }

  public interface IDocumentFileStore :
    IDocumentFileStore<DocumentFileStoreKey, DocumentFileStoreItemKey>
  {
    Task<Stream> Get(IPdmFile file, CancellationToken cancellation = default);
    bool Delete(IPdmFile file);
    DocumentFileStoreItemKey Locate(IPdmFile file);
  }
}
