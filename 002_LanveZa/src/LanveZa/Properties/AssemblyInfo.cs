using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("LanveZa")]
[assembly: InternalsVisibleTo("GalriTra.Tests")]
