/*
 * Drives a Xamarin.Forms page that shows values taken from Helpers.Settings, rescales a set of
 * bindable font and spacing sizes whenever the page is laid out, and fades lblConnct in or out as
 * network access changes. The constructor copies settings into fields and raises change
 * notifications, OnAppearing and OnDisappearing pair the connectivity subscription, and
 * OnSizeAllocated recomputes every size from the width, pushing it through property setters that
 * call OnPropertyChanged so the XAML bindings against this page update. The back button pops the
 * modal after a scale animation. The info button first downloads a guide string into settings,
 * then opens AAPageInfo, and the swipe items open Op_page_1 for the selected record.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using Xamarin.Essentials;
using QuraanWordsAna.Models;
using System.Net.Http;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_17 : ContentPage
    {
        /// <summary>
        /// Set to 0 at construction and not read or written by any other code on this page.
        /// </summary>
        private int xOpX = 0;

        /// <summary>
        /// Page key used both as the last segment of the guide request URL in PgInfo_Clicked and as
        /// the first argument to AAPageInfo.
        /// </summary>
        public string PGnAM = "Op_page_17";

        int intA, intB, intC, intD, intE;
        string strA = "-", strB = "-", strC = "-", strD = "-", strE = "-";
        string datA = "";
        string datB = "";

        /// <summary>
        /// One client per page instance, used only by PgInfo_Clicked for the guide download.
        /// </summary>
        private readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// Field initializers read these settings once when the page is constructed, so later
        /// changes to the settings are not reflected here.
        /// </summary>
        public int UsrTypX = Helpers.Settings.svSYS_UsrTyp;
        private readonly int anaStep = Helpers.Settings.svSYS_CurAnaStep;

        /// <summary>
        /// Defaults that bindings see until the first OnSizeAllocated call overwrites most of them;
        /// _fontOpcHeigh and _fontOpcTitle are never recomputed here.
        /// </summary>
        private int _fontOpcHeigh = 50;
        private int _fontOpcDifBy = 50;
        private int _fontOpcUsrNamSiz = 11;
        private int _fontOpcMicroCapSz = 7;
        private int _fontOpcMicroCap = 9;
        private int _fontOpcMicro = 11;
        private int _fontOpcSmall = 14;
        private int _fontOpcMedium = 17;
        private int _fontOpcLarge = 22;
        private int _fontOpcTitle = 25;
        private bool hidLndScp = true;
        private int _fontOpcX2X = 2;
        private int _fontOpcX3X = 3;
        private int _fontOpcX5X = 5;
        private int _fontOpcX10X = 10;
        private int _fontOpcX15X = 15;
        private int _fontOpcX20X = 20;
        private int _fontOpcX25X = 25;
        private int _fontOpcX30X = 30;
        private int _fontOpcX50X = 50;
        private int _fontOpcX100X = 100;

        /// <summary>
        /// Last size for which orientation was evaluated; both start at 0, so the first allocation
        /// with a real size always runs the orientation branch in OnSizeAllocated.
        /// </summary>
        double SWidth;
        double SHeight;

        private double _screenWidth;
        private double _screenHeight;

        string _pgCurStreem = "";
        /// <summary>
        /// Initialized from the same setting that the constructor assigns again through PgShwNam,
        /// so the value is the same but the second assignment raises a change notification.
        /// </summary>
        string _pgShwNam = Helpers.Settings.svDF_OpraTYPNamShW;
        int _tmpAccNo = Helpers.Settings.svSYS_AccNo;

        bool findShwX = false;
        int srthTyp = 0;

        bool isBusy;
        bool shwXpikA = false;
        bool shwXpikB = false;

        public Op_page_17()
        {
            // InitializeComponent must run first because the following lines write to the named
            // controls xUsrNam and EntAccID that it creates.
            InitializeComponent();
            // Bindings in the XAML resolve against this page's own properties, so every setter
            // below that calls OnPropertyChanged refreshes the matching view.
            BindingContext = this;

            xUsrNam.Text = Helpers.Settings.svSYS_CurAnaStepNam;
            // Assigned through the property rather than the field so the bound label is notified.
            PgShwNam = Helpers.Settings.svDF_OpraTYPNamShW;
            EntAccID.Text = Helpers.Settings.svSYS_AccNo.ToString();
            // datA and datB both start from the same selected-date setting.
            datA = Helpers.Settings.svSYS_DatSlct;
            datB = Helpers.Settings.svSYS_DatSlct;
            // Setting these through their properties notifies bindings of the initial hidden state
            // and search type 0.
            FindShwX = false;

            ShwXpikA = false;
            ShwXpikB = false;
            
            SrthTyp = 0;

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // This handler is attached on every appearance and detached in OnDisappearing, so
            // only one subscription is active while the page is shown.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

        }

        protected override void OnDisappearing()
        {
            // Detached before the base call so no connectivity change reaches the page during
            // teardown.
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            base.OnDisappearing();
        }

        /// <summary>
        /// Runs as async void, so any exception not caught here would be unobserved; the catch
        /// turns failures into an alert instead.
        /// </summary>
        private async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            try
            {
                // With internet access the warning label fades to transparent over 250 ms; any
                // other NetworkAccess value fades it back in.
                if (e.NetworkAccess == NetworkAccess.Internet)
                {
                    // Awaiting the ContinueWith task instead of the FadeTo task means a faulted or
                    // cancelled animation is not rethrown here, since the empty continuation
                    // completes normally.
                    await lblConnct.FadeTo(0, 250).ContinueWith((result) => { });
                }
                else
                {
                    await lblConnct.FadeTo(1, 250).ContinueWith((result) => { });
                }
            }
            catch (Exception)
            {
                await DisplayAlert("خطأ", "ex 1", "موافق");
            }
        }

        /// <summary>
        /// Called on every layout pass; recomputes all size properties from width and the user font
        /// offset svSYS_FontOpcDisplyUsrFSz, and also publishes the width to settings.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            ScreenWidth = width;
            ScreenHeight = height;
            Helpers.Settings.svSYS_FontOpcDisplyWidth = (int)width;
            // Picks a step added to every base font size. Example: width 600 falls in the middle
            // band, so 600 / 70 = 8.57, truncated to 8; width 1000 gives 1000 / 50 = 20; any width
            // up to 450 gives 1.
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
            // Each size is a fixed base plus the user offset plus the width step. With width 600
            // and a user offset of 0, FontOpcSmall = 14 + 0 + 8 = 22 and FontOpcLarge = 22 + 0 + 8
            // = 30.
            FontOpcMicroCapSz = 7 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcUsrNamSiz = 11;
            // Uses half the step with integer division and ignores the user offset: step 8 gives
            // 10 + 4 = 14, step 1 gives 10 + 0 = 10.
            FontOpcMicroCap = 10 + FontOpcDifBy / 2;
            // Spacing values keep fixed defaults up to width 500 and scale with width above it.
            // Example at width 800: X5X = 8, X2X = 3, X3X = 5. The trailing else branches are
            // reached only when width is NaN, where both comparisons are false.
            if (width <= 500) { FontOpcX5X = 5; }
            else if (width > 500) { FontOpcX5X = (int)(width / 100); }
            else { FontOpcX5X = 5; }
            if (width <= 500) { FontOpcX2X = 2; }
            else if (width > 500) { FontOpcX2X = (int)(width / 250); }
            else { FontOpcX2X = 2; }
            if (width <= 500) { FontOpcX3X = 3; }
            else if (width > 500) { FontOpcX3X = (int)(width / 150); }
            else { FontOpcX3X = 3; }

            // At width 800, X50X = 80, X10X = 16, X15X = 24 (800 / 33 truncated), X20X = 32, X25X
            // = 40, X30X = 53.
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

            // ScreenWidth was set to width at the top of this method, so this produces the same
            // X50X as the width-based block above.
            if (ScreenWidth <= 500) { FontOpcX50X = 50; }
            else if (ScreenWidth > 500) { FontOpcX50X = (int)(ScreenWidth / 10); }
            else { FontOpcX50X = 50; }
            // At width 800 this gives 800 / 5 = 160, and 100 at width 500 or less.
            if (ScreenWidth <= 500) { FontOpcX100X = 100; }
            else if (ScreenWidth > 500) { FontOpcX100X = (int)(ScreenWidth / 5); }
            else { FontOpcX100X = 100; }


            // Orientation work runs only when the size actually changed, so repeated layout passes
            // at the same size leave lblCap and HidLndScp alone.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;
                ScreenWidth = width;
                ScreenHeight = height;
                // Width greater than height counts as landscape and uses the smaller caption size;
                // a square or portrait size uses FontOpcMedium and sets HidLndScp back to true.
                if (width > height)
                {
                    lblCap.FontSize = FontOpcMicroCap;
                    HidLndScp = false;
                }
                else
                {
                    lblCap.FontSize = FontOpcMedium;
                    HidLndScp = true;
                }
            }
        }

        /// <summary>
        /// Holds the width from the latest OnSizeAllocated and notifies bindings on every set.
        /// </summary>
        public double ScreenWidth
        {
            get
            {
                return _screenWidth;
            }
            set
            {
                _screenWidth = value;
                OnPropertyChanged(nameof(ScreenWidth));
            }
        }
        public double ScreenHeight
        {
            get
            {
                return _screenHeight;
            }
            set
            {
                _screenHeight = value;
                OnPropertyChanged(nameof(ScreenHeight));
            }
        }

        /// <summary>
        /// Each property from here on stores its value and raises OnPropertyChanged on every
        /// assignment, even when the value is unchanged, so OnSizeAllocated re-notifies all of them
        /// on each layout pass.
        /// </summary>
        public int FontOpcHeigh
        {
            get
            {
                return _fontOpcHeigh;
            }
            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged(nameof(FontOpcHeigh));
            }
        }
        public int FontOpcDifBy
        {
            get
            {
                return _fontOpcDifBy;
            }
            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged(nameof(FontOpcDifBy));
            }
        }
        public int FontOpcUsrNamSiz
        {
            get
            {
                return _fontOpcUsrNamSiz;
            }
            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged(nameof(FontOpcUsrNamSiz));
            }
        }

        public int FontOpcMicroCapSz
        {
            get
            {
                return _fontOpcMicroCapSz;
            }
            set
            {
                _fontOpcMicroCapSz = value;
                OnPropertyChanged(nameof(FontOpcMicroCapSz));
            }
        }
        public int FontOpcMicroCap
        {
            get
            {
                return _fontOpcMicroCap;
            }
            set
            {
                _fontOpcMicroCap = value;
                OnPropertyChanged(nameof(FontOpcMicroCap));
            }
        }
        public int FontOpcMicro
        {
            get
            {
                return _fontOpcMicro;
            }
            set
            {
                _fontOpcMicro = value;
                OnPropertyChanged(nameof(FontOpcMicro));
            }
        }
        public int FontOpcSmall
        {
            get
            {
                return _fontOpcSmall;
            }
            set
            {
                _fontOpcSmall = value;
                OnPropertyChanged(nameof(FontOpcSmall));
            }
        }
        public int FontOpcMedium
        {
            get
            {
                return _fontOpcMedium;
            }
            set
            {
                _fontOpcMedium = value;
                OnPropertyChanged(nameof(FontOpcMedium));
            }
        }
        public int FontOpcLarge
        {
            get
            {
                return _fontOpcLarge;
            }
            set
            {
                _fontOpcLarge = value;
                OnPropertyChanged(nameof(FontOpcLarge));
            }
        }
        public int FontOpcTitle
        {
            get
            {
                return _fontOpcTitle;
            }
            set
            {
                _fontOpcTitle = value;
                OnPropertyChanged(nameof(FontOpcTitle));
            }
        }
        /// <summary>
        /// True for portrait or square sizes and false for landscape, as set in OnSizeAllocated.
        /// </summary>
        public bool HidLndScp
        {
            get
            {
                return hidLndScp;
            }
            set
            {
                hidLndScp = value;
                OnPropertyChanged(nameof(HidLndScp));
            }
        }
        public int FontOpcX2X
        {
            get
            {
                return _fontOpcX2X;
            }
            set
            {
                _fontOpcX2X = value;
                OnPropertyChanged(nameof(FontOpcX2X));
            }
        }
        public int FontOpcX3X
        {
            get
            {
                return _fontOpcX3X;
            }
            set
            {
                _fontOpcX3X = value;
                OnPropertyChanged(nameof(FontOpcX3X));
            }
        }
        public int FontOpcX5X
        {
            get
            {
                return _fontOpcX5X;
            }
            set
            {
                _fontOpcX5X = value;
                OnPropertyChanged(nameof(FontOpcX5X));
            }
        }
        public int FontOpcX10X
        {
            get
            {
                return _fontOpcX10X;
            }
            set
            {
                _fontOpcX10X = value;
                OnPropertyChanged(nameof(FontOpcX10X));
            }
        }
        public int FontOpcX15X
        {
            get
            {
                return _fontOpcX15X;
            }
            set
            {
                _fontOpcX15X = value;
                OnPropertyChanged(nameof(FontOpcX15X));
            }
        }
        public int FontOpcX20X
        {
            get
            {
                return _fontOpcX20X;
            }
            set
            {
                _fontOpcX20X = value;
                OnPropertyChanged(nameof(FontOpcX20X));
            }
        }
        public int FontOpcX25X
        {
            get
            {
                return _fontOpcX25X;
            }
            set
            {
                _fontOpcX25X = value;
                OnPropertyChanged(nameof(FontOpcX25X));
            }
        }
        public int FontOpcX30X
        {
            get
            {
                return _fontOpcX30X;
            }
            set
            {
                _fontOpcX30X = value;
                OnPropertyChanged(nameof(FontOpcX30X));
            }
        }
        public int FontOpcX50X
        {
            get
            {
                return _fontOpcX50X;
            }
            set
            {
                _fontOpcX50X = value;
                OnPropertyChanged(nameof(FontOpcX50X));
            }
        }
        public int FontOpcX100X
        {
            get
            {
                return _fontOpcX100X;
            }
            set
            {
                _fontOpcX100X = value;
                OnPropertyChanged(nameof(FontOpcX100X));
            }
        }

        /// <summary>
        /// Starts false from the constructor; no other code on this page changes it.
        /// </summary>
        public bool FindShwX
        {
            get
            {
                return findShwX;
            }
            set
            {
                findShwX = value;
                OnPropertyChanged(nameof(FindShwX));
            }
        }
        /// <summary>
        /// Starts at 0 from the constructor and is not changed by any other code on this page.
        /// </summary>
        public int SrthTyp
        {
            get
            {
                return srthTyp;
            }
            set
            {
                srthTyp = value;
                OnPropertyChanged(nameof(SrthTyp));
            }
        }

        public string PgCurStreem
        {
            get
            {
                return _pgCurStreem;
            }
            set
            {
                _pgCurStreem = value;
                OnPropertyChanged(nameof(PgCurStreem));
            }
        }
        public string PgShwNam
        {
            get
            {
                return _pgShwNam;
            }
            set
            {
                _pgShwNam = value;
                OnPropertyChanged(nameof(PgShwNam));
            }
        }
        /// <summary>
        /// Backed by the account number read from settings at construction.
        /// </summary>
        public int tmpAccNo
        {
            get
            {
                return _tmpAccNo;
            }
            set
            {
                _tmpAccNo = value;
                OnPropertyChanged(nameof(tmpAccNo));
            }
        }

        /// <summary>
        /// Set to true only while the guide is downloaded in PgInfo_Clicked and reset to false on
        /// success, on failure and when offline.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// Both flags are set to false in the constructor and not changed elsewhere in this page.
        /// </summary>
        public bool ShwXpikA
        {
            get
            {
                return shwXpikA;
            }
            set
            {
                shwXpikA = value;
                OnPropertyChanged(nameof(ShwXpikA));
            }
        }
        public bool ShwXpikB
        {
            get
            {
                return shwXpikB;
            }
            set
            {
                shwXpikB = value;
                OnPropertyChanged(nameof(ShwXpikB));
            }
        }

        /// <summary>
        /// The scale-up, pause and scale-down animations complete before navigation, so the tap
        /// feedback shows before the modal is popped.
        /// </summary>
        private async void arr2back_Clicked(object sender, EventArgs e)
        {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);
            try
            {
                // Any exception from PopModalAsync is discarded, leaving the user on this page
                // with no message.
                await Navigation.PopModalAsync();
            }
            catch (Exception) { }
        }

        private async void PgInfo_Clicked(object sender, EventArgs e)
        {
            //---------------------------- info animation 
            await PgInfo.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await PgInfo.ScaleTo(1, 100, Easing.CubicIn);
            // The request is attempted only when internet access is reported; otherwise an alert
            // is shown and nothing is fetched.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    IsBusy = true;
                    // The URL is built from App.AzureBackendUrl, the fixed path segment,
                    // App.GuideSys and PGnAM. The response is stored in svDF_AppUseGuideStreem
                    // before AAPageInfo is created, so the info page is pushed only after a
                    // successful download.
                    Helpers.Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAppUseGuide/" + App.GuideSys + "/" + PGnAM);
                    IsBusy = false;
                    await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam));
                }
                catch (Exception)
                {
                    // A failed download or push just clears the busy flag; no alert is shown and
                    // the page stays open.
                    IsBusy = false;
                }
            }
            else { IsBusy = false; await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق"); }
        }

        private async void Op1_Invoked(object sender, EventArgs e)
        {
            // If the swipe item's CommandParameter is not an sp_MobApp_ABC_Get, the cast yields
            // null and the handler returns without navigating.
            var item = (sender as SwipeItem).CommandParameter as sp_MobApp_ABC_Get;
            if (item == null) { return; }
            else { await Navigation.PushModalAsync(new Op_page_1(Convert.ToInt32(item.INTX_H))); }
        }
        /// <summary>
        /// Performs the same steps as Op1_Invoked and also opens Op_page_1 with the record's INTX_H
        /// value converted to int.
        /// </summary>
        private async void Op17_Invoked(object sender, EventArgs e)
        {
            var item = (sender as SwipeItem).CommandParameter as sp_MobApp_ABC_Get;
            if (item == null) { return; }
            else { await Navigation.PushModalAsync(new Op_page_1(Convert.ToInt32(item.INTX_H))); }
        }
        private void btnAya2shw_Clicked(object sender, EventArgs e)
        {
            
        }
    }
}
