/*
 * Shows a popup with prayer times and the Hijri date for one saved day, and scales its text and
 * spacing to the page width. The constructor copies saved settings into bindable properties.
 * LoadItemsCommand then derives the weekday names, and getAllData downloads a month of timings for
 * the chosen city, country and method and fills the labels for that day. Picking a new date saves
 * it to settings and repeats the weekday derivation and the download. OnSizeAllocated recomputes
 * every size property on each layout pass, and most setters raise PropertyChanged with null so
 * bindings reread the whole page.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using QuraanWordsAna.Views;
using System.Net.Http;
using System.Net;
using System.Web;
using Newtonsoft.Json;
using QuraanWordsAna.ViewModels;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class APopupPrayer : PopupPage
    {
        public string uri { get; set; }
        public string claOrdnX { get; set; }
        public int StuNoX { get; set; }
        public int monX { get; set; }
        public string PGnAM = "APopupPrayer";
        readonly HttpClient httpClient = new HttpClient();
        public int UsrTypX = 999;


        /// <summary>
        /// Last size handled by OnSizeAllocated, kept so the orientation flag is only updated when
        /// the size actually changes.
        /// </summary>
        double SWidth;
        double SHeight;

        double _screenWidth;
        double _screenHeight;

        /// <summary>
        /// Starting values the bindings see until the first OnSizeAllocated pass replaces them.
        /// </summary>
        int _fontOpcHeigh = 50;
        int _fontOpcDifBy = 50;

        int _fontOpcUsrNamSiz = 11;
        int _fontOpcMicroCapSz = 7;
        int _fontOpcMicroCap = 9;
        int _fontOpcMicro = 11;
        int _fontOpcSmall = 14;
        int _fontOpcMedium = 17;
        int _fontOpcLarge = 22;
        int _fontOpcTitle = 25;
        /// <summary>
        /// True when height is at least the width; OnSizeAllocated sets it false only when width
        /// exceeds height, so a square page counts as true.
        /// </summary>
        bool hidLndScp = true;
        int _fontOpcX2X = 2;
        int _fontOpcX3X = 3;
        int _fontOpcX5X = 5;
        int _fontOpcX10X = 10;
        int _fontOpcX15X = 15;
        int _fontOpcX20X = 20;
        int _fontOpcX25X = 25;
        int _fontOpcX30X = 30;
        int _fontOpcX50X = 50;
        int _fontOpcX100X = 100;

        /// <summary>
        /// Hijri day adjustment text; getAllData reads its first character as the sign and the rest
        /// as a number of days, for example "+1" or "-2".
        /// </summary>
        string praAddMday = "0";
        int hjryDayGetN;
        bool isBusy;
        /// <summary>
        /// These initializers read the settings once when the page is built; the constructor
        /// assigns the same settings again through the properties so change notifications fire.
        /// </summary>
        string hjryAddMin = Helpers.Settings.svSYS_HjryAddMin;
        string prayerCountry = Helpers.Settings.svSYS_PrayerCountry;
        int prayerMethod = Helpers.Settings.svSYS_PrayerMethod;
        string prayerCity = Helpers.Settings.svSYS_PrayerCity;

        string dwXnaM = "";
        string dayXnaM = "";

        /// <summary>
        /// InitializeComponent must run first, because the later steps touch named controls such as
        /// slcDat and entDwXnaM. Setting BindingContext to the page lets the XAML bind straight to
        /// this class's properties.
        /// </summary>
        public APopupPrayer()
        {
            InitializeComponent();
            BindingContext = this;

            PrayerCity = Helpers.Settings.svSYS_PrayerCity;
            PrayerCountry = Helpers.Settings.svSYS_PrayerCountry;
            PrayerMethod = Helpers.Settings.svSYS_PrayerMethod;
            HjryAddMin = Helpers.Settings.svSYS_HjryAddMin;
            // The picker shows the saved day, the day whose times are shown below.
            slcDat.Date = Convert.ToDateTime(Helpers.Settings.svSYS_DatSlct);

            // Runs before getAllData; both read the saved date from settings rather than from the
            // picker.
            LoadItemsCommand();
            getAllData();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        async void OnClose(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }
        /// <summary>
        /// Animates Content to full opacity instead of fading it out.
        /// </summary>
        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return Content.FadeTo(1);
        }

        /// <summary>
        /// Recomputes all size properties from the new width on every layout pass, and updates the
        /// orientation flag only when the size has changed.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height); //must be called
            ScreenWidth = width;
            ScreenHeight = height;

            // Stores the width as an integer in settings so other code can read it.
            Helpers.Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // FontOpcDifBy grows with width; for example, a width of 630 gives 630 / 70 = 9, so
            // FontOpcSmall becomes 14 + the user size + 9.
            if (width <= 450 ) { FontOpcDifBy = 1; }
            else if (width >450 && width < 700) { FontOpcDifBy = (int)width / 70; }
            else if (width >= 700 && width < 900) { FontOpcDifBy = (int)width / 60; }
            else if (width >= 900) { FontOpcDifBy = (int)width / 50; }
          
            // Each text size is a base plus the user's size setting plus FontOpcDifBy; for width
            // 400 and a user size of 2, DifBy is 1, so FontOpcMedium = 17 + 2 + 1 = 20.
            FontOpcMicroCapSz = 7 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy; ;
            FontOpcSmall = 14 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcUsrNamSiz = 11;
            // Uses only half of DifBy, with integer division, and ignores the user size: DifBy 9
            // gives 10 + 4 = 14.
            FontOpcMicroCap = 10 + (FontOpcDifBy / 2);

            // Each spacing value is fixed at or below width 500 and above it is the width divided
            // by a constant; width 800 gives X5X 8, X2X 3, X3X 5, X10X 16, X15X 24, X20X 32, X25X
            // 40, X30X 53. The final else of each block runs only when width is NaN, and it falls
            // back to the default.
            if (width <= 500) { FontOpcX5X = 5; }
            else if (width > 500) { FontOpcX5X = (int)(width / 100); }
            else { FontOpcX5X = 5; }

            if (width <= 500) { FontOpcX2X = 2; }
            else if (width > 500) { FontOpcX2X = (int)(width / 250); }
            else { FontOpcX2X = 2; }

            if (width <= 500) { FontOpcX3X = 3; }
            else if (width > 500) { FontOpcX3X = (int)(width / 150); }
            else { FontOpcX3X = 3; }

            if (width <= 500) { FontOpcX50X = 50; }
            else if (width > 500) { FontOpcX50X = (int)(width / 10); }
            else { FontOpcX50X = 50; }

            if (width <= 500) { FontOpcX10X = 10; }
            else if (width > 500) { FontOpcX10X = (int)(width / 50); }
            else { FontOpcX10X = 10; }

            if (width <= 500) { FontOpcX15X = 15; }
            else if (width > 500) { FontOpcX15X = (int)(width / 33); }
            else { FontOpcX15X = 15; }

            if (width <= 500) { FontOpcX20X = 20; }
            else if (width > 500) { FontOpcX20X = (int)(width / 25); }
            else { FontOpcX20X = 20; }

            if (width <= 500) { FontOpcX25X = 25; }
            else if (width > 500) { FontOpcX25X = (int)(width / 20); }
            else { FontOpcX25X = 25; }

            if (width <= 500) { FontOpcX30X = 30; }
            else if (width > 500) { FontOpcX30X = (int)(width / 15); }
            else { FontOpcX30X = 30; }

            // ScreenWidth was set to width at the start of this method, so this repeats the X50X
            // result from above; width 800 gives 80.
            if (ScreenWidth <= 500) { FontOpcX50X = 50; }
            else if (ScreenWidth > 500) { FontOpcX50X = (int)(ScreenWidth / 10); }
            else { FontOpcX50X = 50; }

            // Width 800 gives 800 / 5 = 160.
            if (ScreenWidth <= 500) { FontOpcX100X = 100; }
            else if (ScreenWidth > 500) { FontOpcX100X = (int)(ScreenWidth / 5); }
            else { FontOpcX100X = 100; }

            // Comparing against the saved size keeps HidLndScp from being reassigned on passes
            // that leave the size unchanged.
            if (width != SWidth || height != SHeight) {
                SWidth = width;
                SHeight = height;
                ScreenWidth = width;
                ScreenHeight = height;
                if (width > height) {
                    HidLndScp = false;
                } else {
                    HidLndScp = true;
                }
            }
        }

        /// <summary>
        /// Passing null to OnPropertyChanged tells bindings that every property changed, so each of
        /// the roughly twenty assignments in OnSizeAllocated makes them reread all of them.
        /// </summary>
        public double ScreenWidth {
            get { return _screenWidth; }
            set {
                _screenWidth = value;
                OnPropertyChanged(null);
            }
        }

        public double ScreenHeight {
            get { return _screenHeight; }
            set {
                _screenHeight = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcHeigh {
            get { return _fontOpcHeigh; }
            set {
                _fontOpcHeigh = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcDifBy {
            get { return _fontOpcDifBy; }
            set {
                _fontOpcDifBy = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcUsrNamSiz {
            get { return _fontOpcUsrNamSiz; }
            set {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcMicroCapSz {
            get { return _fontOpcMicroCapSz; }
            set {
                _fontOpcMicroCapSz = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcMicroCap {
            get { return _fontOpcMicroCap; }
            set {
                _fontOpcMicroCap = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcMicro {
            get { return _fontOpcMicro; }
            set {
                _fontOpcMicro = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcSmall {
            get { return _fontOpcSmall; }
            set {
                _fontOpcSmall = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcMedium {
            get { return _fontOpcMedium; }
            set {
                _fontOpcMedium = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcLarge {
            get { return _fontOpcLarge; }
            set {
                _fontOpcLarge = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcTitle {
            get { return _fontOpcTitle; }
            set {
                _fontOpcTitle = value;
                OnPropertyChanged(null);
            }
        }

        public bool HidLndScp {
            get => hidLndScp;
            set {
                hidLndScp = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcX2X {
            get { return _fontOpcX2X; }
            set {
                _fontOpcX2X = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcX3X {
            get { return _fontOpcX3X; }
            set {
                _fontOpcX3X = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcX5X {
            get { return _fontOpcX5X; }
            set {
                _fontOpcX5X = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcX10X {
            get { return _fontOpcX10X; }
            set {
                _fontOpcX10X = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcX15X {
            get { return _fontOpcX15X; }
            set {
                _fontOpcX15X = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcX20X {
            get { return _fontOpcX20X; }
            set {
                _fontOpcX20X = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcX25X {
            get { return _fontOpcX25X; }
            set {
                _fontOpcX25X = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcX30X {
            get { return _fontOpcX30X; }
            set {
                _fontOpcX30X = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcX50X {
            get { return _fontOpcX50X; }
            set {
                _fontOpcX50X = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcX100X {
            get { return _fontOpcX100X; }
            set {
                _fontOpcX100X = value;
                OnPropertyChanged(null);
            }
        }

        public string PraAddMday {
            get => praAddMday;
            set {
                praAddMday = value;
                OnPropertyChanged(null);
            }
        }

        public int HjryDayGetN {
            get => hjryDayGetN;
            set {
                hjryDayGetN = value;
                OnPropertyChanged(null);
            }
        }

        public bool IsBusy {
            get => isBusy;
            set {
                isBusy = value;
                OnPropertyChanged(null);
            }
        }

        public string HjryAddMin {
            get => hjryAddMin;
            set {
                hjryAddMin = value;
                OnPropertyChanged(null);
            }
        }

        public string PrayerCountry {
            get => prayerCountry;
            set {
                prayerCountry = value;
                OnPropertyChanged(null);
            }
        }

        public int PrayerMethod {
            get => prayerMethod;
            set {
                prayerMethod = value;
                OnPropertyChanged(null);
            }
        }

        public string PrayerCity {
            get => prayerCity;
            set {
                prayerCity = value;
                OnPropertyChanged(null);
            }
        }

        /// <summary>
        /// Turns the stored English weekday into a number that starts at Sunday = "1" and ends at
        /// Saturday = "7". Any other text is returned unchanged, so an empty value stays empty.
        /// </summary>
        public string DwXnaM {
            get {
                switch (dwXnaM) {
                case "Sunday":return "1";
                case "Monday":return "2";
                case "Tuesday":return "3";
                case "Wednesday":return "4";
                case "Thursday":return "5";
                case "Friday":return "6";
                case "Saturday":return "7";
                default : return dwXnaM;
                }
            }
            // The setter saves the raw English name to settings, not the number the getter
            // returns. OnPropertyChanged with no argument raises the change for DwXnaM alone.
            set {
                dwXnaM = value;
                Helpers.Settings.svSYS_DatSlctDayN = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Maps the stored English weekday to its Arabic name for display; text that matches no
        /// case passes through unchanged.
        /// </summary>
        public string DayXnaM {
            get {
                switch (dayXnaM) {
                    case "Sunday": return "الأحد";
                    case "Monday": return "الاثنين";
                    case "Tuesday": return "الثلاثاء";
                    case "Wednesday": return "الاربعاء";
                    case "Thursday": return "الخميس";
                    case "Friday": return "الجمعة";
                    case "Saturday": return "السبت";
                    default: return dayXnaM;
                }
            }
            set {
                dayXnaM = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Scales arr2back to twice its size over 100 ms, waits 200 ms, and scales it back before
        /// closing. Any exception from closing the popup is ignored.
        /// </summary>
        async void ImageButton_Clicked(object sender, EventArgs e) {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(200);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);
            try {
                await PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Downloads synchronously on the calling thread. If any step throws, whether from the
        /// network, JSON parsing, an index or a conversion, the catch only clears the busy flags,
        /// and labels filled before the failure keep their new text.
        /// </summary>
        private void getAllData() {
            try {
                IsBusy = true;
                activityIndicator.IsRunning = true;

                WebClient dataTransFinal = new WebClient();

                int tempY = Convert.ToDateTime(Helpers.Settings.svSYS_DatSlct).Date.Year;
                int tempM = Convert.ToDateTime(Helpers.Settings.svSYS_DatSlct).Date.Month;
                // The response holds one entry per day of the month, starting at index 0; the 15th
                // reads data[14].
                int tempD = Convert.ToDateTime(Helpers.Settings.svSYS_DatSlct).Date.Day-1;

                // One request covers the whole month of the saved date; city and country go into
                // the query text exactly as stored.
                Rootobject rt = JsonConvert.DeserializeObject<Rootobject>(dataTransFinal.DownloadString(App.PrayerWAPI + "?" + "city" + "=" + PrayerCity + "&" + "country" + "=" + PrayerCountry + "&" + "method" + "=" + this.PrayerMethod.ToString() + "&" + "month" + "=" + tempM.ToString() + "&" + "year" + "=" + tempY.ToString()));

                // Keeps only the first five characters, the hours and minutes, for example
                // "04:31". Fajr, Sunrise and Dhuhr are shown in the 24-hour form they arrive in.
                Fajrbox.Text = rt.data[tempD].timings.Fajr.Substring(0, 5);
                Sunrisebox.Text = rt.data[tempD].timings.Sunrise.Substring(0, 5);
                Zuhrbox.Text = rt.data[tempD].timings.Dhuhr.Substring(0, 5); ;
                // Converts the hour to 12-hour form by subtracting 12, formatted as two digits,
                // then appends four characters starting at index 2. A value that begins "15:42 "
                // yields "03" + ":42 ". The string must have at least six characters, or Substring
                // throws and the catch ends the update.
                string tempAsrP1 = ((Convert.ToInt16(rt.data[tempD].timings.Asr.Substring(0, 2))) - 12).ToString("00");
                string tempAsrP2 = rt.data[tempD].timings.Asr.Substring(2, 4);
                Asrbox.Text = tempAsrP1 + tempAsrP2;
                string tempSunsetP1 = ((Convert.ToInt16(rt.data[tempD].timings.Sunset.Substring(0, 2))) - 12).ToString("00");
                string tempSunsetP2 = rt.data[tempD].timings.Sunset.Substring(2, 4);
                Sunsetbox.Text = tempSunsetP1 + tempSunsetP2;
                string tempMaghribP1 = ((Convert.ToInt16(rt.data[tempD].timings.Maghrib.Substring(0, 2))) - 12).ToString("00");
                string tempMaghribP2 = rt.data[tempD].timings.Maghrib.Substring(2, 4);
                MaghribBox.Text = tempMaghribP1 + tempMaghribP2;
                string tempIshaP1 = ((Convert.ToInt16(rt.data[tempD].timings.Isha.Substring(0, 2))) - 12).ToString("00");
                string tempIshaP2 = rt.data[tempD].timings.Isha.Substring(2, 4);
                Ishabox.Text = tempIshaP1 + tempIshaP2;

                // The Hijri month name in Arabic and the Hijri year come from the same day's entry
                // as the timings.
                HjryDayM.Text = rt.data[tempD].date.hijri.month.ar;
                HjryDayY.Text = rt.data[tempD].date.hijri.year;

                // Applies the saved adjustment to the API's Hijri day: with day "14", "+1" gives
                // 15 and "-2" gives 12. Any other first character leaves the API day unchanged.
                PraAddMday = Helpers.Settings.svSYS_HjryAddMin;
                string plusMinus = "";
                string lastPart = PraAddMday.Substring(0, 1);
                string nextPart = PraAddMday.Substring(1);
                if (lastPart == "+") {
                    plusMinus = (Convert.ToInt32(rt.data[tempD].date.hijri.day) + (Convert.ToInt32(nextPart))).ToString();
                }
                else if (lastPart == "-") {
                    plusMinus = ((Convert.ToInt32(rt.data[tempD].date.hijri.day) - (Convert.ToInt32(nextPart)))).ToString();
                }
                else {
                    plusMinus = rt.data[tempD].date.hijri.day;
                }

                // Assigning through the property raises the change notification so the bound Hijri
                // day refreshes.
                HjryDayGetN = Convert.ToInt32(plusMinus);
                IsBusy = false;
                activityIndicator.IsRunning = false;
            }
            catch (Exception ex) {
                IsBusy = false;
                activityIndicator.IsRunning = false;
            }
        }

        /// <summary>
        /// Saves the date first, because getAllData reads the settings rather than e.NewDate. The
        /// weekday is formatted with en-US so the English case labels in DwXnaM and DayXnaM match
        /// whatever the device culture is.
        /// </summary>
        private void slcDat_DateSelected(object sender, DateChangedEventArgs e) {
            Helpers.Settings.svSYS_DatSlct = e.NewDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            string dayN = Convert.ToDateTime(Helpers.Settings.svSYS_DatSlct).Date.ToString("dddd", new CultureInfo("en-US"));
            DwXnaM = dayN;
            DayXnaM = dayN;
            this.getAllData();
        }
        /// <summary>
        /// Derives both weekday properties from the saved date. It then copies the current text of
        /// entDwXnaM over the name the DwXnaM setter just saved. Any exception here is ignored.
        /// </summary>
        private void LoadItemsCommand() {
            try {
                string dayN = Convert.ToDateTime(Helpers.Settings.svSYS_DatSlct).Date.ToString("dddd", new CultureInfo("en-US"));
                DwXnaM = dayN;
                DayXnaM = dayN;
                Helpers.Settings.svSYS_DatSlctDayN = entDwXnaM.Text;
            }
            catch (Exception ex) {
            }
        }
    }
}
