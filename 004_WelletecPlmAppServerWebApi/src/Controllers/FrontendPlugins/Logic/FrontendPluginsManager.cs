/*
 * Picks plugin folders out of a directory tree read from disk or from Cod.Service, applying the
 * same rules in both overloads. Each direct child of the given root is a candidate; files in the
 * root itself are ignored and levels below the children are never searched.
 */
using Welletec.Plm.Common.Extensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.FrontendPlugins.Logic
{
  /// <summary>
  /// Менеджер плагинов клиентской платформы Loodsman
  /// </summary>
  public class FrontendPluginsManager
  {
    /// <summary>
    /// Возвращает плагины из указанной папки
    /// </summary>
    /// <param name="directory">Папка</param>
    /// <param name="needCheckAvailabilityRemotyEntry">Проверить наличие файла "remoteEntry.js"</param>
    /// <returns>Плагины из указанной папки</returns>
    public IReadOnlyList<FileContent> GetPlugins(DirectoryContent directory, bool needCheckAvailabilityRemotyEntry = true)
    {
      List<FileContent> plugins = new List<FileContent>();

      foreach (DirectoryContent pluginDirectories in directory.Directories)
      {
        if (needCheckAvailabilityRemotyEntry)
        {
          // With the check on, a folder with no file matched to remoteEntry.js by EqualsIgnoreCase
          // is skipped even if it has a config file.
          FileContent? remoteEntryFile = pluginDirectories.Files.FirstOrDefault(f => f.FileName.EqualsIgnoreCase("remoteEntry.js"));
          if (remoteEntryFile == null)
          {
            continue;
          }
        }

        // A folder that passes but has no loodsmanPlugin.json is skipped too, so with the check on
        // a plugin needs both files.
        FileContent? pluginConfigFile = pluginDirectories.Files.FirstOrDefault(f => f.FileName.EqualsIgnoreCase("loodsmanPlugin.json"));
        if (pluginConfigFile != null)
        {
          // The result pairs the folder name with the config text, not the config file name, and
          // the controller uses it as the plugin name: folder "viewer" holding loodsmanPlugin.json
          // yields FileContent("viewer", json).
          plugins.Add(new FileContent(pluginDirectories.DirectoryName, pluginConfigFile.Text));
        }
      }

      return plugins;
    }

    /// <summary>
    /// Возвращает плагины из указанной папки в "Cod.Service"
    /// </summary>
    /// <param name="mainEntry">Папка в "Cod.Service"</param>
    /// <param name="needCheckAvailabilityRemotyEntry">Проверить наличие файла "remoteEntry.js"</param>
    /// <returns>Плагины из указанной папки в "Cod.Service"</returns>
    public IReadOnlyList<CodServiceEntryFileContent> GetPlugins(CodServiceEntryContent mainEntry, bool needCheckAvailabilityRemotyEntry)
    {
      List<CodServiceEntryFileContent> plugins = new List<CodServiceEntryFileContent>();

      foreach (CodServiceEntryContent pluginEntry in mainEntry.Entries)
      {
        if (needCheckAvailabilityRemotyEntry)
        {
          CodServiceEntryFileContent? remoteEntryFile = pluginEntry.EntryFiles.FirstOrDefault(ef => ef.EntryFileName.EqualsIgnoreCase("remoteEntry.js"));
          if (remoteEntryFile == null)
          {
            continue;
          }
        }

        CodServiceEntryFileContent? pluginConfigFile = pluginEntry.EntryFiles.FirstOrDefault(ef => ef.EntryFileName.EqualsIgnoreCase("loodsmanPlugin.json"));

        if (pluginConfigFile != null)
        {
          plugins.Add(new CodServiceEntryFileContent(pluginEntry.EntryName, pluginConfigFile.Data));
        }
      }

      return plugins;
    }
  }
}
