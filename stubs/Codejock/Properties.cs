// Stand-in for the Codejock interop assemblies: the interop's own internal types are used by the
// interop fragments of parts 003 and 012, which are built as assemblies of their own.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("XtremePropertyGrid")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AxXtremeReportControl")]
