using System.Reflection;

[assembly: AssemblyVersion("1.0.2.0")]
