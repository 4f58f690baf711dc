// Stand-in for the maker's alert service and registration service (outside servers that can't be had
// here): one small HTTP server on 127.0.0.1. GET /alerts answers with the alert list file named on the
// command line (the <alerts deltatime="d:hh:mm:ss"><alert><id/><name/><URL/></alert></alerts> XML that
// AlertForm reads), read afresh on every request; GET /register answers every registration with a
// refusal (a first line without an activation code, which RegForm takes as not registered).
// Usage: mono StandInServer.exe [--set-registry] <alerts.xml> [port]   (port also from D2P_SERVER_PORT,
// default 8765). --set-registry first points the registry values AlertURL and RegistrationURL of
// HKLM\Software\Sony Calvalin\Disc2Phone (Mono's registry) at this server.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace StandIn
{
	public static class StandInServer
	{
		private const string Refusal = "REFUSED";

		public static int Main(string[] args)
		{
			bool setRegistry = args.Length > 0 && args[0] == "--set-registry";
			int first = setRegistry ? 1 : 0;
			if (args.Length <= first)
			{
				Console.Error.WriteLine("usage: StandInServer.exe [--set-registry] <alerts.xml> [port]");
				return 2;
			}
			string port = args.Length > first + 1 ? args[first + 1] : Environment.GetEnvironmentVariable("D2P_SERVER_PORT");
			if (string.IsNullOrEmpty(port))
			{
				port = "8765";
			}
			if (setRegistry)
			{
				RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Sony Calvalin\Disc2Phone");
				key.SetValue("AlertURL", "http://127.0.0.1:" + port + "/alerts");
				key.SetValue("RegistrationURL", "http://127.0.0.1:" + port + "/register");
				key.Close();
			}
			Start(args[first], port, Console.Out);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		/// <summary>
		/// Serves on a background thread until the returned listener is stopped; one line per request goes to log.
		/// </summary>
		public static HttpListener Start(string alertFile, string port, TextWriter log)
		{
			string root = "http://127.0.0.1:" + port + "/";
			alertFile = Path.GetFullPath(alertFile);
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(root);
			listener.Start();
			log.WriteLine("Serving {0}alerts ({1}) and {0}register (refusal)", root, alertFile);
			Thread thread = new Thread(delegate()
			{
				while (listener.IsListening)
				{
					HttpListenerContext context;
					try
					{
						context = listener.GetContext();
					}
					catch (Exception)
					{
						break;
					}
					Answer(context, alertFile, log);
				}
			});
			thread.IsBackground = true;
			thread.Start();
			return listener;
		}

		private static void Answer(HttpListenerContext context, string alertFile, TextWriter log)
		{
			HttpListenerRequest request = context.Request;
			HttpListenerResponse response = context.Response;
			string path = request.Url.AbsolutePath.TrimEnd('/');
			byte[] body;
			if (path == "/alerts" && File.Exists(alertFile))
			{
				body = File.ReadAllBytes(alertFile);
				response.ContentType = "text/xml";
			}
			else if (path == "/register")
			{
				body = Encoding.ASCII.GetBytes(Refusal + "\r\n");
				response.ContentType = "text/plain";
			}
			else
			{
				body = new byte[0];
				response.StatusCode = 404;
			}
			log.WriteLine("{0} {1} -> {2}", request.HttpMethod, request.Url.PathAndQuery, response.StatusCode);
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}
	}
}
