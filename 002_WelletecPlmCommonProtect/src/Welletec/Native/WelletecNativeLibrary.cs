/*
 * Finds and loads Welletec.Native.dll on first use and caches the assembly for LicenseManagerProxy
 * and for building licence errors. The search checks candidate folders in a fixed order and stops
 * at the first existing file. If no file is found, a FileNotFoundException is thrown with a
 * Russian message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Welletec.Plm.Common.Protect.Welletec.Native
{
    internal static class WelletecNativeLibrary
    {
        private const string WELLETEC_NATIVE_DLL = "Welletec.Native.dll";

        private static Assembly _assembly;

        /// <summary>
        /// Loads the assembly on the first access and reuses the cached instance afterwards.
        /// </summary>
        internal static Assembly Assembly => _assembly ?? (_assembly = LoadAssembly());
        
        internal static Exception CreateLicenseException(uint status)
        {
            // Asks the native library's GrdlicStatusMessage for text matching the status code and
            // wraps it in a plain Exception.
            return new Exception((string) Assembly
                .GetType("Welletec.LicenseException")
                .GetMethod("GrdlicStatusMessage")
                .Invoke(null, new object[] {(uint) status}));
        }

        private static Assembly LoadAssembly()
        {
            return Assembly.LoadFrom(FindAssembly());
        }

        private static string FindAssembly()
        {
            // Search order: application base directory, current directory, Commons folders, then
            // PATH entries. The last two look inside a net8.0 subfolder.
            return FindInBaseDirectory() ??
                   FindInWorkDirectory() ??
                   FindInCommons() ??
                   FindInPathEnvironmentDirectories() ??
                   throw new FileNotFoundException("Библиотека Welletec.Native.dll не найдена.");
        }

        private static string FindInBaseDirectory()
        {
            var path1 = Path.Combine(AppContext.BaseDirectory, WELLETEC_NATIVE_DLL);

            if (File.Exists(path1))
            {
                return path1;
            }

            return null;
        }

        private static string FindInWorkDirectory()
        {
            var path2 = Path.Combine(Environment.CurrentDirectory, WELLETEC_NATIVE_DLL);

            if (File.Exists(path2))
            {
                return path2;
            }

            return null;
        }

        private static string FindInCommons()
        {
            // The install path comes from a machine-level environment variable. If it is unset,
            // Path.Combine yields the relative path "Commons", which is resolved against the
            // current directory.
            var installDir = Path.Combine(
                Environment.GetEnvironmentVariable("WELLETEC_INSTALL_PATH", EnvironmentVariableTarget.Machine) ?? string.Empty,
                "Commons");

            var dirs = new List<string>
            {
                installDir,
                "/opt/welletec/commons",
                "/opt/welletec/Commons"
            };

            foreach (var dir in dirs)
            {
                if (string.IsNullOrEmpty(dir)) continue;
                var path = Path.Combine(dir, "net8.0", WELLETEC_NATIVE_DLL);
                if (File.Exists(path))
                {
                    return path;
                }
            }

            return null;
        }

        private static string FindInPathEnvironmentDirectories()
        {
            var environmentPath = Environment.GetEnvironmentVariable("PATH");

            if (environmentPath == null)
            {
                return null;
            }

            // Each PATH entry is tried in order, and the first entry containing
            // net8.0/Welletec.Native.dll wins.
            foreach (var dir in environmentPath.Split(Path.PathSeparator))
            {
                var path = Path.Combine(dir, "net8.0", WELLETEC_NATIVE_DLL);

                if (File.Exists(path))
                {
                    return path;
                }
            }

            return null;
        }
    }
}
