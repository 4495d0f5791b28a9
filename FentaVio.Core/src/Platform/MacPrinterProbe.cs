/*
 * Returns a fixed negative printer-redirection result without querying anything.
 */
using FentaVio.Core.Abstractions;

namespace FentaVio.Core.Platform;

public sealed class MacPrinterProbe : IPrinterRedirectionProbe
{
    public Task<PrinterRedirection> ReadAsync(CancellationToken ct)
        => Task.FromResult(new PrinterRedirection(false, false, 0));
}
