/*
 * Runs every registered diagnostic check concurrently and packs their results into one timestamped
 * snapshot. A check that throws, including on cancellation, does not abort the run; it becomes an
 * Error result under its own key.
 */
using FentaVio.Core.Abstractions;
using FentaVio.Core.Checks;
using FentaVio.Core.Model;

namespace FentaVio.Core;

public sealed class DiagnosticsService
{
    private readonly IReadOnlyList<IDiagnosticCheck> _checks;
    private readonly IClock _clock;

    public DiagnosticsService(IEnumerable<IDiagnosticCheck> checks, IClock clock)
    {
        _clock = clock;
        _checks = checks.ToList();
    }

    public async Task<StatusSnapshot> RunAllAsync(CancellationToken ct = default)
    {
        var tasks = _checks.Select(async c =>
        {
            try { return await c.RunAsync(ct); }
            catch (Exception ex) { return new CheckResult(c.Key, Severity.Error, "Belső hiba", ex.Message); }
        });
        // Results keep the order of the check list, and the clock is read only after the slowest
        // check ends.
        var results = await Task.WhenAll(tasks);
        return new StatusSnapshot(results, _clock.Now);
    }
}
