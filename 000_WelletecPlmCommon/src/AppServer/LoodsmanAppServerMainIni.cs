namespace Welletec.Plm.Common.AppServer;

/// <summary>
/// The app server's own settings file LoodsmanAppServerMain.ini beside the program. GetLogOption reads a key
/// of its [Log] section (SecurityLogEnable, SecurityLogIncludeTags, SecurityLogExcludeTags, SecurityLogSizeLimit,
/// SecurityLogPath); a missing file, section or key gives the default.
/// </summary>
public sealed class LoodsmanAppServerMainIni
{
   public const string FILE_NAME = "LoodsmanAppServerMain.ini";

   private readonly string _path = Path.Combine(AppContext.BaseDirectory, FILE_NAME);

   public string GetLogOption(string key, string defaultValue) => GetOption("Log", key, defaultValue);

   private string GetOption(string section, string key, string defaultValue)
   {
      if (!File.Exists(_path))
         return defaultValue;

      var inSection = false;
      foreach (var raw in File.ReadLines(_path))
      {
         var line = raw.Trim();
         if (line.StartsWith('['))
            inSection = string.Equals(line.Trim('[', ']'), section, StringComparison.OrdinalIgnoreCase);
         else if (inSection && line.IndexOf('=') is var eq and > 0 &&
                  string.Equals(line[..eq].Trim(), key, StringComparison.OrdinalIgnoreCase))
            return line[(eq + 1)..].Trim();
      }

      return defaultValue;
   }
}
