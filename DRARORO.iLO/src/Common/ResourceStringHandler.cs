using System;
using System.Resources;
using System.Reflection;

namespace DRARORO.iLO.Common
{
    /// <summary>
    /// Class used to handle the message resource
    /// </summary>
    internal class ResourceStringHandler
    {
        private static readonly ResourceManager m_ResourceManager = null;
        private static string ResourcePath = "DRARORO.iLO.Resource.JalbeVio";
        static ResourceStringHandler()
        {
            m_ResourceManager = new ResourceManager(ResourcePath, Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Method returns resource string values based on passed key
        /// </summary>
        /// <param name="key">String contains key whoose resources need to be fetched</param> 
        internal static string GetString(string key)
        {
            var resource = m_ResourceManager.GetString(key);
            if (string.IsNullOrEmpty(resource))
            {
                return string.Empty;
            }
            return resource;
        }
    }
}
