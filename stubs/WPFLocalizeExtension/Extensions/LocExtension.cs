// Replaces WPFLocalizeExtension's LocExtension: reads a value from an assembly's resources in the
// LocalizeDictionary culture.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using WPFLocalizeExtension.Engine;

namespace WPFLocalizeExtension.Extensions
{
    public class LocExtension
    {
        private static readonly Dictionary<string, ResourceManager> _resourceManagers = new Dictionary<string, ResourceManager>();

        /// <summary>
        /// The key reads "Assembly:Dictionary:Key", e.g. "Resources:Strings:Save" reads Save from the
        /// Resources assembly's Resources.Strings resources. Null when the key or the resources are
        /// missing.
        /// </summary>
        public static T GetLocalizedValue<T>(string key)
        {
            string[] parts = key.Split(':');
            if (parts.Length != 3)
            {
                return default(T);
            }

            ResourceManager resourceManager;
            string baseName = parts[0] + "." + parts[1];
            lock (_resourceManagers)
            {
                if (!_resourceManagers.TryGetValue(baseName, out resourceManager))
                {
                    try
                    {
                        resourceManager = new ResourceManager(baseName, Assembly.Load(parts[0]));
                    }
                    catch (Exception)
                    {
                        resourceManager = null;
                    }

                    _resourceManagers[baseName] = resourceManager;
                }
            }

            try
            {
                object value = resourceManager?.GetObject(parts[2], LocalizeDictionary.Instance.Culture);
                return value is T typed ? typed : default(T);
            }
            catch (MissingManifestResourceException)
            {
                return default(T);
            }
        }
    }
}
