/*
 * Extension methods write 200 OK replies to an HttpListenerResponse from a string, a byte array or
 * a file. RequestContext wraps one HttpListenerContext with its URL-decoded path, maps the root to
 * /index.html, and carries fields for a regex match, a pass flag and a route index.
 */
using UnityEngine;
using System.Net;
using System.IO;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;

public static class ResponseExtension
{
	/// <summary>
	/// Provides a responce with a string body
	/// </summary>
	public static void WriteString(this HttpListenerResponse response, string input, string type = "text/plain")
	{
		response.StatusCode = 200;
		response.StatusDescription = "OK";

		// An empty or null string sends only the status, with no body or content type.
		if(!string.IsNullOrEmpty(input))
		{
			var buffer = Encoding.UTF8.GetBytes(input);
			response.ContentLength64 = buffer.Length;
			response.ContentType = type;
			response.OutputStream.Write(buffer, 0, buffer.Length);
		}
	}

	/// <summary>
	/// Provides a responce with byets
	/// </summary>
	public static void WriteBytes(this HttpListenerResponse response, byte[] bytes)
	{
		response.StatusCode = 200;
		response.StatusDescription = "OK";
		response.ContentLength64 = bytes.Length;
		response.OutputStream.Write(bytes, 0, bytes.Length);
	}

	/// <summary>
	/// Provides a responce with the contents of a file
	/// </summary>
	public static void WriteFile(this HttpListenerResponse response, string path, string type = "application/octet-stream", bool download = false)
	{
		using (var fs = File.OpenRead(path))
		{
			response.StatusCode = 200;
			response.StatusDescription = "OK";
			response.ContentLength64 = fs.Length;
			response.ContentType = type;

			if(download)
			{
				// Makes browsers save the response as a file named after the last part of the
				// path.
				response.AddHeader("Content-disposition", string.Format("attachment; filename={0}", Path.GetFileName(path)));			
			}

			// Streams the file in 64 KB chunks, with the length header already taken from the file
			// size; Sleep(0) yields the thread between chunks.
			var buffer = new byte[64 * 1024];
			int read;
			while ((read = fs.Read(buffer, 0, buffer.Length)) > 0)
			{
				System.Threading.Thread.Sleep(0);
				response.OutputStream.Write(buffer, 0, read);
			}
		}
	}
}

namespace CUDLR {
	public class RequestContext {
		public HttpListenerContext context;
		public Match match;		
		public bool pass;
		public string path;
		public int currentRoute;

		public RequestContext(HttpListenerContext ctx) {
			this.context = ctx;
			this.match = null;
			this.pass = false;
			// Percent escapes are decoded, so /my%20log.txt becomes /my log.txt.
			this.path = WWW.UnEscapeURL(context.Request.Url.AbsolutePath);
			if(this.path == "/") {
				this.path = "/index.html";
			}
			this.currentRoute = 0;
		}

		public HttpListenerRequest Request {
			get {
				return this.context.Request;
			}
		}

		public HttpListenerResponse Response {
			get {
				return this.context.Response;
			}
		}
	}
}
