using System.Runtime.CompilerServices;

// The frame's stand-in and the tests call the wrapper entry points, which are internal as in the
// original mixed-mode modules.
[assembly: InternalsVisibleTo("FrameHost")]
[assembly: InternalsVisibleTo("Allatia.Tests")]
