// Stand-in for the servers that FentaVio calls: the login page of login.remote-workplace.example,
// the connectivity probe of www.msftconnecttest.com and the diagnostics backend at
// api.diag-backend.example/speedtest/ (speed test and geo). Serves them on 127.0.0.1 only.
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.AspNetCore.Connections;

var builder = WebApplication.CreateBuilder(args);
// A tanúsítvány mappáját a stubs/start-backend adja át: --CertDir <mappa>.
var certDir = builder.Configuration["CertDir"] ?? throw new InvalidOperationException("--CertDir hiányzik");
var cert = X509Certificate2.CreateFromPemFile(Path.Combine(certDir, "cert.pem"), Path.Combine(certDir, "key.pem"));

// Címtartomány → ország, a program mellett álló adatfájlból.
var ranges = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "geo-ranges.csv"))
    .Where(l => l.Length > 0 && !l.StartsWith('#'))
    .Select(l => l.Split(','))
    .Select(p => (Network: IPNetwork.Parse(p[0]), Country: p[1], Code: p[2]))
    .ToList();

builder.WebHost.ConfigureKestrel(k =>
{
    k.Listen(IPAddress.Loopback, 80);
    k.Listen(IPAddress.Loopback, 443, l => l.UseHttps(cert));
    // RDP port: accepts the connection and closes it at once.
    k.Listen(IPAddress.Loopback, 3389, l => l.Run(_ => Task.CompletedTask));
});
var app = builder.Build();

app.MapGet("/", () => "Calriria login (stand-in)");
app.MapGet("/connecttest.txt", () => "Connect test (stand-in)");

var speed = app.MapGroup("/speedtest");
speed.MapGet("/download-url", (HttpRequest req) => new { url = $"{req.Scheme}://{req.Host}/speedtest/download" });
speed.MapGet("/download", () => Results.Bytes(RandomNumberGenerator.GetBytes(8 * 1024 * 1024), "application/octet-stream"));
speed.MapGet("/upload-url", (HttpRequest req) => new { url = $"{req.Scheme}://{req.Host}/speedtest/upload" });
speed.MapPut("/upload", async (HttpRequest req) =>
{
    await req.Body.CopyToAsync(Stream.Null);
    return Results.Ok();
});
speed.MapGet("/geo", (HttpContext ctx) =>
{
    var ip = ctx.Connection.RemoteIpAddress!;
    if (ip.IsIPv4MappedToIPv6) ip = ip.MapToIPv4();
    var row = ranges.FirstOrDefault(r => r.Network.Contains(ip));
    return row.Country is null
        ? Results.Json(new { ip = ip.ToString() })
        : Results.Json(new { ip = ip.ToString(), country = row.Country, countryCode = row.Code });
});

app.Run();
