using Avalonia;
using Avalonia.Headless;

[assembly: AvaloniaTestApplication(typeof(FentaVio.Tests.TestAppBuilder))]

namespace FentaVio.Tests;

public static class TestAppBuilder
{
    // A valódi App, Skia-rajzolással, hogy a szöveg mérhető legyen.
    public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<FentaVio.App.App>()
        .UseSkia().WithInterFont()
        .UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false });
}
