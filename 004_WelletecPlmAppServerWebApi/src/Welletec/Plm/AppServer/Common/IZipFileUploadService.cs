using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Common;

/// <summary>
/// Files in the archive are matched to the given full paths under the version's files folder; the
/// returned names are those actually unpacked, so callers can compare them with the requested list.
/// Lookup, path parsing and privilege failures surface as exceptions rather than a partial result.
/// </summary>
public interface IZipFileUploadService
{
    /// <summary>
    /// Выгрузить в хранилище файлы из ZIP-архива версии вида документа в соответствии со списком путей в каталоге Файлы версии.
    /// </summary>
    /// <param name="zipFileStream">Поток файла ZIP-архива.</param>
    /// <param name="loodsmanFilesFullNames">Перечень полных путей для каталога <b>Файлы версии</b>, соответствующих файлам в архиве.</param>
    /// <param name="versionId">ID версии вида документа.</param>
    /// <param name="cancellationToken">Токен отмены задачи.</param>
    /// <returns>
    /// Список полных наименований файлов, которые были распаковны из архива.
    /// </returns>
    ///  <exception cref="T:Welletec.Plm.Common.Exceptions.LoodsmanNotFoundException">	
    /// Версия вида документа с заданным ID не найдена.
    /// </exception>
    /// <exception cref="T:Welletec.Plm.Common.Exceptions.LoodsmanArgumentException">	
    /// При попытке разбора одного из полных путей на имя каталога возникла ошибка.
    /// </exception>
    /// <exception cref="T:Welletec.Plm.Common.Exceptions.LoodsmanNotFoundException">	
    /// Каталог не найден.
    /// </exception>
    /// <exception cref="T:Welletec.Plm.Common.Exceptions.LoodsmanSecurityException">
    /// Привилегии на версию не разрешают выполнить действие, исключение содержит дополнительную информацию.
    /// </exception> 
    Task<IEnumerable<string>> UploadFilesInZipStream(Stream zipFileStream,
        IEnumerable<string> loodsmanFilesFullNames, int versionId,
        CancellationToken cancellationToken);
}
