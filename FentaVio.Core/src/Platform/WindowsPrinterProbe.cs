/*
 * Counts installed printers whose name contains "redirected", ignoring case, and reports whether
 * any exist. The first argument is true on both paths, unlike the macOS probe; if enumeration
 * throws, the count falls back to zero.
 */
using System.Runtime.Versioning;
using FentaVio.Core.Abstractions;

namespace FentaVio.Core.Platform;

[SupportedOSPlatform("windows")]
public sealed class WindowsPrinterProbe : IPrinterRedirectionProbe
{
    public Task<PrinterRedirection> ReadAsync(CancellationToken ct)
    {
        try
        {
            var printers = System.Drawing.Printing.PrinterSettings.InstalledPrinters
                .Cast<string>().ToList();
            var sessionPrinters = printers.Count(p => p.Contains("redirected", StringComparison.OrdinalIgnoreCase));
            return Task.FromResult(new PrinterRedirection(true, sessionPrinters > 0, sessionPrinters));
        }
        catch
        {
            return Task.FromResult(new PrinterRedirection(true, false, 0));
        }
    }
}
