/*
 * Loads an assembly that is embedded as a manifest resource of the running assembly, and sends
 * resource lookups to it. The static constructor hooks both AppDomain resolve events before it
 * loads the assembly named by getAssemblyName. If normal probing does not find that assembly,
 * OnAssemblyResolve reads the resource of the same name through Extract.readAllBytes and loads the
 * bytes. OnResourceResolve then answers resource requests that the loaded assembly can satisfy.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Resources;

namespace DataAccess
{
    class EmbeddedAssemblyLoader 
    {
        static EmbeddedAssemblyLoader()
        {
            AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(OnResourceResolve);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
            Assembly Asm = Assembly.GetExecutingAssembly();
            string CmdAssemblyNameSpace = getAssemblyName(Asm);
            embeddedAssembly = System.Reflection.Assembly.Load(CmdAssemblyNameSpace);
        }
        /// <summary>
        /// Calling this runs the static constructor. A class with an explicit static constructor is
        /// initialized on first member access.
        /// </summary>
        internal static void TriggerInit() { }
        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string assemblyName = getAssemblyName(executingAssembly);

            if (args.Name.StartsWith(assemblyName))
            {
                Stream imgData = executingAssembly.GetManifestResourceStream(assemblyName);
                byte[] bb = Extract.readAllBytes(97L, imgData);

                return Assembly.Load(bb);
            }
            return null;
        }
        private static string getAssemblyName(Assembly assembly)
        {
            String str = assembly.FullName;
            int i = str.IndexOf(',');
            if (i >= 0) str = str.Substring(0, i);
            return str + '&';
        }
        private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
        {
            if (embeddedAssembly != null)
            {
                foreach (string resourceName in embeddedAssembly.GetManifestResourceNames())
                    if (resourceName == args.Name) return embeddedAssembly;
                return null;
            }
            // embeddedAssembly is still null while the static constructor is loading it, so
            // requests that arrive during that load get null.
            return embeddedAssembly;
        }
        static readonly Assembly embeddedAssembly;
    }
}
