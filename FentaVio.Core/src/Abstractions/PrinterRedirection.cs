namespace FentaVio.Core.Abstractions;

/// <summary>
/// Whether the remote (RDP) session is exposing the client's local printers,
/// i.e. the RDP client has Printer Redirection enabled.
/// </summary>
public sealed record PrinterRedirection(bool Supported, bool Active, int RedirectedCount);
