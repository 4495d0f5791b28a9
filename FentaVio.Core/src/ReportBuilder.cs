/*
 * Formats a snapshot as a plain-text report: a header with its time and overall severity, a blank
 * line, then one line per result in snapshot order. Known keys get a Hungarian label from a fixed
 * table, while unknown keys print as they are.
 */
using FentaVio.Core.Model;

namespace FentaVio.Core;

public static class ReportBuilder
{
    /// <summary>
    /// Lookups use the check's Key with the default ordinal, case-sensitive comparison.
    /// </summary>
    private static readonly Dictionary<string, string> Labels = new()
    {
        ["service"]="Szolgáltatás",["internet"]="Internet",["latency"]="Késleltetés",["speed"]="Sebesség",
        ["dns"]="DNS",["system"]="CPU / RAM",["printer"]="Nyomtató-átirányítás",["os"]="Operációs rendszer",["connection"]="Kapcsolat",
    };
    private static readonly Dictionary<Severity, string> Overall = new()
    {
        [Severity.Ok] = "Minden rendben", [Severity.Warning] = "Figyelmeztetés", [Severity.Error] = "Hiba", [Severity.Unavailable] = "Nem elérhető",
    };

    public static string Build(StatusSnapshot snap)
    {
        var sb = new System.Text.StringBuilder();
        sb.AppendLine("=== Calriria diagnosztika ===");
        sb.AppendLine($"Időpont: {snap.TakenAt:yyyy-MM-dd HH:mm:ss}");
        sb.AppendLine($"Összesített állapot: {Overall[snap.Overall]}");
        sb.AppendLine();
        foreach (var r in snap.Results)
        {
            var label = Labels.TryGetValue(r.Key, out var l) ? l : r.Key;
            var line = $"{label}: {r.DisplayValue}";
            // A non-blank detail is appended in parentheses: key "dns", display "OK", detail "12
            // ms" gives "DNS: OK (12 ms)".
            if (!string.IsNullOrWhiteSpace(r.Detail)) line += $" ({r.Detail})";
            sb.AppendLine(line);
        }
        return sb.ToString();
    }
}
