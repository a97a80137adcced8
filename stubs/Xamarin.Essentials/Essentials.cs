// Stand-in for the platform part of Xamarin.Essentials on this machine (the package's
// netstandard assembly throws on every device call): the running program is the app and this
// OS the device; the main thread is the one Xamarin.Forms posts to.
using System;
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        static AssemblyName App => Assembly.GetEntryAssembly().GetName();

        public static string Name => App.Name;
        public static string PackageName => App.Name;
        public static string VersionString => App.Version.ToString(3);
        public static string BuildString => App.Version.Revision.ToString();
    }

    public static class DeviceInfo
    {
        public static string Manufacturer => Environment.MachineName;
        public static DevicePlatform Platform => new DevicePlatform(Environment.OSVersion.Platform.ToString());
        public static string VersionString => Environment.OSVersion.Version.ToString();
    }

    public readonly struct DevicePlatform
    {
        readonly string devicePlatform;

        internal DevicePlatform(string devicePlatform) => this.devicePlatform = devicePlatform;

        public override string ToString() => devicePlatform;
    }

    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action) => Forms.Device.BeginInvokeOnMainThread(action);
    }
}
