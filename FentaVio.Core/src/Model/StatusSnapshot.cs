using System.Collections.Generic;
using System.Linq;

namespace FentaVio.Core.Model;

/// <summary>Egy diagnosztikai kör összesített állapota.</summary>
public sealed record StatusSnapshot(IReadOnlyList<CheckResult> Results, DateTimeOffset TakenAt)
{
    /// <summary>A legrosszabb érdemi súlyosság; az <see cref="Severity.Unavailable"/> kimarad.</summary>
    public Severity Overall
    {
        get
        {
            // Unavailable results are dropped first so a platform-unsupported check never decides
            // the overall status.
            var considered = Results
                .Where(r => r.Severity != Severity.Unavailable)
                .Select(r => r.Severity)
                .ToList();
            // With nothing left the snapshot itself is Unavailable; otherwise the highest Severity
            // value wins, so enum order must run from best to worst.
            return considered.Count == 0 ? Severity.Unavailable : considered.Max();
        }
    }
}
