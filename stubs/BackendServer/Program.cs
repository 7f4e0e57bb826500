// Starts the backend server stand-in on 127.0.0.1 at the port given (default 8082) and prints each request it
// answers, until Enter is pressed or the process is stopped.
using System;
using System.Threading;

namespace BackendStubs
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8082;
            using (var server = new BackendServer(port, Console.Out))
            {
                Console.WriteLine("Backend server stand-in on http://127.0.0.1:" + server.Port);
                if (Console.In.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
