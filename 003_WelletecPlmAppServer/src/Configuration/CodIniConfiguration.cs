using System.Text;
using Welletec.Plm.AppServer.Common;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace AppServer.Configuration;

/// <summary>
/// An ini file kept in the COD service (Windows-1251), read through the COD client at its first use. While the
/// COD service does not answer, the file reads as empty and is asked for again on the next use.
/// </summary>
public abstract class CodIniConfiguration
{
    private readonly ICodFileManager _codFileManager;
    private readonly string _fileName;
    private readonly ILogger _logger;
    private IConfiguration _ini;

    protected CodIniConfiguration(ICodFileManager codFileManager, string fileName, ILogger logger)
    {
        _codFileManager = codFileManager ?? throw new ArgumentNullException(nameof(codFileManager));
        _fileName = fileName;
        _logger = logger;
    }

    /// <summary>
    /// The file's sections and keys, or null while the file could not be had.
    /// </summary>
    protected IConfiguration Ini
    {
        get
        {
            if (_ini != null)
                return _ini;
            try
            {
                using var stream = _codFileManager.GetFileAsync(_fileName, Encoding.GetEncoding(1251), Encoding.Default).GetAwaiter().GetResult();
                _ini = new ConfigurationBuilder().AddIniStream(stream).Build();
            }
            catch (HttpRequestException ex)
            {
                _logger.LogWarning(ex, "Не удалось получить {FileName} из СОД", _fileName);
            }
            return _ini;
        }
    }
}
