// Stand-in for the OptiSync service: starts the stub server on the prefix given and runs until stopped.
using System;
using System.Threading;

namespace OptiSyncStub
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: OptiSyncServer <prefix> <user> <password>");
                return 2;
            }
            new OptiSyncServer(args[0], args[1], args[2]).Start();
            Console.WriteLine("OptiSync stub listening on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
