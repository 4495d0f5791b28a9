namespace FentaVio.Core;

/// <summary>Performance thresholds. Both latency and speed use GREEN / YELLOW / RED.</summary>
internal static class Thresholds
{
    /// <summary>Latency below this is good (GREEN).</summary>
    public const double LatencyOkMs = 60;

    /// <summary>Latency at or above this is bad (RED); in between is WARN (YELLOW).</summary>
    public const double LatencyWarnMs = 150;

    /// <summary>Host CPU / memory use below this is good (GREEN).</summary>
    public const double SystemOkPercent = 85;

    /// <summary>Host CPU / memory use below this is WARN (YELLOW); at or above is bad (RED).</summary>
    public const double SystemWarnPercent = 95;

    /// <summary>Speed at or above this is good (GREEN).</summary>
    public const double SpeedOkMbps = 25;

    /// <summary>Speed below this is bad (RED); between SpeedWarnMbps and SpeedOkMbps is WARN (YELLOW).</summary>
    public const double SpeedWarnMbps = 5;
}
