/*
 * Entry point for the application. It hooks assembly resolution so that dependency DLLs embedded
 * as manifest resources load from memory, then starts the WPF application. When the runtime cannot
 * find an assembly, the handler looks for a resource whose name ends in that assembly's simple
 * name plus ".dll".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace WelvaTix.Start
{
    public class Program
    {
        /// <summary>
        /// The heart of application
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // The handler must be registered before App.Main runs, so that assemblies first needed
            // by the application are already resolved through it.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnResolveAssembly);
            App.Main();
        }
        static Assembly OnResolveAssembly(object sender, ResolveEventArgs args)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = new AssemblyName(args.Name);
            var resourceNames = new List<string>(executingAssembly.GetManifestResourceNames());
            var dllName = assemblyName.Name + ".dll";
            // Matches by suffix because resource names carry a namespace prefix. The first
            // matching name is used.
            var resourceName = resourceNames.Where(name => name.EndsWith(dllName)).FirstOrDefault();
            if (!string.IsNullOrWhiteSpace(resourceName))
            {
                using (Stream stream = executingAssembly.GetManifestResourceStream(resourceName))
                {
                    byte[] assemblyData = new byte[stream.Length];
                    stream.Read(assemblyData, 0, assemblyData.Length);
                    // Loads the assembly from the bytes read out of the resource stream.
                    return Assembly.Load(assemblyData);
                }
            }
            else
                return null;
        }
    }
}
