using System.Reflection;

[assembly: AssemblyTitle("OGSNET")]
[assembly: AssemblyProduct("OGSNET")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
