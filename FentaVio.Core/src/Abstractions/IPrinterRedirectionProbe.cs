/*
 * Asynchronously reads the session's printer redirection state as a PrinterRedirection record.
 */
namespace FentaVio.Core.Abstractions;

public interface IPrinterRedirectionProbe
{
    Task<PrinterRedirection> ReadAsync(CancellationToken ct);
}
