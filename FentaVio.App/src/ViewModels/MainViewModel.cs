/*
 * Drives the main window: a timer re-runs every diagnostic check every 10 seconds, and each
 * finished run is turned into tiles and a coloured headline. Refresh and speed test share the
 * IsBusy flag, so only one of them runs at a time and a timer tick during a speed test is skipped.
 * The latest snapshot feeds the copy and save commands. The latest speed result is kept in a
 * separate field and added back to the tiles, because each refresh replaces the whole collection.
 */
using System.Collections.ObjectModel;
using Avalonia.Media;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using FentaVio.Core;
using FentaVio.Core.Checks;
using FentaVio.Core.Model;

namespace FentaVio.App.ViewModels;

public partial class MainViewModel : ObservableObject
{
    /// <summary>
    /// Ink and background pairs let the headline text stay readable: light ink is used only on the
    /// error colour.
    /// </summary>
    private static readonly IBrush DarkInkBrush = new SolidColorBrush(Color.Parse("#00352a"));   // sötét szöveg zöld/sárga/szürke háttéren
    private static readonly IBrush LightInkBrush = new SolidColorBrush(Color.Parse("#f8f9fa"));  // off-white szöveg piros háttéren
    /// <summary>
    /// Maps a result key to a tile title; a key with no entry is shown as the key itself.
    /// </summary>
    private static readonly Dictionary<string, string> Titles = new()
    {
        ["service"] = "Calriria",
        ["internet"] = "Internet",
        ["latency"] = "Késleltetés",
        ["speed"] = "Sebesség",
        ["dns"] = "DNS",
        ["system"] = "CPU / RAM",
        // Nyomtató-átirányítás
        ["printer"] = "Nyomtató",
        // OS verzió + Calriria-kapcsolat (OsInfoCheck/ConnectionInfoCheck adja)
        ["os"] = "Operációs rendszer",
        ["connection"] = "Kapcsolat",
    };

    private readonly DiagnosticsService _diag;
    private readonly SpeedCheck _speed;
    private readonly DispatcherTimer _timer;
    /// <summary>
    /// Stays null until the first refresh finishes, and copy and save refuse to run until then.
    /// </summary>
    private StatusSnapshot? _last;
    private CheckResult? _lastSpeed;

    [ObservableProperty] private ObservableCollection<TileViewModel> _tiles = new();
    [ObservableProperty] private string _heroText = "Ellenőrzés…";
    [ObservableProperty] private IBrush _heroBrush = new SolidColorBrush(Color.Parse("#adb5bd"));
    [ObservableProperty] private IBrush _heroInkBrush = DarkInkBrush;
    [ObservableProperty] private string _lastCheckedText = "";
    [ObservableProperty] private string _statusText = "";
    [ObservableProperty] private bool _isBusy;
    /// <summary>
    /// Kept in step with IsBusy by OnIsBusyChanged, which raises its change notification.
    /// </summary>
    public bool NotBusy => !IsBusy;

    /// <summary>
    /// The report text is handed to a subscriber to put on the clipboard; with no subscriber
    /// nothing is copied, yet the status still says it was.
    /// </summary>
    public event Action<string>? CopyRequested;

