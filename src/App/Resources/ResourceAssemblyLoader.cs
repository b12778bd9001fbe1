/*
 * Loads an assembly stored as an encrypted manifest resource inside the executing assembly, and
 * answers resource lookups from it. The static constructor registers both resolve handlers before
 * calling Assembly.Load with the derived name. Because no assembly of that name is found the usual
 * way, the load goes through OnAssemblyResolve, which reads the resource stream, passes it to
 * ResourceHelpers.Decrypt and loads the resulting bytes. Calling the empty Initialize only makes
 * sure the static constructor has run.
 */
using System;
using System.Reflection;
using System.IO;
using System.Security.Cryptography;

namespace App.Resources
{
    internal class ResourceAssemblyLoader
    {
        static readonly Assembly resourceAssembly;
        static ResourceAssemblyLoader()
        {
            AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(OnResourceResolve);
            
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);

            Assembly thisExe = Assembly.GetExecutingAssembly();

            string resourceName = GetResourceName(thisExe);

            resourceAssembly = Assembly.Load(resourceName);
        }

        internal static void Initialize()
        {
        }

        /// <summary>
        /// The name is rebuilt from the executing assembly on each call, so it always matches the
        /// name used in the static constructor.
        /// </summary>
        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly thisExe = Assembly.GetExecutingAssembly();

            string resourceName = GetResourceName(thisExe);

            // StartsWith lets a request carrying version or culture parts after the simple name
            // still match. Any other request gets null, leaving it to other handlers or the normal
            // load failure.
            if (args.Name.StartsWith(resourceName))
            {
                Stream stream = thisExe.GetManifestResourceStream(resourceName);
                byte[] buffer = ResourceHelpers.Decrypt(0x61L, stream);
                return Assembly.Load(buffer);
            }
            return null;
        }

        /// <summary>
        /// Keeps the simple name before the first comma of the full name and appends '&amp;'. For
        /// example, "Tool, Culture=neutral" gives "Tool&amp;".
        /// </summary>
        private static string GetResourceName(Assembly assembly)
        {
            string str = assembly.FullName;
            int num = str.IndexOf(',');
            if (num >= 0)
            {
                str = str.Substring(0, num);
            }
            return (str + '&');
        }

        private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
        {
            // Answers only a manifest resource name that matches exactly. While resourceAssembly
            // is still unset, for instance during the static constructor, null is returned.
            if (resourceAssembly != null)
            {
                foreach (string str in resourceAssembly.GetManifestResourceNames())
                {
                    if (str == args.Name)
                    {
                        return resourceAssembly;
                    }
                }
                return null;
            }
            return resourceAssembly;
        }
    }
}
