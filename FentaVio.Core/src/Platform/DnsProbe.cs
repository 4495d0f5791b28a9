/*
 * Times one DNS lookup of a host. Success needs at least one address; any exception, cancellation
 * included, gives failure with zero addresses, and elapsed time is reported on both paths.
 */
using System.Diagnostics;
using System.Net;
using FentaVio.Core.Abstractions;

namespace FentaVio.Core.Platform;

public sealed class DnsProbe : IDnsProbe
{
    public async Task<DnsProbeResult> ResolveAsync(string host, CancellationToken ct)
    {
        var sw = Stopwatch.StartNew();
        try
        {
            var addrs = await Dns.GetHostAddressesAsync(host, ct);
            sw.Stop();
            return new DnsProbeResult(addrs.Length > 0, sw.Elapsed, addrs.Length);
        }
        catch
        {
            sw.Stop();
            return new DnsProbeResult(false, sw.Elapsed, 0);
        }
    }
}
