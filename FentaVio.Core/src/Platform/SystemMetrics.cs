/*
 * Estimates system-wide CPU and memory load as percentages clamped to 0–100. CPU is the summed
 * processor time of readable processes sampled 200 ms apart, divided by wall time times core
 * count; memory is the GC's load over available bytes, or 0 when that total is unknown.
 */
using System.Diagnostics;
using FentaVio.Core.Abstractions;

namespace FentaVio.Core.Platform;

public sealed class SystemMetrics : ISystemMetrics
{
    public async Task<SystemLoad> ReadAsync(CancellationToken ct)
    {
        var t0 = DateTime.UtcNow;
        var cpu0 = TotalProcessorTime();
        await Task.Delay(200, ct);
        var cpu1 = TotalProcessorTime();
        var t1 = DateTime.UtcNow;
        var elapsedMs = (t1 - t0).TotalMilliseconds;
        // Example: 8 cores, 200 ms elapsed and 400 ms of CPU time gained gives 400 / 1600 × 100 =
        // 25%. The difference can go negative if a process exits between samples, which the clamp
        // absorbs.
        var cpuPercent = Math.Clamp((cpu1 - cpu0).TotalMilliseconds / (Environment.ProcessorCount * elapsedMs) * 100.0, 0, 100);

        var gc = GC.GetGCMemoryInfo();
        var ramPercent = gc.TotalAvailableMemoryBytes <= 0
            ? 0
            : Math.Clamp(100.0 * gc.MemoryLoadBytes / gc.TotalAvailableMemoryBytes, 0, 100);

        return new SystemLoad(cpuPercent, ramPercent);
    }

    private static TimeSpan TotalProcessorTime()
    {
        var total = TimeSpan.Zero;
        // Each Process object is disposed whether or not its time could be read.
        foreach (var p in Process.GetProcesses())
        {
            try { total += p.TotalProcessorTime; }
            catch { /* a processzek egy része nem lekérdezhető */ }
            finally { p.Dispose(); }
        }
        return total;
    }
}
