/*
 * Asynchronously looks up public address information; the nullable result allows no answer.
 */
namespace FentaVio.Core.Abstractions;

public interface IPublicIpProvider
{
    Task<PublicIpInfo?> GetAsync(CancellationToken ct);
}
