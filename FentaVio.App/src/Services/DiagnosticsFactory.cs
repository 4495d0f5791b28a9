/*
 * Builds the diagnostic service and the speed check from concrete probes, picking the printer
 * probe by operating system. The check list is passed on in array order, and the caller gets the
 * two objects back as a tuple.
 */
using System.Net.Http;
using System.Runtime.InteropServices;
using FentaVio.Core;
using FentaVio.Core.Abstractions;
using FentaVio.Core.Checks;
using FentaVio.Core.Platform;
using FentaVio.Core.SpeedTest;

namespace FentaVio.App.Services;

/// <summary>Összerakja a DiagnosticsService-t a platform-konkrét implementációkkal.</summary>
public static class DiagnosticsFactory
{
    public static (DiagnosticsService Diagnostics, SpeedCheck Speed) Create(HttpClient http)
    {
        // Nyomtató-átirányítás: Windows-on a WindowsPrinterProbe, máshol a MacPrinterProbe.
        IPrinterRedirectionProbe printerProbe = RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
            ? new WindowsPrinterProbe()
            : new MacPrinterProbe();
        // Falls back to "1.0.0" when the assembly has no version.
        var appVersion = typeof(DiagnosticsFactory).Assembly.GetName().Version?.ToString() ?? "1.0.0";
        var httpProbe = new HttpProbe(http);
        var checks = new IDiagnosticCheck[]
        {
            new ServiceCheck(httpProbe), new InternetCheck(httpProbe), new LatencyCheck(new TcpProbe()),
            new DnsCheck(new DnsProbe()), new SystemLoadCheck(new SystemMetrics()),
            new PrinterRedirectionCheck(printerProbe),
            // OS pontos verzió + Calriria-kapcsolat.
            new OsInfoCheck(new OsInfoProvider()),
            new ConnectionInfoCheck(new GeoIpProvider(http, "https://api.diag-backend.example/speedtest/"),
                                    Environment.MachineName, appVersion),
        };
        // The speed test gets its own client with a 60-second timeout instead of the shared one.
        var speedHttp = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        var speed = new SpeedCheck(new SpeedTestClient(speedHttp, "https://api.diag-backend.example/speedtest/"));
        // The speed check is not in the check array, so the service's runs never include it; it
        // must be started separately.
        return (new DiagnosticsService(checks, new SystemClock()), speed);
    }
}
