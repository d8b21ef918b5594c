using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("GALBETEC")]
[assembly: AssemblyProduct("GALBETEC")]
[assembly: AssemblyCompany("IXVONO")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("PenSuite.Tests")]
