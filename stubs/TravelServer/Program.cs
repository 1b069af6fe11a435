// Stand-in for the travel booking, subscriber data and software-upgrade web services and for the
// geocoder and news-feed hosts that the code reaches through the system HTTP proxy. One process on
// 127.0.0.1: a small HTTP/1.1 server that answers SOAP posts with the proxy's own types and plain GETs,
// also when they arrive as proxy requests (absolute URI in the request line, any host).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TravelServer {
	public class Response {
		public int Status = 200;
		public string ContentType = "text/xml; charset=utf-8";
		public byte[] Body = new byte[0];

		public static Response Text(int status, string contentType, string text) {
			return new Response { Status = status, ContentType = contentType, Body = Encoding.UTF8.GetBytes(text) };
		}
	}

	public static class Program {
		static string dataDir;
		static Soap soap;
		static WebPages pages;

		/// <summary>Arguments: [port] (0 or none: a free port; the first line on stdout names it) [version file
		/// under data/, version.xml by default].</summary>
		public static int Main(string[] args) {
			int port = args.Length > 0 ? int.Parse(args[0]) : 0;
			dataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
			Inventory inv = Inventory.Load(Path.Combine(dataDir, "inventory.xml"));
			Subscribers subs = Subscribers.Load(Path.Combine(dataDir, "subscribers.xml"));
			soap = new Soap(new TravelDesk(inv, subs), new SubscriberDesk(subs), new UpgradeDesk(dataDir, args.Length > 1 ? args[1] : "version.xml"));
			pages = new WebPages(dataDir);

			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("TravelServer listening on http://127.0.0.1:{0}/", ((IPEndPoint)listener.LocalEndpoint).Port);
			Console.Out.Flush();
			while (true) {
				TcpClient client = listener.AcceptTcpClient();
				ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
			}
		}

		static void Serve(TcpClient client) {
			try {
				using (client)
				using (NetworkStream ns = client.GetStream()) {
					string[] head = ReadHead(ns);
					if (head == null || head.Length == 0) {
						return;
					}
					string[] line = head[0].Split(' ');
					Dictionary<string, string> hdr = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					for (int i = 1; i < head.Length; i++) {
						int c = head[i].IndexOf(':');
						if (c > 0) {
							hdr[head[i].Substring(0, c).Trim()] = head[i].Substring(c + 1).Trim();
						}
					}
					string v;
					if (hdr.TryGetValue("Expect", out v) && v.Equals("100-continue", StringComparison.OrdinalIgnoreCase)) {
						byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
						ns.Write(cont, 0, cont.Length);
					}
					byte[] body = ReadBody(ns, hdr);
					// A proxy request names the whole URL; a direct one only the path.
					Uri url = line[1].StartsWith("http://", StringComparison.OrdinalIgnoreCase) ? new Uri(line[1]) :
						new Uri("http://" + (hdr.TryGetValue("Host", out v) ? v : "127.0.0.1") + line[1]);
					Response rsp;
					try {
						rsp = line[0] == "POST" ? soap.Handle(body, url) : pages.Handle(line[0], url);
					} catch (Exception e) {
						Console.Error.WriteLine("Error: " + e);
						rsp = Response.Text(500, "text/plain; charset=utf-8", e.Message);
					}
					Console.WriteLine("{0} {1} -> {2}", line[0], url, rsp.Status);
					StringBuilder sb = new StringBuilder();
					sb.AppendFormat("HTTP/1.1 {0} {1}\r\n", rsp.Status, rsp.Status == 200 ? "OK" : rsp.Status == 404 ? "Not Found" : "Error");
					sb.AppendFormat("Content-Type: {0}\r\nContent-Length: {1}\r\nConnection: close\r\n\r\n", rsp.ContentType, rsp.Body.Length);
					byte[] h = Encoding.ASCII.GetBytes(sb.ToString());
					ns.Write(h, 0, h.Length);
					if (line[0] != "HEAD") {
						ns.Write(rsp.Body, 0, rsp.Body.Length);
					}
				}
			} catch (Exception e) {
				Console.Error.WriteLine("Connection error: " + e.Message);
			}
		}

		static string[] ReadHead(Stream s) {
			StringBuilder sb = new StringBuilder();
			int b;
			while ((b = s.ReadByte()) >= 0) {
				sb.Append((char)b);
				if (sb.Length >= 4 && sb[sb.Length - 1] == '\n' && sb.ToString(sb.Length - 4, 4) == "\r\n\r\n") {
					break;
				}
			}
			return sb.Length == 0 ? null : sb.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
		}

		static byte[] ReadBody(Stream s, Dictionary<string, string> hdr) {
			MemoryStream ms = new MemoryStream();
			string v;
			if (hdr.TryGetValue("Content-Length", out v)) {
				Copy(s, ms, int.Parse(v));
			} else if (hdr.TryGetValue("Transfer-Encoding", out v) && v.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0) {
				while (true) {
					int size = Convert.ToInt32(ReadLine(s).Split(';')[0].Trim(), 16);
					if (size == 0) {
						ReadLine(s);
						break;
					}
					Copy(s, ms, size);
					ReadLine(s);
				}
			}
			return ms.ToArray();
		}

		static string ReadLine(Stream s) {
			StringBuilder sb = new StringBuilder();
			int b;
			while ((b = s.ReadByte()) >= 0 && b != '\n') {
				if (b != '\r') {
					sb.Append((char)b);
				}
			}
			return sb.ToString();
		}

		static void Copy(Stream from, Stream to, int count) {
			byte[] buf = new byte[8192];
			while (count > 0) {
				int n = from.Read(buf, 0, Math.Min(buf.Length, count));
				if (n <= 0) {
					throw new EndOfStreamException();
				}
				to.Write(buf, 0, n);
				count -= n;
			}
		}
	}
}
