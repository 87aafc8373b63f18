/*
 * Makes the internal Main entry point public so tests can call it.
 */
using System;
namespace allatia.hybridDriver.tests
  {
  public static class MainWrapper
    {
    static public int proxyMain(String[] args)
      {
      return LoadAssemblyAndRun.Main(args);
      }
    }
  }
