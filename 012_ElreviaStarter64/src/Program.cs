/*
 * Entry point that passes its arguments to ElreviaStarter.Program.Main and returns that exit code.
 */
using System;
using ElreviaStarter;

namespace ElreviaStarter64
{
  internal static class Program
  {
    [STAThread]
    public static int Main(string[] args)
    {
      return ElreviaStarter.Program.Main(args);
    }
  }
}
