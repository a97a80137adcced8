/*
 * Drives the whole app through the Host phone against a Backend server on a free local port,
 * reading the printed screen and tapping by its text. xUnit builds a new instance per test, so
 * each test gets its own server and app start, while static Phone and ConfigStore state carries
 * over between them.
 */
using System.Net;
using System.Net.Sockets;
using Almero.Host;
using Almero.Mobile.Services;
using Xamarin.Forms;
using Xunit;

namespace Almero.Mobile.Tests;

/// <summary>
/// The app as the Host starts it, against the Backend stand-in; taps by the text on screen.
/// </summary>
public class AppTests : IDisposable
{
    const string Home = "== Riverside Developers ==";
    /// <summary>
    /// An event row as the Host prints a list item: its template's texts joined by bars.
    /// </summary>
    const string Spring = "- 17 | APR | Spring Developer Day | Harbour Hall";
    const string Alert = "Error connecting to the internet";
    const string Loading = "... loading ...";
    readonly int port;
    HttpListener backend;

    public AppTests()
    {
        // Port 0 makes the OS pick a free port, which is freed again for the backend to bind.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        backend = EventsServer.Start(port);
        Start();
    }

    /// <summary>Starts the app as a new process would, with nothing loaded.</summary>
    void Start()
    {
        // ConfigStore is static, so the package and group from a previous test are dropped first.
        ConfigStore.CurrentPackage = null;
        ConfigStore.CurrentGroup = null;
        Phone.Start($"http://127.0.0.1:{port}");
    }

    public void Dispose() => backend.Close();

    static string Shows(params string[] texts)
    {
        // Polls up to 100 times, 100 ms apart, before asserting, since loading finishes later on
        // the phone's main thread.
        for (var i = 0; i < 100 && !texts.All(Phone.Screen.Contains); i++) Thread.Sleep(100);
        Assert.All(texts, text => Assert.Contains(text, Phone.Screen));
        return Phone.Screen;
    }

    static void Tap(string text) => Assert.True(Phone.Tap(text));

    /// <summary>
    /// Runs on the phone's main thread; a missing key gives null.
    /// </summary>
    static object Resource(string key) => Phone.Run(() => Application.Current.Resources.TryGetValue(key, out var value) ? value : null);

    [Fact]
    public void StartListsTheGroupsEventsInItsColours()
    {
        var screen = Shows(Home, Spring, "- 6 | MAY | Cloud Night | Dock Lab");

        Assert.DoesNotContain("Robot Build Weekend", screen);
        Assert.DoesNotContain(Loading, screen);
        Assert.Equal(Color.FromHex("#1B5E20"), Resource("NavigationBarBackgroundColor"));
        Assert.Equal(Color.FromHex("#FFFFFF"), Resource("NavigationBarTextColor"));
    }

    [Fact]
    public void StartWithoutBackendShowsTheAlertInTheDefaultTheme()
    {
        Shows(Home, Spring);
        // With the backend gone, a restart with nothing loaded can fetch nothing and must alert.
        backend.Close();
        Start();

        Assert.DoesNotContain(Loading, Shows(Alert));
        // No group is loaded, so ThemeService leaves the default bar colour in place.
        Assert.Equal(Color.FromHex("#262626"), Resource("NavigationBarBackgroundColor"));
    }

    [Fact]
    public void TappingAnEventOpensItsDashboard()
    {
        Shows(Home);
        Tap("Cloud Night");

        // The flyout's menu page prints before its detail page, which lists the toolbar Home item,
        // date, name, place, map pin and HTML description.
        Shows("== Menu ==\nCloud Night\n- Event Details\n- Speakers\n- About\n" +
            "== Riverside Developers == [Home]\n6\nMAY\nCloud Night\nDock Lab\nMap: Dock Lab (51.5033, -0.0196)\n" +
            "(html) <p>Short talks on <b>cloud</b> tooling.</p>");
    }

    [Fact]
    public void TappingLinksShowsEachInTheWebPage()
    {
        Shows(Home);
        Tap("Spring Developer Day");
        Shows("- Event Details\n- Agenda\n- Tickets\n- About");

        Tap("Agenda");
        Shows("== Agenda ==\nWebView: https://example.org/riverside/spring/agenda");
        Tap("Tickets");
        Shows("== Tickets ==\nWebView: https://example.org/riverside/spring/tickets");
    }

    [Fact]
    public void AboutShowsTheAppDeviceAndGroupCopyright()
    {
        Shows(Home);
        Tap("Spring Developer Day");
        Shows("== Menu ==");
        Tap("About");

        Shows("== About ==", "\nVersion ", "\nBuild ", $"\n{Environment.MachineName}, ", "\nCopyright 2027 Riverside Developers");
    }

    [Fact]
    public void EventDetailsShowsTheDetailAgain()
    {
        Shows(Home);
        Tap("Spring Developer Day");
        Shows("== Menu ==");
        Tap("Agenda");
        Shows("== Agenda ==");
        Tap("Event Details");

        // Event Details after a link puts the event's detail back in place of the web page.
        Assert.DoesNotContain("WebView", Shows("[Home]\n17\nAPR\nSpring Developer Day\nHarbour Hall\nMap: Harbour Hall (51.5072, -0.1276)\nA day of talks and workshops."));
    }

    [Fact]
    public void HomeShowsTheListAgainWithoutANewRequest()
    {
        Shows(Home);
        Tap("Spring Developer Day");
        Shows("[Home]");
        // The backend is closed first, so Home can only show the list already loaded; any new
        // request would fail and alert.
        backend.Close();
        Tap("Home");

        Shows(Home, Spring);
        Phone.Settle();
        Assert.DoesNotContain(Alert, Phone.Screen);
        Assert.DoesNotContain(Loading, Phone.Screen);
    }

    [Fact]
    public void RefreshLoadsAgainAndAlertsWhenOffline()
    {
        Shows(Home, Spring);
        backend.Close();
        Tap("refresh");
        Assert.DoesNotContain(Loading, Shows(Alert));

        backend = EventsServer.Start(port);
        Tap("refresh");
        Phone.Settle();
        Assert.DoesNotContain(Alert, Shows(Home, Spring));

        // A Wi-Fi sign-in page answers in the backend's place: the alert shows and the app runs on.
        backend.Close();
        backend = SignInPage(port);
        Tap("refresh");
        Assert.DoesNotContain(Loading, Shows(Alert));
        // Settling lets the failed load run its course here; on the main thread an uncaught
        // exception would end the whole run.
        Phone.Settle();
    }

    /// <summary>
    /// Answers only the first request, with an HTML body and the default 200 status.
    /// </summary>
    static HttpListener SignInPage(int port)
    {
        var page = new HttpListener();
        page.Prefixes.Add($"http://127.0.0.1:{port}/");
        page.Start();
        _ = Task.Run(async () =>
        {
            var context = await page.GetContextAsync();
            await context.Response.OutputStream.WriteAsync("<html>Sign in to the Wi-Fi</html>"u8.ToArray());
            context.Response.Close();
        });
        return page;
    }
}
