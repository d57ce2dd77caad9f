// Stand-in for the game's gift-code server (not its code): listens on 127.0.0.1 at the port given
// first on the command line; the other arguments are the codes it knows. A POST with the form
// fields code and channel answers 210001 for a known code the first time, 210002 for a code
// already used, 210003 for a code it does not know.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace GiftServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			HashSet<string> codes = new HashSet<string>(args[1..]), used = new HashSet<string>();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
			listener.Start();
			Console.WriteLine("gift server on http://127.0.0.1:" + args[0] + "/ with " + codes.Count + " codes");
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				string code = Field(new StreamReader(context.Request.InputStream).ReadToEnd(), "code");
				string answer = !codes.Contains(code) ? "210003" : used.Add(code) ? "210001" : "210002";
				Console.WriteLine("code " + code + ": " + answer);
				byte[] body = Encoding.UTF8.GetBytes(answer);
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		// The value of one field of an application/x-www-form-urlencoded body.
		static string Field(string form, string name)
		{
			foreach (string pair in form.Split('&'))
			{
				string[] parts = pair.Split('=', 2);
				if (parts.Length == 2 && WebUtility.UrlDecode(parts[0]) == name) return WebUtility.UrlDecode(parts[1]);
			}
			return string.Empty;
		}
	}
}
