using System.Reflection;

// Read by Help > Info.
[assembly: AssemblyProduct("talviTra")]
[assembly: AssemblyCompany("GalriTra")]
[assembly: AssemblyCopyright("Copyright © GalriTra")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("GalriTra.Tests")]
