/*
 * Replacement for the update service and stand-in for the licence server, neither of which can be
 * had here. Serves SOAP 1.1 document/literal wrapped requests on an HttpListener prefix until it
 * is stopped: run it with the prefix as its argument, or Start and Stop it in-process.
 * - /AutoUpdate/GeoStudio.asmx, the update service: answers the five update operations from
 *   releases.txt (version, tab, notes) and news.txt (version, tab, text) in its data folder.
 * - /licsvr.asmx, the licence server stand-in: refuses every request with a SOAP fault. It never
 *   answers with licence data.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

public class UpdateServer
{
    static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    static readonly XNamespace Service = "http://pelroto.com/webservices/";

    readonly string dataFolder_;
    readonly HttpListener listener_ = new HttpListener();

    public UpdateServer(string dataFolder)
    {
        dataFolder_ = dataFolder;
    }

    static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: UpdateServer <prefix>, for example http://127.0.0.1:8085/");
            return 1;
        }
        new UpdateServer(AppDomain.CurrentDomain.BaseDirectory).Start(args[0]);
        Console.WriteLine("serving on " + args[0]);
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    public void Start(string prefix)
    {
        listener_.Prefixes.Add(prefix);
        listener_.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener_.Close();
    }

    void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener_.GetContext();
            }
            catch (Exception)
            {
                return; // stopped
            }
            Answer(context);
        }
    }

    void Answer(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;
        XElement body;
        if (path == "/licsvr.asmx")
            body = Fault("Server", "The licence server refuses this request.");
        else if (path == "/AutoUpdate/GeoStudio.asmx")
        {
            try
            {
                XElement request = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                string op = request.Name.LocalName;
                body = new XElement(Service + (op + "Response"), new XElement(Service + (op + "Result"), Call(op, request)));
            }
            catch (Exception e)
            {
                body = Fault("Client", e.Message);
            }
        }
        else
        {
            context.Response.StatusCode = 404;
            context.Response.Close();
            return;
        }

        var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body));
        byte[] reply = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
        context.Response.StatusCode = body.Name == Soap + "Fault" ? 500 : 200;
        context.Response.ContentType = "text/xml; charset=utf-8";
        context.Response.ContentLength64 = reply.Length;
        context.Response.OutputStream.Write(reply, 0, reply.Length);
        context.Response.Close();
    }

    // The detail element marks a fault of the body, not of a header.
    static XElement Fault(string code, string message)
    {
        return new XElement(Soap + "Fault", new XElement("faultcode", "soap:" + code), new XElement("faultstring", message), new XElement("detail"));
    }

    static readonly string[] Operations = { "GetLatestVersion", "GetLatestVersion2", "GetLatestVersionInfo", "GetLatestVersionInfo2", "GetOnlineNews" };

    string Call(string op, XElement request)
    {
        if (!Operations.Contains(op))
            throw new ArgumentException("Unknown operation " + op + ".");
        Version current = VersionArgument(request, "CurrentVersion");
        // The three-argument operations end in 2 and also carry InstalledVersion.
        Version installed = op.EndsWith("2") ? VersionArgument(request, "InstalledVersion") : null;
        var latest = Read("releases.txt").OrderBy(r => r.Item1).Last();
        if (op == "GetOnlineNews")
            return string.Join("\n", Read("news.txt").Where(n => n.Item1 >= current).Select(n => n.Item2));
        if (op.StartsWith("GetLatestVersionInfo"))
            return latest.Item1 > current && (installed == null || latest.Item1 > installed) ? latest.Item2 : "";
        return latest.Item1.ToString();
    }

    static Version VersionArgument(XElement request, string name)
    {
        XElement e = request.Element(request.Name.Namespace + name);
        Version version;
        if (e == null || !Version.TryParse(e.Value, out version))
            throw new ArgumentException(name + " is not a version: '" + (e == null ? "" : e.Value) + "'.");
        return version;
    }

    // The lines of a data file as (version, text), in file order.
    Tuple<Version, string>[] Read(string file)
    {
        return File.ReadAllLines(Path.Combine(dataFolder_, file))
            .Where(line => line.Trim().Length > 0)
            .Select(line => line.Split(new[] { '\t' }, 2))
            .Select(f => Tuple.Create(Version.Parse(f[0]), f.Length > 1 ? f[1] : ""))
            .ToArray();
    }
}
