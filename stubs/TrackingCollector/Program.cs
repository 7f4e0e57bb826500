// Starts the tracking collector stand-in on 127.0.0.1 at the port given (default 8081) and prints each request it
// records, until Enter is pressed or the process is stopped.
using System;
using System.Threading;

namespace TrackingStubs
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8081;
            using (new TrackingCollector(port, Console.Out))
            {
                Console.WriteLine("Tracking collector stand-in on http://127.0.0.1:" + port + "/");
                if (Console.In.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
