// Stand-in for the game's server: listens on 127.0.0.1 only and answers GET /page.php?query with
// DIR/<page.php?query>.json where that file exists, else DIR/<page.php>.json, else 404 (nothing outside DIR);
// prints each request line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

/// <summary>
/// Serves requests on a background thread until stop closes the listener, which makes GetContext
/// throw and ends the loop; each raw URL is also added, under a lock, to requests.
/// </summary>
public class server
{
	public readonly List<string> requests = new List<string>();
	HttpListener listener;
	string pages;

	public static int Main(string[] args)
	{
		int port = 8080;
		string pages = "pages";
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
			if (args[i] == "--pages") pages = args[i + 1];
		}
		var s = new server();
		s.start(port, pages);
		Console.WriteLine("server stand-in on http://127.0.0.1:" + port + "/ with pages from " + pages);
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}

	public void start(int port, string pages)
	{
		this.pages = pages;
		listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(serve) { IsBackground = true }.Start();
	}

	public void stop()
	{
		listener.Close();
	}

	void serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }
			string raw = context.Request.RawUrl;
			string page = Uri.UnescapeDataString(raw.TrimStart('/'));
			lock (requests) requests.Add(raw);
			Console.WriteLine(context.Request.HttpMethod + " " + raw);
			string file = Path.Combine(pages, page + ".json");
			if (!File.Exists(file)) file = Path.Combine(pages, page.Split('?')[0] + ".json");
			bool found = File.Exists(file) && Path.GetFullPath(file).StartsWith(Path.GetFullPath(pages) + Path.DirectorySeparatorChar);
			byte[] body = Encoding.UTF8.GetBytes(found ? File.ReadAllText(file) : "not found");
			context.Response.StatusCode = found ? 200 : 404;
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}
}
