/*
 * Ends the app at once by killing its own process through its process id.
 */
using QuraanWordsAna.DependencyServices;

namespace QuraanWordsAna.Droid.DependencyServices
{
    public class ExitAppInterface_Droid : IExitAppInterface
    {
        public void Exit()
        {
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
        }
    }
}
