/*
 * Maps each severity to a hex color string; any unlisted value gets a shared default color.
 */
namespace FentaVio.Core.Model;

public static class SeverityColors
{
    public static string Hex(Severity s) => s switch
    {
        Severity.Ok => "#28a745",
        Severity.Warning => "#ffc107",
        Severity.Error => "#dc3545",
        _ => "#adb5bd",
    };
}
