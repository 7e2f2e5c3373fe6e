/*
 * Runs the SOAP clients against UpdateServer on loopback, with one server per test class through
 * IClassFixture. The data files are written to a fresh temporary folder. The tests check that the
 * highest version is chosen in numeric order, that version info comes back only when it is newer,
 * how news is filtered and ordered, and that server faults reach the caller as SoapException.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Web.Services.Protocols;
using AutoUpdate.WebSvcAutoUpdate;
using AutoUpdate.WebSvcLicSvr;
using Xunit;

// Starts the update server replacement on a free loopback port, with the tests' own data.
public class ServerFixture : IDisposable
{
    public readonly string Prefix;
    readonly UpdateServer server_;

    public ServerFixture()
    {
        // A new GUID folder for each fixture keeps runs from sharing data files.
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        // The lines are listed out of order, with 3.10 beside 3.9. Version compares numerically,
        // so 3.10 must win where string order would pick 3.9.
        File.WriteAllText(Path.Combine(folder, "releases.txt"), "3.1\tOld.\n3.10\tNewest.\n3.9\tMiddle.\n");
        File.WriteAllText(Path.Combine(folder, "news.txt"), "3.9\tnine\n3.1\tone\n3.10\tten\n");
        // Port 0 makes the system choose a free port. The probe is stopped so that HttpListener
        // can take that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        server_ = new UpdateServer(folder);
        server_.Start(Prefix);
    }

    public void Dispose()
    {
        // Closing the listener makes GetContext throw, which ends the server's loop.
        server_.Stop();
    }
}

public class UpdateServiceTests : IClassFixture<ServerFixture>
{
    readonly GeoStudio update_ = new GeoStudio();
    readonly LicSvr licSvr_ = new LicSvr();

    public UpdateServiceTests(ServerFixture server)
    {
        // These paths must match the exact strings the server compares against.
        update_.Url = server.Prefix + "AutoUpdate/GeoStudio.asmx";
        licSvr_.Url = server.Prefix + "licsvr.asmx";
    }

    [Fact]
    public void LatestVersionIsTheHighestListed()
    {
        Assert.Equal("3.10", update_.GetLatestVersion("3.1"));
        Assert.Equal("3.10", update_.GetLatestVersion("3.1", "3.1", "SN"));
        Assert.Equal("3.10", update_.EndGetLatestVersion1(update_.BeginGetLatestVersion1("3.1", null, null)));
        Assert.Equal("3.10", update_.EndGetLatestVersion(update_.BeginGetLatestVersion("3.1", "3.1", "SN", null, null)));
        // "three" fails Version.TryParse, so the server answers 500 with a fault. The client
        // raises it as a SoapException that carries the faultstring.
        var fault = Assert.Throws<SoapException>(() => update_.GetLatestVersion("three"));
        Assert.Contains("CurrentVersion is not a version", fault.Message);
    }

    [Fact]
    public void LatestVersionInfoOnlyWhenNewer()
    {
        Assert.Equal("Newest.", update_.GetLatestVersionInfo("3.9"));
        // When current equals the latest version, 3.10, the info is empty.
        Assert.Equal("", update_.GetLatestVersionInfo("3.10"));
        Assert.Equal("Newest.", update_.EndGetLatestVersionInfo1(update_.BeginGetLatestVersionInfo1("3.9", null, null)));
        // The three-argument form also weighs the installed version.
        Assert.Equal("Newest.", update_.GetLatestVersionInfo("3.1", "3.9", "SN"));
        // Installed 3.10 is not below the latest, so the answer is empty even though current 3.1
        // is older.
        Assert.Equal("", update_.EndGetLatestVersionInfo(update_.BeginGetLatestVersionInfo("3.1", "3.10", "SN", null, null)));
    }

    [Fact]
    public void OnlineNewsAtOrAboveCurrentVersionInFileOrder()
    {
        // Only news at 3.9 or above is kept, in file order. From 3.1 all three lines qualify,
        // giving nine, one, ten.
        Assert.Equal("nine\nten", update_.GetOnlineNews("3.9", "SN"));
        Assert.Equal("nine\none\nten", update_.EndGetOnlineNews(update_.BeginGetOnlineNews("3.1", "SN", null, null)));
    }

    [Fact]
    public void LicenceServerRefusesEveryCall()
    {
        // Every path to licsvr.asmx is answered with a fault whose message contains "refuses".
        Action[] calls =
        {
            () => licSvr_.GetCustomerGuidFromHostId("host"),
            () => licSvr_.ReloadDatabase(),
            () => licSvr_.EndGetLicensesFromHostIds(licSvr_.BeginGetLicensesFromHostIds(new[] { "host" }, null, null)),
        };
        foreach (Action call in calls)
            Assert.Contains("refuses", Assert.Throws<SoapException>(call).Message);
    }
}
