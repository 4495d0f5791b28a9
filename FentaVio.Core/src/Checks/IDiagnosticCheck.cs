using FentaVio.Core.Model;

namespace FentaVio.Core.Checks;

public interface IDiagnosticCheck
{
    /// <summary>
    /// Identifies the check and links its result to catalog text.
    /// </summary>
    string Key { get; }
    /// <summary>Does the actual work and returns its measured value (status + evidence + metric).
    /// Name/Explanation/ManualAdvice come from the definition/catalog, independent of this run.</summary>
    Task<CheckResult> RunAsync(CancellationToken ct);
}
