/*
 * Tries a TCP connection to a host and port within a time limit and reports whether it opened,
 * plus elapsed time. Refusal, timeout, cancellation or any other exception all give failure.
 */
using System.Diagnostics;
using System.Net.Sockets;
using FentaVio.Core.Abstractions;

namespace FentaVio.Core.Platform;

public sealed class TcpProbe : ITcpProbe
{
    public async Task<TcpProbeResult> ConnectAsync(string host, int port, TimeSpan timeout, CancellationToken ct)
    {
        var sw = Stopwatch.StartNew();
        try
        {
            // The client is disposed on leaving the method, so a successful connection is closed
            // at once; only reachability is measured.
            using var client = new TcpClient();
            //összekapcsolódjuk a felhasználó lemondásával és a csatlakozási időkorlattal
            using var cts = CancellationTokenSource.CreateLinkedTokenSource(ct);
            // The linked source cancels when either the caller's token fires or the timeout
            // passes, whichever comes first.
            cts.CancelAfter(timeout);
            await client.ConnectAsync(host, port, cts.Token);
            sw.Stop();
            return new TcpProbeResult(true, sw.Elapsed);
        }
        catch
        {
            sw.Stop();
            return new TcpProbeResult(false, sw.Elapsed);
        }
    }
}
