// Stand-in for the game's coupon server (the host CCouponPopup posts to): it listens on 127.0.0.1, keeps its
// coupon codes in a file, one "CODE VALUE" a line, and answers each code once: the code's value, then 0 for a
// code already used or unknown. The answer starts with a newline, as the scripts drop its first character.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Servers
{
	public sealed class CouponServer
	{
		readonly string m_File;
		readonly HttpListener m_Listener = new HttpListener();
		public int Port { get; private set; }

		public CouponServer(string codesFile)
		{
			m_File = codesFile;
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			m_Listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
			m_Listener.Start();
			Task.Run(Serve);
		}

		async Task Serve()
		{
			while (m_Listener.IsListening)
			{
				HttpListenerContext context;
				try { context = await m_Listener.GetContextAsync(); }
				catch (Exception) { return; }
				string body = new StreamReader(context.Request.InputStream).ReadToEnd();
				string code = body.Split('&').Select(f => f.Split('=')).Where(f => f.Length == 2 && f[0] == "code")
					.Select(f => WebUtility.UrlDecode(f[1])).FirstOrDefault() ?? "";
				byte[] answer = Encoding.UTF8.GetBytes("\n" + Redeem(code));
				context.Response.OutputStream.Write(answer, 0, answer.Length);
				context.Response.Close();
			}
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
