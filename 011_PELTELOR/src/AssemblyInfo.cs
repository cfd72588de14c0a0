using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyConfiguration("Checked")]

[assembly: AssemblyDescription("Class library with utility classes used by ELREVIA components and Runtime")]

[assembly: AssemblyFileVersion("3.1.6.1")]

[assembly: AssemblyInformationalVersion("3.5.15.1")]

[assembly: AssemblyProduct("ELREVIA Development System V3")]

[assembly: AssemblyTitle("Utilities")]

[assembly: ComVisible(false)]

[assembly: Guid("5FD81083-1E4F-499C-BFFA-1B2A47EFE4C3")]

[assembly: InternalsVisibleTo("VerifyCYV3IntegrationRARE")]

[assembly: System.Reflection.AssemblyVersion("3.1.6.1")]
