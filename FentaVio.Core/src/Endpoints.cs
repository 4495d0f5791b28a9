/*
 * Constant probe targets: service and speed test URLs, the bare service host, and HTTPS and RDP
 * ports.
 */
namespace FentaVio.Core;

/// <summary>
/// Probe targets.
/// </summary>
internal static class Endpoints
{
    public const string ServiceBase = "https://login.service.example/";

    /// <summary>
    /// Same host as in ServiceBase, without scheme or path, for probes that take a host.
    /// </summary>
    public const string ServiceHost = "login.service.example";

    /// <summary>Speed test endpoint.</summary>
    public const string SpeedTestApi = "https://api.service.example/speedtest/";

    public const int HttpsPort = 443;
    public const int RdpPort = 3389;
}
