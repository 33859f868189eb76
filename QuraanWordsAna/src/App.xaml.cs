#pragma warning disable CS0618 // Type or member is obsolete
using QuraanWordsAna.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        #region Setup
        /// <summary>
        /// The web API every page reads and writes through; it points at this machine.
        /// </summary>
        public static string AzureBackendUrl = "http://localhost:5000";

        /// <summary>
        /// The prayer-times API, served on the same machine.
        /// </summary>
        public static string PrayerWAPI = AzureBackendUrl + "/v1/calendarByCity";

        public static int SchoXno = 1;
        public static int GuideSys = 1;
        public static string StoreLnkID = "market://details?id=";
        public static string lastUpd = "2022-09-29";
        #endregion

        public App()
        {
            InitializeComponent();

            MainPage = new PubPage();
        }
    }
}
