using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("GalriTra.Tests")]
