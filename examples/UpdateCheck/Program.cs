/*
 * Example of the AutoUpdate library: points the update client and the licence server client at
 * the given server and prints what each operation answers.
 * Usage: UpdateCheck <server prefix> <current version> [installed version] [last serial number]
 */
using System;
using AutoUpdate.WebSvcAutoUpdate;
using AutoUpdate.WebSvcLicSvr;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: UpdateCheck <server prefix> <current version> [installed version] [last serial number]");
            return 1;
        }
        string current = args[1];
        string installed = args.Length > 2 ? args[2] : current;
        string serial = args.Length > 3 ? args[3] : "";

        var update = new GeoStudio();
        update.Url = At(args[0], update.Url);
        var licSvr = new LicSvr();
        licSvr.Url = At(args[0], licSvr.Url);

        Print("latest version", () => update.GetLatestVersion(current));
        Print("latest version (current, installed, serial)", () => update.GetLatestVersion(current, installed, serial));
        Print("latest version info", () => update.GetLatestVersionInfo(current));
        Print("latest version info (current, installed, serial)", () => update.GetLatestVersionInfo(current, installed, serial));
        Print("online news", () => update.GetOnlineNews(current, serial));
        Print("latest version (Begin/End)", () => update.EndGetLatestVersion1(update.BeginGetLatestVersion1(current, null, null)));
        Print("licences for " + Environment.MachineName,
            () => licSvr.GetLicensesFromHostIds(new[] { Environment.MachineName }).Length + " licence(s)");
        return 0;
    }

    // The client's default Url with its scheme, host and port taken from the server prefix.
    static string At(string prefix, string url)
    {
        return new Uri(new Uri(prefix), new Uri(url).AbsolutePath).ToString();
    }

    static void Print(string what, Func<string> call)
    {
        try
        {
            Console.WriteLine(what + ": " + call());
        }
        catch (Exception e)
        {
            Console.WriteLine(what + ": fault: " + e.Message);
        }
    }
}
