using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("AlraRix")]
[assembly: AssemblyDescription("CDX-View Image Enhance")]
[assembly: AssemblyProduct("CDX-View Image Enhance")]
[assembly: AssemblyCopyright("Copyright © by Rensalor 2018")]
[assembly: AssemblyVersion("1.2.2.0")]

[assembly: ComVisible(false)]
