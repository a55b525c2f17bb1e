/*
 * Finds plugin types by loading every .dll directly inside a "Plugins" folder next to the
 * executing assembly and collecting each DLL's exported types. LoadPlugins creates one instance
 * per type that implements the requested interface. GetKnownPluginTypes returns the types
 * implementing IASDPlugin, which StreamButton hands to the data-contract serializer as known
 * types. A DLL that fails to load is logged and skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Documents;
using GalraBexCommon.Interfaces;
using GalraBexCommon.Utilities;
using GalraBex.Models;

namespace GalraBex.Utilities
{
    public class PluginManager : IPluginManager
    {
        /// <summary>
        /// Creates the plugin folder next to the executable if it is missing, then creates one
        /// instance per exported class that implements TInterface and isn't abstract; every such
        /// class needs a public parameterless constructor.
        /// </summary>
        public IEnumerable<TInterface> LoadPlugins<TInterface>()
        {
            try
            {
                var pluginPath = GetPluginPath();
                DebugLogger.Log(pluginPath);
                // Creating the folder up front stops GetDllFullPathsFromDirectory from throwing
                // DirectoryNotFoundException on a first run.
                if (!Directory.Exists(pluginPath))
                {
                    Directory.CreateDirectory(pluginPath);
                }
                var plugins = new List<TInterface>();

                foreach (var type in GetAvailableTypesFromDirectory(pluginPath))
                {
                    // IsAbstract is also true for interfaces, so interfaces that extend TInterface
                    // are skipped along with abstract classes.
                    if(!IsTypeOfInterface<TInterface>(type) || type.IsAbstract)
                    {
                        DebugLogger.Log($"Other Dll Found: {type}");
                        continue;
                    }
                    DebugLogger.Log($"Plugin Found: {type}");
                    // A type without a public parameterless constructor throws here. The catch
                    // below logs it and rethrows, so one such plugin aborts the whole load.
                    var plugin = (TInterface)Activator.CreateInstance(type);
                    plugins.Add(plugin);
                }
                return plugins;
            }
            catch(Exception e)
            {
                Console.WriteLine(e);
                DebugLogger.Log(e.Message);
                // The bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// Unlike LoadPlugins, this neither creates the folder nor filters out abstract types or
        /// interfaces.
        /// </summary>
        public static Type[] GetKnownPluginTypes()
        {
            var pluginPath = GetPluginPath();
            // Without a plugin folder there are no plugin types to know.
            var values = Directory.Exists(pluginPath) ? GetAvailableTypesFromDirectory(pluginPath) : new Type[0];
            List<Type> knownTypes = new List<Type>();
            foreach (var value in values)
            {
                if (IsTypeOfInterface<IASDPlugin>(value))
                {
                    knownTypes.Add(value);
                }
            }
            return knownTypes.ToArray();
        }

        static private string GetPluginPath()
        {
            return Path.Combine(
                Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName,
                "Plugins");
        }

        static private bool IsTypeOfInterface<TInterface>(Type checkType)
        {
            // Matching uses only the interface's simple name through GetInterface. An interface
            // with the same name in another namespace or assembly also counts as a match.
            return checkType.GetInterface(typeof(TInterface).Name) != null;
        }

        static private IEnumerable<Type> GetAvailableTypesFromDirectory(string directory)
        {
            var availableTypes = new HashSet<Type>();

            foreach (var dllFile in GetDllFullPathsFromDirectory(directory))
            {
                DebugLogger.Log("DLL Found: " + dllFile);
                try
                {
                    foreach (var availableType in LoadTypesFromDllPath(dllFile))
                    {
                        // A type already in the set throws. The catch logs it and skips the rest
                        // of that DLL's types, while the types added before it stay in the set.
                        if (availableTypes.Contains(availableType))
                        {
                            throw new ArgumentException("Cannot add duplicate checkType '" + availableType.Name + "'.");
                        }
                        availableTypes.Add(availableType);
                    }
                }
                catch (Exception ex)
                {
                    DebugLogger.Log("Exception: " + ex.Message);
                }
            }

            return availableTypes;
        }

        static private IEnumerable<string> GetDllFullPathsFromDirectory(string directory)
        {
            if (!Directory.Exists(directory))
            {
                throw new DirectoryNotFoundException("Could not find directory: '" + directory + "'");
            }

            // Only the top level is searched, so DLLs in subfolders of the plugin folder are
            // ignored.
            return Directory.GetFiles(directory, "*.dll", SearchOption.TopDirectoryOnly);
        }

        static private IEnumerable<Type> LoadTypesFromDllPath(string dllFullPath)
        {
            if (!File.Exists(dllFullPath))
            {
                throw new FileNotFoundException("Could not find dll in path '{0}", dllFullPath);
            }

            // LoadFile loads the assembly from this exact path, and GetExportedTypes returns only
            // its public types.
            var assembly = Assembly.LoadFile(dllFullPath);
            return assembly.GetExportedTypes();
        }
    }
}
