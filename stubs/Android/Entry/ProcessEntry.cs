// Stand-in for the Android device: the process entry of a head that runs on it. Android itself
// starts the MainLauncher activity; here the launcher does that part.
namespace Android.App
{
    static class ProcessEntry
    {
        static int Main(string[] args) => StandIn.Launch(args);
    }
}
