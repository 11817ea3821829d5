using Welletec.Plm.AppServer.Common;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace AppServer.Configuration;

/// <summary>
/// passwd.ini from the COD service: one section a database server, named as the server
/// (<c>[host:port]</c> or <c>[server]</c>), with its <c>Login</c> and <c>Password</c>.
/// </summary>
public sealed class PasswdIniConfiguration : CodIniConfiguration
{
    public const string FILE_NAME = "passwd.ini";

    public PasswdIniConfiguration(ICodFileManager codFileManager, ILogger<PasswdIniConfiguration> logger)
        : base(codFileManager, FILE_NAME, logger)
    {
    }

    /// <summary>
    /// The server's login, or null where the file names none (Windows authentication).
    /// </summary>
    public ServerAuthData GetServerAuthData(string serverName)
    {
        var section = Ini?.GetSection(serverName);
        if (section == null || !section.Exists())
            return null;

        return new ServerAuthData { Login = section["Login"], Password = section["Password"] };
    }

    /// <summary>
    /// Login and password of a database server.
    /// </summary>
    public sealed class ServerAuthData
    {
        public string Login { get; set; }

        public string Password { get; set; }
    }
}
