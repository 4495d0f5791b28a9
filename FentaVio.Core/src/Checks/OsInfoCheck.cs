/*
 * Wraps the OS provider's name and detail in a result that is always Ok. The provider call is
 * synchronous, so the result is returned through Task.FromResult. The detail serves as both the
 * subtitle and the tile subtitle.
 */
using FentaVio.Core.Abstractions;
using FentaVio.Core.Model;

namespace FentaVio.Core.Checks;

/// <summary>Operációs rendszer tesztpont.</summary>
public sealed class OsInfoCheck(IOsInfoProvider provider) : IDiagnosticCheck
{
    public string Key => "os";

    /// <inheritdoc />
    public Task<CheckResult> RunAsync(CancellationToken ct)
    {
        var os = provider.Get();
        var raw = new Dictionary<string, string>
        {
            ["os_name"] = os.Name,
            ["os_detail"] = os.Detail,
            // Csempe-utóirat: a rendszer részletei.
            ["tile_sub"] = os.Detail,
        };
        return Task.FromResult(new CheckResult(Key, Severity.Ok, os.Name, os.Detail, raw));
    }
}