    public MainViewModel(DiagnosticsService diag, SpeedCheck speed)
    {
        _diag = diag;
        _speed = speed;

        _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(10) };
        // Exceptions from a timed refresh are swallowed so that a failing check cannot break the
        // timer loop.
        _timer.Tick += async (_, _) => { try { await RefreshAsync(); } catch { } };
        _timer.Start();
    }

    partial void OnIsBusyChanged(bool value) => OnPropertyChanged(nameof(NotBusy));

    [RelayCommand]
    public async Task RefreshAsync()
    {
        // A timer tick that arrives during a speed test or another refresh returns here and does
        // nothing.
        if (IsBusy) return;
        IsBusy = true;
        // There is no catch here, so a failing run propagates to the caller, and the finally still
        // clears the busy flag.
        try
        {
            var snap = await _diag.RunAllAsync();
            _last = snap;
            Render(snap);
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    public async Task RunSpeedTestAsync()
    {
        if (IsBusy) return;
        IsBusy = true;
        StatusText = "Sebességteszt fut…";
        try
        {
            // Runs without a cancellation token, so the test lasts until it finishes or the
            // client's timeout is reached.
            var r = await _speed.RunAsync(default);
            _lastSpeed = r;
            // Updates only the one tile; the result is also stored so that the next Render keeps
            // it.
            UpsertTile(r);
            StatusText = "Sebesség kész";
        }
        catch (Exception)
        {
            StatusText = "Sebességteszt sikertelen";
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    public void CopyReport()
    {
        try
        {
            if (_last is null) { StatusText = "Nincs elérhető diagnosztika a másoláshoz"; return; }
            var text = ReportBuilder.Build(_last);
            CopyRequested?.Invoke(text);
            StatusText = "Vágólapra másolva";
        }
        catch (Exception ex)
        {
            StatusText = "Másolás sikertelen: " + ex.Message;
        }
    }

    [RelayCommand]
    public async Task SaveReportAsync()
    {
        if (_last is null) { StatusText = "Nincs elérhető diagnosztika a mentéshez"; return; }
        try
        {
            var text = ReportBuilder.Build(_last);
            var dir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            // The name has minute resolution, so saving the same snapshot twice writes to one
            // file, which is overwritten.
            var path = System.IO.Path.Combine(dir, $"Calriria-diagnosztika-{_last.TakenAt:yyyyMMdd-HHmm}.txt");
            await System.IO.File.WriteAllTextAsync(path, text);
            StatusText = "Riport mentve: " + path;
        }
        catch (Exception ex)
        {
            StatusText = "Mentés sikertelen: " + ex.Message;
        }
    }

    private void Render(StatusSnapshot snap)
    {
        // The tile subtitle comes from the optional "tile_sub" entry in Raw; it is null when Raw
        // is null or the entry is missing.
        var tiles = snap.Results.Select(r => new TileViewModel(
            Titles.GetValueOrDefault(r.Key, r.Key), r.DisplayValue, r.Severity)
        {
            Key = r.Key,
            Sub = r.Raw is null ? null : (r.Raw.TryGetValue("tile_sub", out var sub) ? sub : null),
        }).ToList();
        // A legutóbbi sebességteszt a lekérdezéstől függetlenül megmarad,
        // de csak akkor kerül be, ha ezt az ellenőrzést most nem futtattuk le.
        if (_lastSpeed is not null && snap.Results.All(r => r.Key != _lastSpeed.Key))
        {
            var r = _lastSpeed;
            // The kept speed tile is appended after all the checks run now.
            tiles.Add(new TileViewModel(Titles.GetValueOrDefault(r.Key, r.Key), r.DisplayValue, r.Severity) { Key = r.Key, Sub = r.Raw is null ? null : (r.Raw.TryGetValue("tile_sub", out var sub) ? sub : null) });
        }
        // Replacing the collection, rather than editing it, raises one property change for the
        // whole tile list.
        Tiles = new ObservableCollection<TileViewModel>(tiles);

        HeroText = snap.Overall switch
        {
            Severity.Ok => "Minden rendben",
            Severity.Warning => "Figyelmeztetés — részletek lent",
            Severity.Error => "Kapcsolati hiba — nézd meg a jelölt csempét",
            _ => "Nem elérhető",
        };
        // Any severity that is not Ok, Warning or Error gets the same grey as the initial
        // headline.
        HeroBrush = new SolidColorBrush(Color.Parse(snap.Overall switch
        {
            Severity.Ok => "#00edae",
            Severity.Warning => "#ffc107",
            Severity.Error => "#dc3545",
            _ => "#adb5bd",
        }));
        HeroInkBrush = snap.Overall == Severity.Error ? LightInkBrush : DarkInkBrush;
        LastCheckedText = $"Utolsó ellenőrzés: {snap.TakenAt:HH:mm}";
    }

    private void UpsertTile(CheckResult r)
    {
        var tile = new TileViewModel(Titles.GetValueOrDefault(r.Key, r.Key), r.DisplayValue, r.Severity)
        {
            Key = r.Key,
            Sub = r.Raw is null ? null : (r.Raw.TryGetValue("tile_sub", out var sub) ? sub : null),
        };
        // Tiles are matched by key; a match is replaced at the same index so its position does not
        // change.
        var existing = Tiles.FirstOrDefault(t => t.Key == r.Key);
        if (existing is null) Tiles.Add(tile);
        else Tiles[Tiles.IndexOf(existing)] = tile;
    }
}

public sealed class TileViewModel
{
    /// <summary>
    /// Key starts empty and is meant to be set through its init accessor; the status colour is
    /// fixed when the tile is built, so a changed result needs a new tile.
    /// </summary>
    public TileViewModel(string title, string value, Severity severity)
    {
        Key = ""; Title = title; Value = value; Severity = severity;
        StatusBrush = SolidColorBrush.Parse(SeverityColors.Hex(severity));
    }
    public string Key { get; init; }            // a CheckResult kulcsa
    public string Title { get; }
    public string Value { get; }
    public string? Sub { get; init; }           // tile_sub
    public Severity Severity { get; }
    // Csempénként egy szín severity szerint.
    public IBrush StatusBrush { get; }
}
