using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Tests
{
    /// <summary>
    /// The validation server stand-in, started once for the test run on a free loopback port, with
    /// the statuses of the cards the tests read.
    /// </summary>
    public static class ValidationServerFixture
    {
        public static readonly string Address;
        public static readonly HttpListener Server;

        static ValidationServerFixture()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string statusFile = Path.GetTempFileName();
            File.WriteAllLines(statusFile, new[] { "SN1001,850101234,ACTIVE", "SN1002,900202345,NOTACTIVE" });
            Server = ValidationServer.Program.Start(port, statusFile);
            Address = "http://localhost:" + port;
        }
    }
}
