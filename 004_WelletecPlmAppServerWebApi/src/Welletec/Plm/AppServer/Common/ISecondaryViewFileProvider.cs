using Welletec.Plm.AppServer.Contracts.Models;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.Common
{
    /// <summary>
    /// Each method returns the content of one kind of secondary view: an object view, a file view
    /// or a link view. Callers must pick the method that matches the view's owner.
    /// </summary>
    public interface ISecondaryViewFileProvider
    {
        /// <summary>
        /// Возвращает содержимое альтернативного представления версионированного объекта.
        /// </summary>
        /// <param name="file">Альтернативное представление объекта.</param>
        /// <param name="cancellation">Токен прерывания операции.</param>
        /// <returns>Поток с содержимым.</returns>
        Task<Stream> GetBoContent(PdmSecondaryViewFile file, CancellationToken cancellation);

        /// <summary>
        /// Возвращает содержимое альтернативного представления версионированного файла.
        /// </summary>
        /// <param name="file">Альтернативное представление файла.</param>
        /// <param name="cancellation">Токен прерывания операции.</param>
        /// <returns>Поток с содержимым.</returns>
        Task<Stream> GetContent(PdmSecondaryViewFile file, CancellationToken cancellation);

        /// <summary>
        /// Возвращает содержимое альтернативного представления связи версионированного объекта.
        /// </summary>
        /// <param name="file">Альтернативное представление связи.</param>
        /// <param name="cancellation">Токен прерывания операции.</param>
        /// <returns>Поток с содержимым.</returns>
        Task<Stream> GetLinkContent(PdmSecondaryViewFile file, CancellationToken cancellation);
    }
}
