// Stand-in of the outside registers (MF VAT status, MF white list, VIES, the GUS service): one HttpListener
// server on loopback. Paths: /mf/... MF VAT status SOAP, /gus/... GUS service SOAP, /api/... white list REST,
// /vies/... VIES REST. The registry file is read again whenever it changes.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Registers
{
	public partial class RegistersServer
	{
		readonly object sync = new object();
		HttpListener listener;
		string registryPath;
		DateTime registryStamp;
		Registry registry;
		bool captchaConfirmed;

		public void Start(string prefix, string registryPath)
		{
			this.registryPath = Path.GetFullPath(registryPath);
			_ = Data;
			listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			new Thread(Listen) { IsBackground = true, Name = "Registers" }.Start();
		}

		public void Stop()
		{
			var l = listener;
			listener = null;
			l?.Close();
		}

		/// <summary>The registry as in its file now; a changed file is read again and resets the captcha.</summary>
		Registry Data
		{
			get
			{
				lock (sync)
				{
					var stamp = File.GetLastWriteTimeUtc(registryPath);
					if (registry == null || stamp != registryStamp)
					{
						registry = Registry.Load(registryPath);
						registryStamp = stamp;
						captchaConfirmed = false;
					}
					return registry;
				}
			}
		}

		void Listen()
		{
			var l = listener;
			while (l.IsListening)
			{
				HttpListenerContext context;
				try { context = l.GetContext(); }
				catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(_ => Serve(context));
			}
		}

		void Serve(HttpListenerContext context)
		{
			var path = context.Request.Url.AbsolutePath.Replace("//", "/");
			string body;
			using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				body = reader.ReadToEnd();
			int status;
			string type, answer;
			try
			{
				if (path.StartsWith("/mf/") || path.StartsWith("/gus/"))
					(status, type, answer) = Soap(path, context.Request.Headers["SOAPAction"], body);
				else if (path.StartsWith("/api/"))
					(status, type, answer) = WhiteList(path.Substring(5).Split('/'), context.Request.QueryString["date"]);
				else if (path.StartsWith("/vies/") && path.EndsWith("/check-vat-number"))
					(status, type, answer) = Vies(body);
				else
					(status, type, answer) = (404, "text/plain", "Not found");
			}
			catch (Exception e)
			{
				(status, type, answer) = (500, "text/plain", e.ToString());
			}
			var bytes = new UTF8Encoding(false).GetBytes(answer);
			context.Response.StatusCode = status;
			context.Response.ContentType = type + "; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
