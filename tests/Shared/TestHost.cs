// Shared by the test projects (each compiles this file, in the global namespace so every test namespace sees it).
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Reflection;

/// <summary>What the tests need of this machine to point a client at a stand-in.</summary>
internal static class TestHost
{
    /// <summary>A port of 127.0.0.1 that is free when asked.</summary>
    public static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    // Under Mono, System.Web (loaded by the SOAP clients) puts its own configuration system in place, which keeps one
    // read-only appSettings collection; the test puts that system in place first and writes the address into it.
    public static void SetAppSetting(string key, string value)
    {
        string appPath = System.Web.HttpRuntime.AppDomainAppVirtualPath;
        NameValueCollection settings = ConfigurationManager.AppSettings;
        FieldInfo readOnly = typeof(NameObjectCollectionBase).GetField("_readOnly", BindingFlags.NonPublic | BindingFlags.Instance);
        // test classes set their addresses at the same time: one opens and closes the collection at a time
        lock (settings)
        {
            readOnly.SetValue(settings, false);
            settings[key] = value;
            readOnly.SetValue(settings, true);
        }
    }
}
