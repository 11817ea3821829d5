/*
 * Collects every .dll under the plugin folder and its subfolders, and loads each one through its
 * own PluginLoadContext. Each resulting assembly is added to MVC as an application part, so its
 * controllers are discovered like built-in ones. A missing folder simply adds nothing.
 */
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;

namespace Welletec.Plm.AppServer.WebApi.PluginCore
{
    public static class PluginMvcBuilderExtensions
    {
        /// <summary>
        /// The path is resolved once, when the class is first used, so later changes to the current
        /// directory do not affect it.
        /// </summary>
        private static string _pluginDirectoryPath = Path.Combine(Directory.GetCurrentDirectory(), "WebLoodsmanPlugins", "BackendPlugins");
        // Загрузка плагинов и регистраций контроллеров из плагинов
        public static void AddWebApiControllerPlugins(this IMvcBuilder mvcBuilder)
        {
            var pluginAssemblies = LoadPluginAssemblies();
            foreach (var pluginAssembly in pluginAssemblies)
            {
                mvcBuilder.AddApplicationPart(pluginAssembly);
            }
        }

        // Загрузка сборок из папки плагинов
        private static IEnumerable<Assembly> LoadPluginAssemblies()
        {
            if (!Directory.Exists(_pluginDirectoryPath))
            {
                yield break;
            }
            // The search includes subfolders, so dependency DLLs placed next to plugins are loaded
            // as separate parts too.
            var pluginDlls = Directory.GetFiles(_pluginDirectoryPath, "*.dll", SearchOption.AllDirectories);
            foreach (var pluginDll in pluginDlls)
            {
                var loader = new PluginLoadContext(pluginDll);
                // Loading is lazy: each DLL loads only as AddWebApiControllerPlugins iterates.
                // GetAssemblyName throws BadImageFormatException for a file that is not a .NET
                // assembly.
                yield return loader.LoadFromAssemblyName(AssemblyName.GetAssemblyName(pluginDll));
            }
        }
    }
}
