// Stand-in for the game's coupon server (the host CCouponPopup posts to): it listens on 127.0.0.1 over TLS, under
// the game's host name with a certificate of its own (the start has the web trust it), keeps its coupon codes in a
// file, one "CODE VALUE" a line, and answers each code once: the code's value, then 0 for a code already used or
// unknown. The answer starts with a newline, as the scripts drop its first character.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Servers
{
	public sealed class CouponServer
	{
		public const string Host = "lorvitia.example";
		readonly string m_File;
		readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
		public int Port { get; private set; }
		public X509Certificate2 Certificate { get; private set; }

		public CouponServer(string codesFile)
		{
			m_File = codesFile;
			CertificateRequest request = new CertificateRequest("CN=" + Host, RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
			SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
			names.AddDnsName(Host);
			request.CertificateExtensions.Add(names.Build());
			Certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
			m_Listener.Start();
			Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
			Task.Run(Serve);
		}

		async Task Serve()
		{
			while (true)
			{
				TcpClient client;
				try { client = await m_Listener.AcceptTcpClientAsync(); }
				catch (Exception) { return; }
				using (client)
				using (SslStream tls = new SslStream(client.GetStream()))
				{
					try
					{
						await tls.AuthenticateAsServerAsync(Certificate);
						byte[] answer = Encoding.UTF8.GetBytes("\n" + Redeem(Code(ReadRequest(tls))));
						byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n");
						tls.Write(head, 0, head.Length);
						tls.Write(answer, 0, answer.Length);
					}
					catch (Exception) { }	// a client that doesn't speak TLS, or hangs up, gets nothing
				}
			}
		}

		// The request's body (a form, plain ASCII): what follows the headers, Content-Length characters of it.
		static string ReadRequest(Stream stream)
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			int length = 0;
			string line;
			while (!string.IsNullOrEmpty(line = reader.ReadLine()))
				if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
			char[] body = new char[length];
			return new string(body, 0, reader.ReadBlock(body, 0, length));
		}

		static string Code(string body)
		{
			return body.Split('&').Select(f => f.Split('=')).Where(f => f.Length == 2 && f[0] == "code")
				.Select(f => WebUtility.UrlDecode(f[1])).FirstOrDefault() ?? "";
		}

		// The code's value, once: the code leaves the file.
		int Redeem(string code)
		{
			lock (this)
			{
				List<string> lines = File.Exists(m_File) ? File.ReadAllLines(m_File).ToList() : new List<string>();
				int at = lines.FindIndex(l => l.Split(' ')[0] == code);
				if (code == "" || at < 0) return 0;
				int value = int.Parse(lines[at].Split(' ')[1]);
				lines.RemoveAt(at);
				File.WriteAllLines(m_File, lines);
				return value;
			}
		}

		public void Stop() { m_Listener.Stop(); }
	}
}
