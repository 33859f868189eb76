/*
 * Backs a settings screen that binds to itself. The constructor copies stored values from Settings
 * into bindable properties and straight into named controls, then makes the page its own
 * BindingContext so the XAML bindings read the properties below. OnSizeAllocated derives a family
 * of font sizes and spacing values from the current width. On a real size change it also records
 * the device dimensions under the portrait (V) or landscape (H) settings and picks the matching
 * user font degree. OnAppearing and OnDisappearing pair the Connectivity.ConnectivityChanged
 * subscription, and OnDisappearing writes the switch states back into Settings when the page
 * leaves the screen.
 */
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using QuraanWordsAna.ViewModels;
using QuraanWordsAna.Views;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        int xOpX = 0;
        int intA;
        int intB;
        int intC;
        int intD;
        int intE;
        int intF;
        int intG;
        /// <summary>
        /// Last width and height handled by OnSizeAllocated. Both start at 0, so the first
        /// allocation with a nonzero size is always treated as a change.
        /// </summary>
        double SWidth;
        double SHeight;
        public string PGnAM = "SettingsPage";

        private HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Read from Settings once when the page is created; the constructor shows it as text in
        /// appUsrInfo_2.
        /// </summary>
        public int UsrTypX = Settings.svSYS_UsrTyp;
        int anaStep = Settings.svSYS_CurAnaStep;
        string strA = "-";
        string strB = "-";
        string strC = "-";
        string strD = "-";
        string strE = "-";
        string strF = "-";
        string strG = "-";
        string strNotX = "-";
        string datA = "";
        string datB = "";
        /// <summary>
        /// Starts from the stored value; the constructor then reassigns it and mirrors it into the
        /// SWDrewShowPath switch.
        /// </summary>
        bool drewShowPath = Settings.svSYS_DrewShowPath;
        /// <summary>
        /// Like every property here, the setter raises PropertyChanged with a literal name. Because
        /// the page is its own BindingContext, that string has to match the property name and the
        /// XAML binding path, or bound views stop updating.
        /// </summary>
        public bool DrewShowPath
        {
            get { return drewShowPath; }
            set
            {
                drewShowPath = value;
                OnPropertyChanged("DrewShowPath");
            }
        }

        /// <summary>
        /// User font degree for landscape. OnSizeAllocated copies the settings value this starts
        /// from into svSYS_FontOpcDisplyUsrFSz when width exceeds height.
        /// </summary>
        int _deviceUsrFntSzDegAddLndW = Settings.svSYS_DeviceUsrFntSzDegAddLndW;
        public int DeviceUsrFntSzDegAddLndW
        {
            get { return _deviceUsrFntSzDegAddLndW; }
            set
            {
                _deviceUsrFntSzDegAddLndW = value;
                OnPropertyChanged("DeviceUsrFntSzDegAddLndW");
            }
        }
        /// <summary>
        /// Portrait counterpart of the value above, copied into svSYS_FontOpcDisplyUsrFSz when
        /// width does not exceed height.
        /// </summary>
        int _deviceUsrFntSzDegAdd = Settings.svSYS_DeviceUsrFntSzDegAdd;
        public int DeviceUsrFntSzDegAdd
        {
            get { return _deviceUsrFntSzDegAdd; }
            set
            {
                _deviceUsrFntSzDegAdd = value;
                OnPropertyChanged("DeviceUsrFntSzDegAdd");
            }
        }

        /// <summary>
        /// Portrait dimensions, rewritten by OnSizeAllocated as truncated ints whenever a size
        /// change arrives with width not greater than height.
        /// </summary>
        int _deviceWidthV = Settings.svSYS_DeviceWidthV;
        public int DeviceWidthV
        {
            get { return _deviceWidthV; }
            set
            {
                _deviceWidthV = value;
                OnPropertyChanged("DeviceWidthV");
            }
        }

        int _deviceHeightV = Settings.svSYS_DeviceHeightV;
        public int DeviceHeightV
        {
            get { return _deviceHeightV; }
            set
            {
                _deviceHeightV = value;
                OnPropertyChanged("DeviceHeightV");
            }
        }
        /// <summary>
        /// Landscape dimensions, rewritten only when a size change arrives with width greater than
        /// height, so they keep the last landscape size while the device is upright.
        /// </summary>
        int _deviceWidthH = Settings.svSYS_DeviceWidthH;
        public int DeviceWidthH
        {
            get { return _deviceWidthH; }
            set
            {
                _deviceWidthH = value;
                OnPropertyChanged("DeviceWidthH");
            }
        }

        int _deviceHeightH = Settings.svSYS_DeviceHeightH;
        public int DeviceHeightH
        {
            get { return _deviceHeightH; }
            set
            {
                _deviceHeightH = value;
                OnPropertyChanged("DeviceHeightH");
            }
        }

        /// <summary>
        /// Raw allocated size, set on every OnSizeAllocated call, including calls where the size
        /// did not change.
        /// </summary>
        double _screenWidth;
        public double ScreenWidth
        {
            get { return _screenWidth; }
            set { _screenWidth = value; OnPropertyChanged("ScreenWidth"); }
        }
        double _screenHeight;
        public double ScreenHeight
        {
            get { return _screenHeight; }
            set { _screenHeight = value; OnPropertyChanged("ScreenHeight"); }
        }
        int _fontOpcHeigh = 50;
        public int FontOpcHeigh
        {
            get { return _fontOpcHeigh; }
            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged("FontOpcHeigh");
            }
        }

        /// <summary>
        /// Width-based increment added to most font sizes; 50 holds only until the first size
        /// allocation.
        /// </summary>
        int _fontOpcDifBy = 50;
        public int FontOpcDifBy
        {
            get { return _fontOpcDifBy; }
            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged("FontOpcDifBy");
            }
        }

        int _fontOpcUsrNamSiz = 11;
        public int FontOpcUsrNamSiz
        {
            get { return _fontOpcUsrNamSiz; }
            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged("FontOpcUsrNamSiz");
            }
        }

        /// <summary>
        /// The font sizes below are recomputed in OnSizeAllocated as base plus user degree plus
        /// FontOpcDifBy; the initializer values apply only before that.
        /// </summary>
        int _fontOpcMicroCapSz = 7;
        public int FontOpcMicroCapSz
        {
            get { return _fontOpcMicroCapSz; }
            set
            {
                _fontOpcMicroCapSz = value;
                OnPropertyChanged("FontOpcMicroCapSz");
            }
        }

        int _fontOpcMicroCap = 9;
        public int FontOpcMicroCap
        {
            get { return _fontOpcMicroCap; }
            set
            {
                _fontOpcMicroCap = value;
                OnPropertyChanged("FontOpcMicroCap");
            }
        }

        int _fontOpcMicro = 11;
        public int FontOpcMicro
        {
            get { return _fontOpcMicro; }
            set
            {
                _fontOpcMicro = value;
                OnPropertyChanged("FontOpcMicro");
            }
        }

        int _fontOpcSmall = 14;
        public int FontOpcSmall
        {
            get { return _fontOpcSmall; }
            set
            {
                _fontOpcSmall = value;
                OnPropertyChanged("FontOpcSmall");
            }
        }

        int _fontOpcMedium = 17;
        public int FontOpcMedium
        {
            get { return _fontOpcMedium; }
            set
            {
                _fontOpcMedium = value;
                OnPropertyChanged("FontOpcMedium");
            }
        }

        int _fontOpcLarge = 22;
        public int FontOpcLarge
        {
            get { return _fontOpcLarge; }
            set
            {
                _fontOpcLarge = value;
                OnPropertyChanged("FontOpcLarge");
            }
        }

        int _fontOpcTitle = 25;
        public int FontOpcTitle
        {
            get { return _fontOpcTitle; }
            set
            {
                _fontOpcTitle = value;
                OnPropertyChanged("FontOpcTitle");
            }
        }

        /// <summary>
        /// True in portrait and false in landscape after a size change. It starts true, so bindings
        /// see portrait before the first allocation.
        /// </summary>
        bool hidLndScp = true;
        public bool HidLndScp
        {
            get { return hidLndScp; }
            set
            {
                hidLndScp = value;
                OnPropertyChanged("HidLndScp");
            }
        }

        /// <summary>
        /// Spacing scale values. Each keeps its initializer value for widths up to 500 and becomes
        /// a fraction of the width above that; for example, width 1000 gives FontOpcX2X 4 and
        /// FontOpcX10X 20.
        /// </summary>
        int _fontOpcX2X = 2;
        public int FontOpcX2X
        {
            get { return _fontOpcX2X; }
            set
            {
                _fontOpcX2X = value;
                OnPropertyChanged("FontOpcX2X");
            }
        }

        int _fontOpcX3X = 3;
        public int FontOpcX3X
        {
            get { return _fontOpcX3X; }
            set
            {
                _fontOpcX3X = value;
                OnPropertyChanged("FontOpcX3X");
            }
        }

        int _fontOpcX5X = 5;
        public int FontOpcX5X
        {
            get { return _fontOpcX5X; }
            set
            {
                _fontOpcX5X = value;
                OnPropertyChanged("FontOpcX5X");
            }
        }

        int _fontOpcX10X = 10;
        public int FontOpcX10X
        {
            get { return _fontOpcX10X; }
            set
            {
                _fontOpcX10X = value;
                OnPropertyChanged("FontOpcX10X");
            }
        }
        int _fontOpcX15X = 15;
        public int FontOpcX15X
        {
            get { return _fontOpcX15X; }
            set
            {
                _fontOpcX15X = value;
                OnPropertyChanged("FontOpcX15X");
            }
        }

        int _fontOpcX20X = 20;
        public int FontOpcX20X
        {
            get { return _fontOpcX20X; }
            set
            {
                _fontOpcX20X = value;
                OnPropertyChanged("FontOpcX20X");
            }
        }

        int _fontOpcX25X = 25;
        public int FontOpcX25X
        {
            get { return _fontOpcX25X; }
            set
            {
                _fontOpcX25X = value;
                OnPropertyChanged("FontOpcX25X");
            }
        }
        int _fontOpcX30X = 30;
        public int FontOpcX30X
        {
            get { return _fontOpcX30X; }
            set
            {
                _fontOpcX30X = value;
                OnPropertyChanged("FontOpcX30X");
            }
        }

        int _fontOpcX50X = 50;
        public int FontOpcX50X
        {
            get { return _fontOpcX50X; }
            set
            {
                _fontOpcX50X = value;
                OnPropertyChanged("FontOpcX50X");
            }
        }

        int _fontOpcX100X = 100;
        public int FontOpcX100X
        {
            get { return _fontOpcX100X; }
            set
            {
                _fontOpcX100X = value;
                OnPropertyChanged("FontOpcX100X");
            }
        }

        /// <summary>
        /// Stored as a string in Settings. Convert.ToBoolean accepts "True" or "False" in any case,
        /// returns false for null and throws FormatException for other text; OnDisappearing writes
        /// bool.ToString(), which round-trips.
        /// </summary>
        bool _usrAllowAnimiBegin = Convert.ToBoolean(Settings.svSYS_UsrAllowAnimiBegin);
        public bool UsrAllowAnimiBegin
        {
            get { return _usrAllowAnimiBegin; }
            set
            {
                _usrAllowAnimiBegin = value;
                OnPropertyChanged("UsrAllowAnimiBegin");
            }
        }

        string _appInfoPDF = Settings.svSYS_AppInfoPDF;
        public string AppInfoPDF
        {
            get { return _appInfoPDF; }
            set
            {
                _appInfoPDF = value;
                OnPropertyChanged("AppInfoPDF");
            }
        }

        string _videoLnkDesc = Settings.svSYS_SchoVideoLnkDesc;
        public string VideoLnkDesc
        {
            get { return _videoLnkDesc; }
            set
            {
                _videoLnkDesc = value;
                OnPropertyChanged("VideoLnkDesc");
            }
        }

        string hjryAddMin = Settings.svSYS_HjryAddMin;
        public string HjryAddMin
        {
            get { return hjryAddMin; }
            set
            {
                hjryAddMin = value;
                OnPropertyChanged("HjryAddMin");
            }
        }

        /// <summary>
        /// The constructor shows the stored method in entPrayerMethod as text rather than through
        /// this property.
        /// </summary>
        int prayerMethod = Settings.svSYS_PrayerMethod;
        public int PrayerMethod
        {
            get { return prayerMethod; }
            set
            {
                prayerMethod = value;
                OnPropertyChanged("PrayerMethod");
            }
        }

        string prayerCity = Settings.svSYS_PrayerCity;
        public string PrayerCity
        {
            get { return prayerCity; }
            set
            {
                prayerCity = value;
                OnPropertyChanged("PrayerCity");
            }
        }

        string prayerCountry = Settings.svSYS_PrayerCountry;

        string sPkgeNam = Settings.svSYS_StoreAppPkgeNam;
        string appPkgeNam = Settings.svSYS_StoreAppPkgeNam;


        string _desctopLinkWin = Settings.svSYS_DesctopLinkWin;
        string _desctopLinkMac = Settings.svSYS_DesctopLinkMac;

        string _pgShwNam = ". إعدادات .";

        int _op43vs1op0vt1 = Settings.svSYS_op43vs1op0vt1;


        /// <summary>
        /// Order matters here. InitializeComponent creates the named controls that every later line
        /// writes to, and LoadThemes runs before the theme lookup below. Setting BindingContext
        /// before assigning the properties means each assignment raises PropertyChanged on an
        /// already bound page.
        /// </summary>
        [Obsolete]
        public SettingsPage()
        {
            InitializeComponent();
            LoadThemes();

            BindingContext = this;
            PgShwNam = "إعدادات";

            Op43vs1op0vt1 = Settings.svSYS_op43vs1op0vt1;
            UsrAllowAnimiBegin = Convert.ToBoolean(Settings.svSYS_UsrAllowAnimiBegin);
            // FirstOrDefault throws ArgumentNullException if Themex is still null here. When no
            // theme's CIx equals svDF_Theme, the picker gets null and shows no selection.
            slcTheme.SelectedItem = Themex.FirstOrDefault(x => x.CIx == Settings.svDF_Theme);
            DrewShowPath = Settings.svSYS_DrewShowPath;
            // Switch states are pushed from Settings here and pulled back in OnDisappearing;
            // nothing in this file saves them in between.
            SWDrewShowPath.IsToggled = DrewShowPath;


            // The info labels show the public-page user value, the numeric user type and the login
            // name as text.
            appUsrInfo_1.Text = Settings.svSYSpub_PubPageUser.ToString();
            appUsrInfo_2.Text = UsrTypX.ToString();
            appUsrInfo_3.Text = Settings.svSYS_LoginUsrNam;
            applastUpd.Text = App.lastUpd;

            entPrayerMethod.Text = Settings.svSYS_PrayerMethod.ToString() + "";
            PrayerCity = Settings.svSYS_PrayerCity;
            PrayerCountry = Settings.svSYS_PrayerCountry;
            HjryAddMin = Settings.svSYS_HjryAddMin;

            AppPkgeNam = Settings.svSYS_StoreAppPkgeNam;
            StoreAppPkgeNam = Settings.svSYS_StoreAppPkgeNam;
            VideoLnkDesc = Settings.svSYS_SchoVideoLnkDesc;
            AppInfoPDF = Settings.svSYS_AppInfoPDF;
            xUsrNam.Text = Settings.svSYS_CurAnaStepNam;
            DesctopLinkWin = Settings.svSYS_DesctopLinkWin;
            DesctopLinkMac = Settings.svSYS_DesctopLinkMac;

            // Both fields take the same stored date selection.
            datA = Settings.svSYS_DatSlct;
            datB = Settings.svSYS_DatSlct;

            // Builds two lines from AppInfo: the version string after " V ", then the build string
            // inside " B ( ... ) ".
            AppVer.Text = " V " + Xamarin.Essentials.AppInfo.VersionString + Environment.NewLine + " B ( " + Xamarin.Essentials.AppInfo.BuildString + " ) ";

            SWShwCpyB4Cpy.IsToggled = Settings.svSYS_ShwCpyB4Cpy;
            SWSPkrInfoShw.IsToggled = Settings.svSYS_PkrInfoShw;
            // NoAnimi is set from the same stored string as UsrAllowAnimiBegin, and OnDisappearing
            // writes NoAnimi back to that setting.
            NoAnimi.IsToggled = Convert.ToBoolean(Settings.svSYS_UsrAllowAnimiBegin);
            ChkKeepScreenOn.IsToggled = Convert.ToBoolean(Settings.svSYS_KeepScreenOn);

            // Runs last, after every control already holds its stored state.
            AnimiStartX();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Subscribed here and removed in OnDisappearing, so repeated visits do not stack
            // handlers on the static event, and the event does not keep a reference to the page
            // after it leaves.
            Connectivity.ConnectivityChanged +=Connectivity_ConnectivityChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            // Any failure while setting the status bar colour is swallowed, such as no registered
            // platform implementation or a missing Drk18thClr resource, so the saves below still
            // run.
            try
            {
                DependencyService.Get<IStatusBarPlatformSpecific>().SetColor((Color)Application.Current.Resources["Drk18thClr"]); ///تلوين المرشد الحالة    
            }
            catch (Exception)
            {
            }

            // Persists the switches. The first two settings are stored as "True"/"False" strings
            // and the other three as bools.
            Settings.svSYS_UsrAllowAnimiBegin = NoAnimi.IsToggled.ToString();
            Settings.svSYS_KeepScreenOn = ChkKeepScreenOn.IsToggled.ToString();
            Settings.svSYS_ShwCpyB4Cpy = SWShwCpyB4Cpy.IsToggled;
            Settings.svSYS_PkrInfoShw = SWSPkrInfoShw.IsToggled;
            Settings.svSYS_DrewShowPath = SWDrewShowPath.IsToggled;
        }

        /// <summary>
        /// Called by the layout system with the page size, possibly several times with the same
        /// values. The first part recomputes sizes on every call, using the user degree already
        /// held in svSYS_FontOpcDisplyUsrFSz. The block under the size-change check then switches
        /// that degree to the orientation's own value and recomputes again.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            ScreenWidth = width;
            ScreenHeight = height;
            // Truncated width written to Settings on every call; for example, 411.4 becomes 411.
            Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // Tiered increment: width 600 gives 600/70 = 8.57, truncated to 8; width 800 gives 13;
            // width 1000 gives 20. Anything at or under 450, including 0 or negative values, gives
            // 1.
            if (width <= 450)
            {
                FontOpcDifBy = 1;
            }
            else if (width > 450 && width < 700)
            {
                FontOpcDifBy = (int)(width / 70);
            }
            else if (width >= 700 && width < 900)
            {
                FontOpcDifBy = (int)(width / 60);
            }
            else if (width >= 900)
            {
                FontOpcDifBy = (int)(width / 50);
            }

            // Worked example with width 600 and a stored user degree of 2: FontOpcDifBy is 8, so
            // FontOpcMicroCapSz is 17, FontOpcMicro 20, FontOpcSmall 24, FontOpcMedium 27 and
            // FontOpcLarge 32.
            FontOpcMicroCapSz = 7 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;

            FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcUsrNamSiz = 11;
            // Integer division halves the increment, and the user degree is left out: increment 8
            // gives 14, and increment 13 gives 16.
            FontOpcMicroCap = 10 + FontOpcDifBy / 2;

            // At or under 500 the default 5 is kept. Above 500 the value is width/100 truncated,
            // so 501 gives 5 and 800 gives 8.
            if (width <= 500)
            {
                FontOpcX5X = 5;
            }
            else if (width > 500)
            {
                FontOpcX5X = (int)(width / 100);
            }
            else
            {
                FontOpcX5X = 5;
            }


            // Above 500 this is width/250 truncated: 501 through 749 give 2, and 750 gives 3.
            if (width <= 500)
            {
                FontOpcX2X = 2;
            }
            else if (width > 500)
            {
                FontOpcX2X = (int)(width / 250);
            }
            else
            {
                FontOpcX2X = 2;
            }

            // Above 500, width/150: 600 gives 4, and 900 gives 6.
            if (width <= 500)
            {
                FontOpcX3X = 3;
            }
            else if (width > 500)
            {
                FontOpcX3X = (int)(width / 150);
            }
            else
            {
                FontOpcX3X = 3;
            }

            // Above 500, width/10: 600 gives 60.
            if (width <= 500)
            {
                FontOpcX50X = 50;
            }
            else if (width > 500)
            {
                FontOpcX50X = (int)(width / 10);
            }
            else
            {
                FontOpcX50X = 50;
            }

            // Above 500, width/50: 600 gives 12.
            if (width <= 500)
            {
                FontOpcX10X = 10;
            }
            else if (width > 500)
            {
                FontOpcX10X = (int)(width / 50);
            }
            else
            {
                FontOpcX10X = 10;
            }

            // Above 500, width/33: 600 gives 18.
            if (width <= 500)
            {
                FontOpcX15X = 15;
            }
            else if (width > 500)
            {
                FontOpcX15X = (int)(width / 33);
            }
            else
            {
                FontOpcX15X = 15;
            }

            // Above 500, width/25: 600 gives 24.
            if (width <= 500)
            {
                FontOpcX20X = 20;
            }
            else if (width > 500)
            {
                FontOpcX20X = (int)(width / 25);
            }
            else
            {
                FontOpcX20X = 20;
            }

            // Above 500, width/20: 600 gives 30.
            if (width <= 500)
            {
                FontOpcX25X = 25;
            }
            else if (width > 500)
            {
                FontOpcX25X = (int)(width / 20);
            }
            else
            {
                FontOpcX25X = 25;
            }

            // Above 500, width/15: 600 gives 40.
            if (width <= 500)
            {
                FontOpcX30X = 30;
            }
            else if (width > 500)
            {
                FontOpcX30X = (int)(width / 15);
            }
            else
            {
                FontOpcX30X = 30;
            }

            if (ScreenWidth <= 500)
            {
                FontOpcX50X = 50;
            }
            else if (ScreenWidth > 500)
            {
                FontOpcX50X = (int)(ScreenWidth / 10);
            }
            else
            {
                FontOpcX50X = 50;
            }

            // Above 500, ScreenWidth/5: 600 gives 120, and 1000 gives 200.
            if (ScreenWidth <= 500)
            {
                FontOpcX100X = 100;
            }
            else if (ScreenWidth > 500)
            {
                FontOpcX100X = (int)(ScreenWidth / 5);
            }
            else
            {
                FontOpcX100X = 100;
            }

            // Runs only when the size differs from the last one handled, for example after a
            // rotation. Repeated calls with the same size skip the Settings writes and the
            // orientation switch.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;
                ScreenWidth = width;
                ScreenHeight = height;

                // Width greater than height is treated as landscape. The size is stored under the
                // H settings, and the user's added font degree comes from
                // svSYS_DeviceUsrFntSzDegAddLndW. Portrait stores under the V settings and takes
                // svSYS_DeviceUsrFntSzDegAdd instead.
                if (width > height)
                {
                    Settings.svSYS_DeviceWidthH = (int)width;
                    DeviceWidthH = Settings.svSYS_DeviceWidthH;
                    Settings.svSYS_DeviceHeightH = (int)height;
                    DeviceHeightH = Settings.svSYS_DeviceHeightH;

                    // Switching to the landscape degree overwrites the sizes computed above. With
                    // width 800, a previous degree of 2 and a landscape degree of 4, FontOpcDifBy
                    // is 13 and FontOpcSmall goes from 29 to 31.
                    Settings.svSYS_FontOpcDisplyUsrFSz = Settings.svSYS_DeviceUsrFntSzDegAddLndW;

                    if (width <= 450)
                    {
                        FontOpcDifBy = 1;
                    }
                    else if (width > 450 && width < 700)
                    {
                        FontOpcDifBy = (int)(width / 70);
                    }
                    else if (width >= 700 && width < 900)
                    {
                        FontOpcDifBy = (int)(width / 60);
                    }
                    else if (width >= 900)
                    {
                        FontOpcDifBy = (int)(width / 50);
                    }

                    FontOpcMicroCapSz = 7 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;

                    FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                    FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                    FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                    FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                    FontOpcUsrNamSiz = 11;
                    FontOpcMicroCap = 10 + FontOpcDifBy / 2;
                    // lblCap is sized directly rather than through a binding: it gets the small
                    // caption size in landscape and FontOpcMedium in portrait.
                    lblCap.FontSize = FontOpcMicroCap;

                    // Clears the portrait flag so that bindings on HidLndScp switch to the
                    // landscape layout.
                    HidLndScp = false;
                }
                else
                {
                    Settings.svSYS_DeviceWidthV = (int)width;
                    DeviceWidthV = Settings.svSYS_DeviceWidthV;
                    Settings.svSYS_DeviceHeightV = (int)height;
                    DeviceHeightV = Settings.svSYS_DeviceHeightV;

                    // Portrait uses its own stored degree. Whichever degree is stored here stays
                    // in svSYS_FontOpcDisplyUsrFSz for the first part of the next call.
                    Settings.svSYS_FontOpcDisplyUsrFSz = Settings.svSYS_DeviceUsrFntSzDegAdd;

                    if (width <= 450)
                    {
                        FontOpcDifBy = 1;
                    }
                    else if (width > 450 && width < 700)
                    {
                        FontOpcDifBy = (int)(width / 70);
                    }
                    else if (width >= 700 && width < 900)
                    {
                        FontOpcDifBy = (int)(width / 60);
                    }
                    else if (width >= 900)
                    {
                        FontOpcDifBy = (int)(width / 50);
                    }


                    FontOpcMicroCapSz = 7 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                    FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                    FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                    FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                    FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                    FontOpcUsrNamSiz = 11;
                    FontOpcMicroCap = 10 + FontOpcDifBy / 2;
                    lblCap.FontSize = FontOpcMedium;

                    HidLndScp = true;
                }
            }
        }



        /// <summary>
        /// Theme choices that the constructor searches for the entry whose CIx matches svDF_Theme;
        /// this must be set before that lookup.
        /// </summary>
        public ObservableCollection<Theme> Themex { get; set; }
        public Theme SelectedThemex { get; set; }

        bool isBusy = false;

        public string uri { get; set; }
    }
}
