// Stand-in for the converter web service that WebServiceClient, UpdateChecker and the page viewers talk to.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace WebServiceStandIn
{
    public class Server
    {
        const string ClientId = "YOUR_CLIENT_ID", SigningKey = "YOUR_SIGNING_KEY";
        const string BadLogin = "The user name or password is incorrect.";
        static readonly string[] StaticFolders = { "images", "pages", "tips", "docs", "updates" };

        HttpListener listener;
        readonly object gate = new object();
        readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        readonly List<byte[]> documents = new List<byte[]>();

        public string BaseAddress { get; private set; }
        public string DataFolder { get; private set; }
        public byte[] LastUpload { get; private set; }

        public Server()
        {
            DataFolder = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "data");
        }

        public void Start(int port)
        {
            BaseAddress = "http://127.0.0.1:" + port + "/";
            listener = new HttpListener();
            listener.Prefixes.Add(BaseAddress);
            listener.Start();
            HttpListener l = listener;
            new Thread(() =>
            {
                while (listener == l)
                {
                    try
                    {
                        HttpListenerContext c = l.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => Handle(c));
                    }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            HttpListener l = listener;
            listener = null;
            if (l != null) l.Close();
        }

        public static void Main(string[] args)
        {
            Server server = new Server();
            server.Start(args.Length > 0 ? int.Parse(args[0]) : 8731);
            Console.WriteLine(server.BaseAddress);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
            stop.WaitOne();
            server.Stop();
        }

        void Handle(HttpListenerContext c)
        {
            HttpListenerResponse res = c.Response;
            try
            {
                string raw = c.Request.RawUrl, path = raw.Split('?')[0].TrimStart('/');
                string[] parts = path.Split('/');
                if (parts[0] == "service" && parts.Length > 1)
                {
                    string key = c.Request.HttpMethod == "POST" && parts[1] == "login" ? "POST" : "apisecret";
                    Dictionary<string, string> query = new Dictionary<string, string>();
                    if (!SignatureValid(raw, key, query))
                        Reply(res, 403, "<Error message=\"The signature is missing or wrong.\"/>");
                    else
                        Service(c, parts, query);
                }
                else if (parts[0] == "documents" && parts.Length == 2 && Document(parts[1]) != null)
                    Reply(res, 200, Document(parts[1]), "application/xml");
                else if (Array.IndexOf(StaticFolders, parts[0]) >= 0 && path.IndexOf("..") < 0 && File.Exists(Path.Combine(DataFolder, path)))
                    Reply(res, 200, StaticFile(path), path.EndsWith(".png") ? "image/png" : path.EndsWith(".html") ? "text/html" : "application/xml");
                else
                    Reply(res, 404, "<Error message=\"Not found: " + Escape(path) + "\"/>");
            }
            catch (Exception e)
            {
                try { Reply(res, 400, "<Error message=\"" + Escape(e.Message) + "\"/>"); } catch (Exception) { }
            }
        }

        void Service(HttpListenerContext c, string[] parts, Dictionary<string, string> query)
        {
            HttpListenerResponse res = c.Response;
            string user = SessionUser(c.Request.Headers["Cookie"]);
            string value;
            switch (parts[1])
            {
                case "configuration":
                case "layout":
                case "catalog":
                    Reply(res, 200, "<Response><Data>" + DataXml(parts[1] + ".xml").DocumentElement.OuterXml + "</Data></Response>");
                    return;
                case "normalize":
                    if (!query.TryGetValue("uri", out value)) throw new InvalidDataException("The uri is missing.");
                    Reply(res, 200, "<Response><Address>" + BaseAddress + "service/upload/" + Regex.Replace(value, "[^A-Za-z0-9]", "-") + "</Address></Response>");
                    return;
                case "login":
                    if (c.Request.HttpMethod == "POST")
                        SignIn(res, query);
                    else if (user == null)
                        Reply(res, 200, "<User/>");
                    else
                    {
                        XmlElement u = User("id", user, null);
                        Reply(res, 200, "<User><UserId>" + user + "</UserId><UserName>" + Escape(u.GetAttribute("displayName")) + "</UserName></User>");
                    }
                    return;
                case "upload":
                    if (c.Request.HttpMethod != "POST") break;
                    if (user == null) throw new InvalidOperationException("Please sign in before uploading.");
                    byte[] drawing = ReadUpload(c.Request);
                    int id;
                    lock (gate)
                    {
                        documents.Add(LastUpload = drawing);
                        id = documents.Count;
                    }
                    Reply(res, 200, "<Response><Redirect url=\"" + BaseAddress + "documents/" + id + "\"/></Response>");
                    return;
            }
            Reply(res, 404, "<Error message=\"Unknown service.\"/>");
        }

        void SignIn(HttpListenerResponse res, Dictionary<string, string> query)
        {
            string name, password;
            query.TryGetValue("name", out name);
            query.TryGetValue("password", out password);
            XmlElement u = string.IsNullOrEmpty(password) ? null : User("name", name, password);
            if (u == null)
            {
                Reply(res, 500, "<Faults><Fault><Code>Client</Code><Detail>Sign-in refused for '" + Escape(name) + "'.</Detail><Reason>" + BadLogin + "</Reason></Fault></Faults>");
                return;
            }
            string token = Guid.NewGuid().ToString("N");
            lock (gate) sessions[token] = u.GetAttribute("id");
            string cookie = "session=" + token + "; path=/";
            if (query.ContainsKey("expires"))
                cookie += "; expires=" + DateTime.UtcNow.AddMinutes(int.Parse(query["expires"])).ToString("R");
            res.AddHeader("Set-Cookie", cookie);
            Reply(res, 204, new byte[0], "application/xml");
        }

        byte[] ReadUpload(HttpListenerRequest req)
        {
            MemoryStream body = new MemoryStream();
            req.InputStream.CopyTo(body);
            Encoding latin1 = Encoding.GetEncoding(28591);
            string b = latin1.GetString(body.ToArray()), type = req.ContentType ?? "";
            int at = type.IndexOf("boundary="), s = -1, h = -1, e = -1;
            if (at >= 0) s = b.IndexOf("--" + type.Substring(at + 9) + "\r\n", StringComparison.Ordinal);
            if (s >= 0) h = b.IndexOf("\r\n\r\n", s, StringComparison.Ordinal);
            if (h >= 0) e = b.LastIndexOf("\r\n--" + type.Substring(at + 9) + "--", StringComparison.Ordinal);
            if (e < h + 4) throw new InvalidDataException("The multipart body could not be read.");
            byte[] file = latin1.GetBytes(b.Substring(h + 4, e - h - 4));
            if (!(req.Headers["Accept-Encoding"] ?? "").Contains("gzip")) return file;
            MemoryStream plain = new MemoryStream();
            try
            {
                using (GZipStream gz = new GZipStream(new MemoryStream(file), CompressionMode.Decompress)) gz.CopyTo(plain);
            }
            catch (Exception) { throw new InvalidDataException("The drawing is not gzip-compressed."); }
            return plain.ToArray();
        }

        bool SignatureValid(string raw, string key, Dictionary<string, string> query)
        {
            int q = raw.IndexOf('?');
            if (q < 0) return false;
            string path = raw.Substring(0, q), sign = key + "/" + path.Substring(path.LastIndexOf('/') + 1) + "/", signature = null;
            bool first = true;
            foreach (string pair in raw.Substring(q + 1).Split('&'))
            {
                int eq = pair.IndexOf('=');
                string k = eq < 0 ? pair : pair.Substring(0, eq), v = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
                if (k == "signature") { signature = v; continue; }
                sign += (first ? "" : "&") + k + "=" + v;
                first = false;
                query[k] = v;
            }
            string id;
            if (signature == null || !query.TryGetValue("apikey", out id) || id != ClientId) return false;
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(SigningKey)))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(sign))) == signature;
        }

        string SessionUser(string cookieHeader)
        {
            if (cookieHeader == null) return null;
            foreach (string c in cookieHeader.Split(';'))
            {
                int eq = c.IndexOf('=');
                if (eq < 0 || c.Substring(0, eq).Trim() != "session") continue;
                string user;
                lock (gate)
                    if (sessions.TryGetValue(c.Substring(eq + 1).Trim(), out user)) return user;
            }
            return null;
        }

        XmlElement User(string attribute, string value, string password)
        {
            foreach (XmlElement u in DataXml("users.xml").DocumentElement.SelectNodes("User"))
                if (u.GetAttribute(attribute) == value && (password == null || u.GetAttribute("password") == password)) return u;
            return null;
        }

        byte[] Document(string id)
        {
            int n;
            lock (gate) return int.TryParse(id, out n) && n >= 1 && n <= documents.Count ? documents[n - 1] : null;
        }

        byte[] StaticFile(string path)
        {
            byte[] data = File.ReadAllBytes(Path.Combine(DataFolder, path));
            return path.EndsWith(".png") ? data : Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(data).Replace("{base}", BaseAddress));
        }

        XmlDocument DataXml(string name)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Encoding.UTF8.GetString(StaticFile(name)));
            return doc;
        }

        static string Escape(string s)
        {
            return SecurityElement.Escape(s ?? "");
        }

        static void Reply(HttpListenerResponse res, int status, string xml)
        {
            Reply(res, status, Encoding.UTF8.GetBytes(xml), "application/xml");
        }

        static void Reply(HttpListenerResponse res, int status, byte[] body, string type)
        {
            res.StatusCode = status;
            res.ContentType = type;
            res.ContentLength64 = body.Length;
            res.OutputStream.Write(body, 0, body.Length);
            res.Close();
        }
    }
}
