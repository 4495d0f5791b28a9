/*
 * Synchronously returns operating system details as an OsInfo name and detail pair.
 */
namespace FentaVio.Core.Abstractions;

public interface IOsInfoProvider
{
    OsInfo Get();
}
