using System.Runtime.CompilerServices;

// Every type of the core is internal; the blade-design cells and the tests use it.
[assembly: InternalsVisibleTo("Melmedex.TurboSystem.TSBase")]
[assembly: InternalsVisibleTo("CPDCore.Tests")]
