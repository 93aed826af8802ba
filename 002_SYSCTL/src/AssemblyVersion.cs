using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyVersion("1.0.2.0")]
// The device's runtime marshals every string as Unicode; say so for all the DllImports here.
[module: DefaultCharSet(CharSet.Unicode)]
