// Stand-in for the Android device: killing the app's process ends the main loop (the hosting
// process itself, e.g. a test host, keeps running).
using System;

namespace Android.OS
{
    public static class Process
    {
        public static int MyPid() => Environment.ProcessId;

        public static void KillProcess(int pid)
        {
            if (pid != MyPid())
                return;
            Console.Out.WriteLine("process killed");
            MainLooper.Instance?.Quit();
        }
    }
}
