// Stand-in for the card validation service, which can't be had: a small HTTP server on loopback.
//   POST /BIDCSNValidatorService        Hessian calls of IBIDCSNValidatorService (unknown method: fault);
//                                       a POST to any other path answers a fault (no such service)
//   GET  /api/v2/persons/{cpr}/smartcards/{serial}/status    JSON {"active":true|false,...}
// Card statuses come from the status file named on the command line, one card a line:
// serial,ID number,status (such as ACTIVE or NOTACTIVE). An unknown card is UNKNOWN, never active.
// Usage: mono ValidationServer.exe PORT STATUS_FILE
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using hessiancsharp.io;

namespace ValidationServer
{
    public static class Program
    {
        public const string ServicePath = "/BIDCSNValidatorService";

        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]), args[1]);
            Console.WriteLine("Validation server stand-in on http://localhost:" + args[0] + "/, statuses from " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int port, string statusFile)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Answer(context, statusFile));
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Answer(HttpListenerContext context, string statusFile)
        {
            byte[] body;
            string path = context.Request.Url.AbsolutePath;
            Match rest = Regex.Match(path, "^/api/v2/persons/([^/]+)/smartcards/([^/]+)/status$");
            if (context.Request.HttpMethod == "POST")
            {
                context.Response.ContentType = "x-application/hessian";
                body = path == ServicePath ? Hessian(context.Request.InputStream, statusFile)
                    : HessianWire.Fault("NoSuchObjectException", "no service at " + path);
            }
            else if (context.Request.HttpMethod == "GET" && rest.Success)
            {
                string cpr = Uri.UnescapeDataString(rest.Groups[1].Value), serial = Uri.UnescapeDataString(rest.Groups[2].Value);
                string status = Status(statusFile, serial, cpr);
                context.Response.ContentType = "application/json";
                context.Response.StatusCode = status == "UNKNOWN" ? 404 : 200;
                body = Encoding.UTF8.GetBytes(string.Format("{{\"cardSerialNumber\":\"{0}\",\"status\":\"{1}\",\"active\":{2}}}",
                    serial, status, status == "ACTIVE" ? "true" : "false"));
            }
            else
            {
                context.Response.StatusCode = 404;
                body = new byte[0];
            }
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private static byte[] Hessian(Stream input, string statusFile)
        {
            try
            {
                string method = HessianWire.ReadCall(input, out object[] args);
                switch (method)
                {
                    case "checkServiceHealth": return HessianWire.Reply(File.Exists(statusFile));
                    case "getServiceVersion": return HessianWire.Reply(typeof(Program).Assembly.GetName().Version.ToString());
                    case "verifyCardStatus": return HessianWire.Reply(Status(statusFile, (string)args[0], null));
                    case "verifyCardStatusEx": return HessianWire.Reply(Status(statusFile, (string)args[0], (string)args[1]));
                    default: return HessianWire.Fault("NoSuchMethodException", "no method " + method);
                }
            }
            catch (Exception e)
            {
                return HessianWire.Fault("ServiceException", e.Message);
            }
        }

        /// <summary>
        /// The status of the card with this serial number (and ID number, when given).
        /// </summary>
        private static string Status(string statusFile, string serial, string idNumber)
        {
            string[] card = File.ReadAllLines(statusFile).Select(line => line.Split(',').Select(f => f.Trim()).ToArray())
                .FirstOrDefault(f => f.Length == 3 && f[0] == serial && (idNumber == null || f[1] == idNumber));
            return card == null ? "UNKNOWN" : card[2];
        }
    }
}
