/*
 * Code-behind for the main window. It swaps the wordmark image to suit the effective theme, and a
 * toggle button cycles the app-wide theme through automatic, light and dark. It copies text to the
 * clipboard when the bound view model raises CopyRequested. The top bar drags the window and a
 * button closes it.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Input;
using Avalonia.Input.Platform;
using Avalonia.Interactivity;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using Avalonia.Styling;
using FentaVio.App.ViewModels;

namespace FentaVio.App.Views;

public partial class MainWindow : Window
{
    /// <summary>
    /// Loaded once and shared by all instances; the dark-named image is shown on the light theme
    /// and vice versa.
    /// </summary>
    private static readonly Bitmap WordmarkDark = LoadBitmap("Assets/logos/vector-full-dark.png");
    private static readonly Bitmap WordmarkLight = LoadBitmap("Assets/logos/vector-full-light.png");

    private ThemeMode _themeMode = ThemeMode.Automatic;
    private MainViewModel? _vm;

    public MainWindow()
    {
        InitializeComponent();
        // Sets the initial image, because the change handler below only runs on later theme
        // switches.
        UpdateWordmark(ActualThemeVariant);
        ActualThemeVariantChanged += (_, _) => UpdateWordmark(ActualThemeVariant);
        UpdateThemeToggleButton();
        DataContextChanged += OnDataContextChanged;
    }

    private void OnDataContextChanged(object? sender, EventArgs e)
    {
        // Unhooks the previous view model first, so a replaced DataContext no longer triggers
        // copies; a context that is not a MainViewModel leaves _vm null.
        if (_vm is not null) _vm.CopyRequested -= OnCopyRequested;
        _vm = DataContext as MainViewModel;
        if (_vm is not null) _vm.CopyRequested += OnCopyRequested;
    }

    /// <summary>
    /// Does nothing without a top level or clipboard; exceptions are swallowed because an async
    /// void handler has no caller to receive them.
    /// </summary>
    private async void OnCopyRequested(string text)
    {
        var clipboard = GetTopLevel(this)?.Clipboard;
        if (clipboard is null) return;
        try
        {
            await clipboard.SetTextAsync(text);
        }
        catch
        {
            // clipboard may be unavailable – ignore
        }
    }

    private static Bitmap LoadBitmap(string relativePath)
    {
        // The path resolves inside the FentaVio.App assembly resources; the stream is disposed
        // once the Bitmap has been built from it.
        using var stream = AssetLoader.Open(new Uri($"avares://FentaVio.App/{relativePath}"));
        return new Bitmap(stream);
    }

    private void UpdateWordmark(ThemeVariant actualThemeVariant)
        => WordmarkImage.Source = actualThemeVariant == ThemeVariant.Dark ? WordmarkLight : WordmarkDark;

    private void TopBar_PointerPressed(object? sender, PointerPressedEventArgs e)
        => BeginMoveDrag(e);

    private void CloseButton_Click(object? sender, RoutedEventArgs e)
        => Close();

    private void ThemeToggleButton_Click(object? sender, RoutedEventArgs e)
    {
        // The default arm turns Dark back into Automatic, closing the cycle.
        _themeMode = _themeMode switch
        {
            ThemeMode.Automatic => ThemeMode.Light,
            ThemeMode.Light => ThemeMode.Dark,
            _ => ThemeMode.Automatic
        };

        if (Application.Current is { } app)
        {
            // Automatic maps to ThemeVariant.Default, so the application stops forcing a variant.
            app.RequestedThemeVariant = _themeMode switch
            {
                ThemeMode.Light => ThemeVariant.Light,
                ThemeMode.Dark => ThemeVariant.Dark,
                _ => ThemeVariant.Default
            };
        }

        UpdateThemeToggleButton();
    }

    private void UpdateThemeToggleButton()
    {
        // The icon and tooltip show the chosen mode, not the effective theme, so Automatic keeps
        // its own icon whichever theme results.
        var (icon, tip) = _themeMode switch
        {
            ThemeMode.Light => ("☀", "Téma: Világos"),
            ThemeMode.Dark => ("🌙", "Téma: Sötét"),
            _ => ("🌗", "Téma: Automatikus")
        };

        ThemeToggleButton.Content = icon;
        ToolTip.SetTip(ThemeToggleButton, tip);
    }

    private enum ThemeMode
    {
        Automatic,
        Light,
        Dark
    }
}
