using System.Reflection;

// Read by Help > Info.
[assembly: AssemblyProduct("talviTra")]
[assembly: AssemblyCompany("LanvoNix")]
[assembly: AssemblyCopyright("Copyright © LanvoNix")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("GalriTra.Tests")]
