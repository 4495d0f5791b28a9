/*
 * Builds a readable OS name and a detail line from runtime platform and version data. On Windows,
 * build 22000 or above is labeled Windows 11, so build 22631 on X64 gives "Windows 11" and "Build
 * 22631 · X64"; macOS shows major.minor and chip type; other systems fall back to the raw OS
 * description and architecture.
 */
using System.Runtime.InteropServices;
using FentaVio.Core.Abstractions;

namespace FentaVio.Core.Platform;

public sealed class OsInfoProvider : IOsInfoProvider
{
    public OsInfo Get()
    {
        var arch = RuntimeInformation.OSArchitecture;
        var v = Environment.OSVersion.Version;
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            var name = v.Build >= 22000 ? "Windows 11" : "Windows 10";
            return new OsInfo(name, $"Build {v.Build} · {arch}");
        }
        if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            var chip = arch == Architecture.Arm64 ? "Apple Silicon (Arm64)" : $"Intel ({arch})";
            return new OsInfo($"macOS {v.Major}.{v.Minor}", chip);
        }
        return new OsInfo(RuntimeInformation.OSDescription, $"{arch}");
    }
}
