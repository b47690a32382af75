using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("esx")]
[assembly: AssemblyDescription("ESX file access command")]
[assembly: AssemblyProduct("Beltazo Backup System")]
[assembly: AssemblyCopyright("Copyright © Beltazo")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
