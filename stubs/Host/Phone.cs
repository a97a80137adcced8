// Stand-in for the phone: what a platform head does, for this machine. The app runs on a
// main-thread loop; pages that come on screen get Appearing, as a renderer would send it; the
// screen is printed as text whenever it changes; taps come by the text shown.
using System.Collections.Concurrent;
using System.Reflection;
using Almero.Mobile;
using Almero.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Maps;

namespace Almero.Host;

public class Phone : SynchronizationContext, IPlatformServices, ISystemResourcesProvider, IIsolatedStorageFile
{
    /// <summary>The one phone: platform services, system resources, storage and main-thread context.</summary>
    static readonly Phone phone = new();
    static readonly BlockingCollection<Action> queue = new();
    static readonly Thread mainThread = new(Loop) { IsBackground = true };
    static DateTime lastWork;
    static List<Page> shown = new();
    static Dictionary<string, Action> taps = new();

    /// <summary>The screen as last printed.</summary>
    public static string Screen { get; private set; } = "";

    static Phone()
    {
        // Loaded up front, as on a phone, so DependencyService finds its XAML resource loader.
        Assembly.Load("Xamarin.Forms.Xaml");
        Device.PlatformServices = phone;
        Device.Info = new Display();
        Device.SetIdiom(TargetIdiom.Phone);
        DependencyService.RegisterSingleton<ISystemResourcesProvider>(phone);
        mainThread.Start();
    }

    /// <summary>Points the app at the backend, then starts it as a platform head does.</summary>
    public static void Start(string backendUrl) => Run(() =>
    {
        ConfigStore.BackendUrl = backendUrl;
        Screen = "";
        new App().SendStart();
        return true;
    });

    /// <summary>Runs on the main thread and waits for the result.</summary>
    public static T Run<T>(Func<T> func)
    {
        var result = new TaskCompletionSource<T>();
        queue.Add(() => { try { result.SetResult(func()); } catch (Exception e) { result.SetException(e); } });
        return result.Task.Result;
    }

    /// <summary>Taps what shows the text: a list or menu item, a toolbar item, or "refresh".</summary>
    public static bool Tap(string text) => Run(() =>
    {
        if (!taps.TryGetValue(text, out var tap)) Console.WriteLine($"(nothing to tap: {text})");
        tap?.Invoke();
        return tap != null;
    });

    /// <summary>Waits until the main thread has had nothing to do for a second.</summary>
    public static void Settle()
    {
        do Thread.Sleep(200);
        while (queue.Count > 0 || DateTime.UtcNow - lastWork < TimeSpan.FromSeconds(1));
    }

    /// <summary>An exception that nothing catches ends the program, as it ends an app on a phone.</summary>
    static void Loop()
    {
        SetSynchronizationContext(phone);
        while (true)
        {
            if (!queue.TryTake(out var work))
            {
                Idle();
                work = queue.Take();
            }
            work();
            lastWork = DateTime.UtcNow;
        }
    }

    /// <summary>Sends Appearing and Disappearing as pages come and go, then prints the screen.</summary>
    static void Idle()
    {
        var pages = new List<Page>();
        OnScreen(Application.Current?.MainPage, pages);
        foreach (var page in shown.Except(pages)) page.SendDisappearing();
        foreach (var page in pages.Except(shown)) page.SendAppearing();
        shown = pages;
        if (queue.Count > 0) return;

        var lines = new List<string>();
        var newTaps = new Dictionary<string, Action>();
        foreach (var page in pages.OfType<ContentPage>()) Render(page, lines, newTaps);
        taps = newTaps;
        var screen = string.Join("\n", lines);
        if (screen != Screen) Console.WriteLine($"{Screen = screen}\n");
    }

    static void OnScreen(Page page, List<Page> pages)
    {
        if (page == null) return;
        pages.Add(page);
        if (page is NavigationPage navigation) OnScreen(navigation.CurrentPage, pages);
        if (page is FlyoutPage flyout)
        {
            OnScreen(flyout.Flyout, pages);
            OnScreen(flyout.Detail, pages);
        }
    }

    static void Render(Element element, List<string> lines, Dictionary<string, Action> taps)
    {
        if (element is VisualElement visual && !visual.IsVisible) return;
        switch (element)
        {
            case Page page:
                lines.Add($"== {page.Title} ==" + string.Concat(page.ToolbarItems.Select(item => $" [{item.Text}]")));
                foreach (var item in page.ToolbarItems) taps[item.Text] = ((IMenuItemController)item).Activate;
                break;
            case Label label when !string.IsNullOrEmpty(label.Text):
                lines.Add(label.TextType == TextType.Html ? $"(html) {label.Text}" : label.Text);
                break;
            case WebView web:
                lines.Add($"WebView: {(web.Source as UrlWebViewSource)?.Url}");
                break;
            case Map map:
                lines.AddRange(map.Pins.Select(pin => $"Map: {pin.Label} ({pin.Position.Latitude}, {pin.Position.Longitude})"));
                break;
            case RefreshView refresh:
                taps["refresh"] = () => refresh.IsRefreshing = true;
                break;
            case SelectableItemsView list:
                foreach (var item in list.ItemsSource ?? Array.Empty<object>())
                {
                    var view = (View)list.ItemTemplate.CreateContent();
                    view.BindingContext = item;
                    var texts = new List<string>();
                    Render(view, texts, taps);
                    lines.Add("- " + string.Join(" | ", texts));
                    foreach (var text in texts) taps[text] = () => list.SelectedItem = item;
                }
                return;
        }
        foreach (var child in ((IElementController)element).LogicalChildren) Render(child, lines, taps);
    }

    public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

    public IResourceDictionary GetSystemResources() => new ResourceDictionary();

    public bool IsInvokeRequired => Thread.CurrentThread != mainThread;
    public string RuntimePlatform => "Host";
    public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
    public void BeginInvokeOnMainThread(Action action) => queue.Add(action);
    public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
    public Color GetNamedColor(string name) => Color.Default;
    public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new();
    public Ticker CreateTicker() => throw new NotSupportedException();
    public string GetHash(string input) => throw new NotSupportedException();
    public string GetMD5Hash(string input) => throw new NotSupportedException();
    public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
    public IIsolatedStorageFile GetUserStoreForApplication() => this;
    public void OpenUriAction(Uri uri) => throw new NotSupportedException();
    public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
    public void QuitApplication() => throw new NotSupportedException();

    // The app's storage is a folder of this machine's.
    static string Stored(string path) => Path.Combine(Path.GetTempPath(), "almero-phone", path);
    public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Stored(path)));
    public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Stored(path)));
    public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Stored(path)));
    public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult<DateTimeOffset>(File.GetLastWriteTimeUtc(Stored(path)));
    public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
    public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Stored(path), mode, access, share));
}

/// <summary>The phone's screen.</summary>
class Display : DeviceInfo
{
    public override Size PixelScreenSize => new(1080, 1920);
    public override Size ScaledScreenSize => new(360, 640);
    public override double ScalingFactor => 3;
}
