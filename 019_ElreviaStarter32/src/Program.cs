/*
 * Entry point that passes the arguments to ElreviaStarter.Program.Main and returns its exit code.
 */
using System;

namespace ElreviaStarter32
{
    static class Program
    {
        /// <summary>
        /// Runs the main thread in a single-threaded COM apartment.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            return ElreviaStarter.Program.Main(args);
        }
    }
}
