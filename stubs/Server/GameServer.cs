// Stand-in for the game's server (http://server.example/): highscores and the Twitter feed over plain HTTP/1.1 on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace KingOfMaine.Server
{
    public class GameServer
    {
        private class Entry
        {
            public int Score;
            public string Name;
            public string Email;
            public string Level;
            public string IpAddress;
            public DateTime Time;
        }

        private readonly TcpListener listener;
        private readonly List<Entry> entries = new List<Entry>();
        private static readonly Dictionary<string, double> periods = new Dictionary<string, double>
        {
            { "/Highscores/AllTime.php", double.MaxValue }, { "/Highscores/Month.php", 30 },
            { "/Highscores/Week.php", 7 }, { "/Highscores/Day.php", 1 }
        };

        public GameServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Start()
        {
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    string[] requestLine = ReadLine(stream).Split(' ');
                    int length = 0;
                    string line;
                    while ((line = ReadLine(stream)).Length > 0)
                    {
                        int colon = line.IndexOf(':');
                        if (colon > 0 && line.Substring(0, colon).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                        {
                            length = int.Parse(line.Substring(colon + 1).Trim());
                        }
                    }
                    byte[] body = new byte[length];
                    stream.ReadExactly(body, 0, length);
                    string target = requestLine.Length > 1 ? requestLine[1] : "/";
                    string path = new Uri(new Uri("http://server.example/"), target).AbsolutePath;
                    string ip = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
                    int status = 200;
                    string text = Handle(requestLine[0], path, Encoding.UTF8.GetString(body), ip, ref status);
                    byte[] content = Encoding.UTF8.GetBytes(text);
                    string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: "
                        + (text.StartsWith("{") ? "application/json" : "text/plain") + "; charset=utf-8\r\nContent-Length: "
                        + content.Length + "\r\nConnection: close\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(head));
                    stream.Write(content);
                }
                catch (Exception)
                {
                }
            }
        }

        private string Handle(string method, string path, string body, string ip, ref int status)
        {
            if (method == "POST" && path == "/addHighscore.php")
            {
                Dictionary<string, string> form = new Dictionary<string, string>();
                foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] kv = pair.Split('=', 2);
                    form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
                }
                int score;
                int.TryParse(form.GetValueOrDefault("score"), out score);
                lock (entries)
                {
                    entries.Add(new Entry
                    {
                        Score = score,
                        Email = form.GetValueOrDefault("email"),
                        Level = form.GetValueOrDefault("level"),
                        Name = form.GetValueOrDefault("name"),
                        IpAddress = ip,
                        Time = DateTime.UtcNow
                    });
                }
                return "Score added";
            }
            if (method == "GET" && path == "/twitter.php")
            {
                return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "tweets.json"));
            }
            if (method == "GET" && periods.ContainsKey(path))
            {
                DateTime now = DateTime.UtcNow;
                lock (entries)
                {
                    var scores = entries.Where(e => (now - e.Time).TotalDays <= periods[path])
                        .OrderByDescending(e => e.Score)
                        .Select(e => new { score = e.Score, name = e.Name, email = e.Email, ipaddress = e.IpAddress });
                    return JsonSerializer.Serialize(new { scores = scores.ToList() });
                }
            }
            status = 404;
            return "Not found";
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r')
                {
                    line.Append((char)b);
                }
            }
            return line.ToString();
        }
    }
}
