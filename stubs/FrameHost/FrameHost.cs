// Stand-in for the suite's native MFC frame (ALLATIA's host program, not in this repository):
// each command calls one entry point of the wrapper modules the way the frame does.
using System;

namespace FrameHost
{
  internal static class FrameHost
  {
    [STAThread]
    private static int Main(string[] args)
    {
      if (args.Length == 0)
      {
        Console.Error.WriteLine("Usage: FrameHost <command> [args]");
        return 2;
      }
      Console.Error.WriteLine("Unknown command: " + args[0]);
      return 2;
    }
  }
}
