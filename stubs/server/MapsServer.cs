// Stand-in for the game's maps server (maps.example) and logs server (logs.example). The game reaches it as
// its HTTP proxy (HTTP_PROXY), so requests name the origin in full and are routed by path alone. Uploaded
// levels are kept in <folder>/levels; the queries sent to /1.bmp are recorded in <folder>/1.bmp.log.
// Usage: MapsServer <port> [folder]; it listens on 127.0.0.1 only.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

public sealed class MapsServer : IDisposable {
	readonly TcpListener listener;
	readonly string levels, log;
	readonly object logLock = new object();

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	public MapsServer(int port, string folder) {
		levels = Path.Combine(folder, "levels");
		log = Path.Combine(folder, "1.bmp.log");
		Directory.CreateDirectory(levels);
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(Accept);
	}

	public static void Main(string[] args) {
		var server = new MapsServer(int.Parse(args[0]), args.Length > 1 ? args[1] : "maps-server-data");
		Console.WriteLine("Listening on 127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}

	public void Dispose() { listener.Stop(); }

	async Task Accept() {
		while (true) {
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); } catch (Exception) { return; }
			_ = Task.Run(() => Serve(client));
		}
	}

	// One request per connection. Bytes map one to one onto Latin-1 characters, so the request is cut up as a string.
	async Task Serve(TcpClient client) {
		using (client) using (NetworkStream stream = client.GetStream()) {
			string request = string.Empty;
			var chunk = new byte[65536];
			int end;
			while ((end = request.IndexOf("\r\n\r\n", StringComparison.Ordinal)) < 0 || request.Length < end + 4 + Length(request.Substring(0, end))) {
				int n = await stream.ReadAsync(chunk);
				if (n == 0) return;
				request += Encoding.Latin1.GetString(chunk, 0, n);
			}
			string head = request.Substring(0, end);
			(string status, string type, byte[] data) reply;
			try {
				reply = Answer(head, request.Substring(end + 4));
			} catch (Exception e) {
				reply = ("500 Internal Server Error", "text/plain", Encoding.UTF8.GetBytes(e.Message));
			}
			await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 " + reply.status + "\r\nContent-Type: " + reply.type +
				"\r\nContent-Length: " + reply.data.Length + "\r\nConnection: close\r\n\r\n"));
			await stream.WriteAsync(reply.data);
		}
	}

	static int Length(string head) {
		Match m = Regex.Match(head, @"\r\nContent-Length: *(\d+)", RegexOptions.IgnoreCase);
		return m.Success ? int.Parse(m.Groups[1].Value) : 0;
	}

	(string, string, byte[]) Answer(string head, string body) {
		var uri = new Uri(new Uri("http://localhost/"), head.Split(' ')[1]);
		string path = uri.AbsolutePath;
		if (path == "/zhunter/uploader_simple") return Upload(head, body);
		if (path == "/zhunter/zhunter_get.php") return ("200 OK", "text/plain", Encoding.UTF8.GetBytes(List()));
		if (path == "/1.bmp") {
			lock (logLock) File.AppendAllText(log, uri.Query.TrimStart('?') + "\n");
			return ("200 OK", "image/bmp", new byte[0]);
		}
		string file = Path.Combine(levels, Path.GetFileName(Uri.UnescapeDataString(path)));
		if (path.StartsWith("/zhunter/levels/") && File.Exists(file)) return ("200 OK", "text/plain", File.ReadAllBytes(file));
		return ("404 Not Found", "text/plain", Encoding.UTF8.GetBytes("Not found: " + path));
	}

	// Stores the form's file part (multipart/form-data) under its file name.
	(string, string, byte[]) Upload(string head, string body) {
		string boundary = Regex.Match(head, "boundary=\"?([^\"\r\n;]+)").Groups[1].Value;
		foreach (string part in body.Split("--" + boundary)) {
			int start = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
			Match name = Regex.Match(start < 0 ? string.Empty : part.Substring(0, start), "filename=\"?([^\";\r\n]+)");
			if (!name.Success) continue;
			string file = Path.GetFileName(name.Groups[1].Value);
			File.WriteAllBytes(Path.Combine(levels, file), Encoding.Latin1.GetBytes(part.Substring(start + 4, part.Length - start - 6)));
			return ("200 OK", "text/plain", Encoding.UTF8.GetBytes(file));
		}
		return ("400 Bad Request", "text/plain", Encoding.UTF8.GetBytes("No file part"));
	}

	// "id,id_user,description,path,region;" for each stored level, from its first line as
	// ServerMaps.local_add_line_1 writes it: keys and values alternate, so the values sit at odd indices.
	string List() {
		var list = new StringBuilder();
		foreach (string file in Directory.GetFiles(levels, "*.txt").OrderBy(f => f, StringComparer.Ordinal)) {
			string[] v = (File.ReadLines(file).FirstOrDefault() ?? string.Empty).Split(';');
			if (v.Length > 9) list.Append(v[1] + "," + v[3] + "," + v[5] + "," + v[7] + "," + v[9] + ";");
		}
		return list.ToString();
	}
}
