// Stand-in for Xam.Plugin.Connectivity (not served by NuGet here): this machine counts as
// connected until a caller switches IsConnected off.
namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static Connectivity Current { get; } = new Connectivity();
    }

    public class Connectivity
    {
        public bool IsConnected { get; set; } = true;
    }
}
