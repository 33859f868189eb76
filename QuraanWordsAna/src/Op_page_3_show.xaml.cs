/*
 * Shows the results of a word search fetched as JSON from the backend, with the search settings
 * handed in through the constructor. The constructor stores those settings in bindable properties
 * and starts LoadItemsCommand, which builds a path-style request URL, keeps the raw reply in
 * PgCurStreem and fills ItemsListView sorted by INTX_A with a row count and an INTX_E total.
 * OnSizeAllocated recomputes the font and spacing values the XAML binds to, and when the size
 * really changes it rebuilds the list from PgCurStreem and switches stack orientation. Row taps
 * open Op_page_1; the buttons play a scale animation before navigating back, fetching the guide
 * text, opening a link, copying or toggling the zoom panels.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using System.Linq;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_3_show : ContentPage
    {
		/// <summary>
		/// PGnAM is the key sent to the guide endpoint in PgInfo_Clicked and is also passed to
		/// AAPageInfo.
		/// </summary>
		public string PGnAM = "Op_page_3_show";

        /// <summary>
        /// One client per page instance, reused by the search request and the guide request.
        /// </summary>
        readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// Copied from Settings once, when the page object is created.
        /// </summary>
        public int UsrTypX = Settings.svSYS_UsrTyp;
        private int xOpX;
        private int intA;
        private int intB;
        /// <summary>
        /// intC, intD and intE are never assigned in this class, so each goes into the request path
        /// as 0.
        /// </summary>
        private int intC;
        private int intD;
        private int intE;
        /// <summary>
        /// Read once at construction and sent as the last segment of the request path.
        /// </summary>
        private readonly int anaStep = Settings.svSYS_CurAnaStep;
        /// <summary>
        /// The "-" defaults keep these path segments from being empty; LoadItemsCommand overwrites
        /// only strA.
        /// </summary>
        private string strA = "-";
        private string strB = "-";
        private string strC = "-";
        private string strD = "-";
        private string strE = "-";
        /// <summary>
        /// Both dates are set to the same Settings.svSYS_DatSlct value in the constructor.
        /// </summary>
        private string datA = "";
        private string datB = "";
        /// <summary>
        /// Backing fields for the bound font and spacing properties; these starting values apply
        /// until OnSizeAllocated first runs.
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
        /// <summary>
        /// Last size handled by OnSizeAllocated; both start at 0, so the first non-zero allocation
        /// runs the rebuild block.
        /// </summary>
        private double SWidth;
        private double SHeight;
        /// <summary>
        /// True in portrait and false in landscape, as set at the end of OnSizeAllocated.
        /// </summary>
        private bool hidLndScp = true;
        private double _screenWidth;
        private double _screenHeight;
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
        private int cpylistCntJ;
        private bool findShwX;
        private int srthTyp;
        private string _cWrdX = "-";
        private string _pgCurStreem = "";
        private string _pgShwNam = Settings.svDF_OpraTYPNamShW;
        private int _tmpAccNo = Settings.svSYS_AccNo;
        private int srchFilNo = Settings.svDF_Srch3No;
        private string _srchFilNam = Settings.svDF_Srch3Nam;
        private bool isBusy;
        private bool shwAzOrd;
        private int fWOxRF;
        private int tWOxRT;
        private bool shwListV;
        private bool shwOrdWay;
        private bool shwNotXzooM;
        private string srchFilNotXBy = "-";
        private string srchFilNotX = "-";
        private int srchFilLinkTyp;
        private bool shwAyazooM;

        /// <summary>
        /// fNo and fNam name the search source, xWrdX is the word ("-" or empty means no word), fWx
        /// and tWx bound the range, and the last three describe the linked source.
        /// InitializeComponent must run first because xUsrNam and the other named elements exist
        /// only after it, and BindingContext = this lets the XAML bind to this page's properties.
        /// </summary>
        public Op_page_3_show(int fNo, string fNam, string xWrdX, int fWx, int tWx, string srchNotX, string srchByX, int srchLnkTyp)
        {
            InitializeComponent();
            BindingContext = this;

            xUsrNam.Text = Settings.svSYS_CurAnaStepNam;

            PgShwNam = "عرض البحث العام";
            datA = Settings.svSYS_DatSlct;
            datB = Settings.svSYS_DatSlct;

            FWOxRF = fWx;
            TWOxRT = tWx;
            CWrdX = xWrdX;

            SrchFilNo = fNo;
            SrchFilNam = fNam;

            SrchFilNotX = srchNotX;
            SrchFilNotXBy = srchByX;
            SrchFilLinkTyp = srchLnkTyp;            

            // Started without waiting: the constructor returns before any data arrives, and the
            // method handles its own exceptions.
            LoadItemsCommand();
        }
        /// <summary>
        /// Sets the status bar color through a platform service; any exception, such as no
        /// registered service or a missing resource key, is ignored so the page still appears.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                DependencyService.Get<IStatusBarPlatformSpecific>().SetColor((Color)Application.Current.Resources["Drk16thClr"]);
            }
            catch (Exception) { }

        }
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            ScreenWidth = width;
            ScreenHeight = height;

            // The raw width is kept in Settings as an int, fractions dropped.
            Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // Width breakpoints pick an extra size step added to every font below. Example: width
            // 630 gives 630/70 = 9, width 800 gives 800/60 = 13,
            // width 1000 gives 1000/50 = 20.
            if (width <= 450) { FontOpcDifBy = 1; }
            else if (width > 450 && width < 700) { FontOpcDifBy = (int)(width / 70); }
            else if (width >= 700 && width < 900) { FontOpcDifBy = (int)(width / 60); }
            else if (width >= 900) { FontOpcDifBy = (int)(width / 50); }

            // Each font is its base size plus the user's chosen offset plus the width step.
            // Example: width 800 and user offset 2 give step 13, so FontOpcSmall = 14 + 2 + 13 =
            // 29.
            FontOpcMicroCapSz = 7 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;

            FontOpcUsrNamSiz = 11;
            // Ignores the user offset and uses half the step with integer division: step 13 gives
            // 10 + 6 = 16.
            FontOpcMicroCap = 10 + FontOpcDifBy / 2;

            // Up to width 500 each spacing value keeps a fixed default; above it the value grows
            // as width divided by a constant. Example at width 1000: X5X 10, X2X 4, X3X 6, X10X
            // 20, X15X 30, X20X 40, X25X 50, X30X 66, X50X 100, X100X 200.
            if (width <= 500)
            {
                FontOpcX5X = 5;
            }
            else
            if (width > 500) { FontOpcX5X = (int)(width / 100); }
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

            if (ScreenWidth <= 500) { FontOpcX50X = 50; }
            else if (ScreenWidth > 500) { FontOpcX50X = (int)(ScreenWidth / 10); }
            else { FontOpcX50X = 50; }

            if (ScreenWidth <= 500) { FontOpcX100X = 100; }
            else if (ScreenWidth > 500) { FontOpcX100X = (int)(ScreenWidth / 5); }
            else { FontOpcX100X = 100; }

            // The block below runs only when the size differs from the last one handled, not on
            // every layout pass.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;

                ScreenWidth = width;
                ScreenHeight = height;

                // ShwListV is set only after a successful load, so PgCurStreem then holds a
                // non-empty JSON array that can be deserialized again.
                if (ShwListV == true)
                {
                    var items = JsonConvert.DeserializeObject<List<QuraanWordsAna.Models.sp_MobApp_ABC_Get>>(PgCurStreem);
                    // The ListView is emptied before the freshly deserialized list is bound, so
                    // rows are rebuilt for the new size.
                    ItemsListView.ItemsSource = null;
                    ItemsListView.ItemsSource = items.OrderBy(x => x.INTX_A).ToList();
                    // ListCnt shows the row count and ListlTRCnt the INTX_E total; two rows with
                    // INTX_E 3 and 4 show " ( 2 )" and "( 7 )".
                    ListCnt.Text = " ( " + items.Count().ToString() + " )";
                    ListlTRCnt.Text = "( " + items.Sum(c => c.INTX_E).ToString() + " )";
                }

                // Landscape only when width is strictly greater; a square size is treated as
                // portrait.
                if (width > height)
                {
                    StkDtLx.Orientation = StackOrientation.Horizontal;
                    StkDtLxZ.Orientation = StackOrientation.Horizontal;
                    HidLndScp = false;
                }
                else
                {
                    StkDtLx.Orientation = StackOrientation.Vertical;
                    StkDtLxZ.Orientation = StackOrientation.Vertical;
                    HidLndScp = true;
                }
            }

        }       
        /// <summary>
        /// Every setter stores the value and raises PropertyChanged with its own name, even when
        /// the value is unchanged, so bound XAML elements refresh.
        /// </summary>
        public double ScreenWidth { get { return _screenWidth; }set{_screenWidth = value;OnPropertyChanged("ScreenWidth");}}
        public double ScreenHeight { get { return _screenHeight; }set {_screenHeight = value;OnPropertyChanged("ScreenHeight");}}
        public int FontOpcHeigh { get { return _fontOpcHeigh; } set { _fontOpcHeigh = value; OnPropertyChanged("FontOpcHeigh"); } }
        public int FontOpcDifBy { get { return _fontOpcDifBy; } set { _fontOpcDifBy = value; OnPropertyChanged("FontOpcDifBy"); } }
        public int FontOpcUsrNamSiz { get { return _fontOpcUsrNamSiz; } set { _fontOpcUsrNamSiz = value; OnPropertyChanged("FontOpcUsrNamSiz"); } }
        public int FontOpcMicroCapSz { get { return _fontOpcMicroCapSz; } set { _fontOpcMicroCapSz = value; OnPropertyChanged("FontOpcMicroCapSz"); } }
        public int FontOpcMicroCap { get { return _fontOpcMicroCap; } set { _fontOpcMicroCap = value; OnPropertyChanged("FontOpcMicroCap"); } }
        public int FontOpcMicro { get { return _fontOpcMicro; } set { _fontOpcMicro = value; OnPropertyChanged("FontOpcMicro"); } }
        public int FontOpcSmall { get { return _fontOpcSmall; } set { _fontOpcSmall = value; OnPropertyChanged("FontOpcSmall"); } }
        public int FontOpcMedium { get { return _fontOpcMedium; } set { _fontOpcMedium = value; OnPropertyChanged("FontOpcMedium"); } }
        public int FontOpcLarge { get { return _fontOpcLarge; } set { _fontOpcLarge = value; OnPropertyChanged("FontOpcLarge"); } }
        public int FontOpcTitle { get { return _fontOpcTitle; } set { _fontOpcTitle = value; OnPropertyChanged("FontOpcTitle"); } }
        public bool HidLndScp { get { return hidLndScp; } set { hidLndScp = value; OnPropertyChanged("HidLndScp"); } }
        public int FontOpcX2X { get { return _fontOpcX2X; } set { _fontOpcX2X = value; OnPropertyChanged("FontOpcX2X"); } }
        public int FontOpcX3X { get { return _fontOpcX3X; } set { _fontOpcX3X = value; OnPropertyChanged("FontOpcX3X"); } }
        public int FontOpcX5X { get { return _fontOpcX5X; } set { _fontOpcX5X = value; OnPropertyChanged("FontOpcX5X"); } }
        public int FontOpcX10X { get { return _fontOpcX10X; } set { _fontOpcX10X = value; OnPropertyChanged("FontOpcX10X"); } }
        public int FontOpcX15X { get { return _fontOpcX15X; } set { _fontOpcX15X = value; OnPropertyChanged("FontOpcX15X"); } }
        public int FontOpcX20X { get { return _fontOpcX20X; } set { _fontOpcX20X = value; OnPropertyChanged("FontOpcX20X"); } }
        public int FontOpcX25X { get { return _fontOpcX25X; } set { _fontOpcX25X = value; OnPropertyChanged("FontOpcX25X"); } }
        public int FontOpcX30X { get { return _fontOpcX30X; } set { _fontOpcX30X = value; OnPropertyChanged("FontOpcX30X"); } }
        public int FontOpcX50X { get { return _fontOpcX50X; } set { _fontOpcX50X = value; OnPropertyChanged("FontOpcX50X"); } }
        public int FontOpcX100X { get { return _fontOpcX100X; } set { _fontOpcX100X = value; OnPropertyChanged("FontOpcX100X"); } }
        public int CpylistCntJ { get { return cpylistCntJ; }set { cpylistCntJ = value; OnPropertyChanged("CpylistCntJ"); } }
        public bool FindShwX { get { return findShwX; }set { findShwX = value; OnPropertyChanged("FindShwX"); } }
        public int SrthTyp { get { return srthTyp; }set { srthTyp = value; OnPropertyChanged("SrthTyp"); } }
        public string CWrdX { get { return _cWrdX; } set { _cWrdX = value; OnPropertyChanged("CWrdX"); } }
        public string PgCurStreem { get { return _pgCurStreem; } set { _pgCurStreem = value; OnPropertyChanged("PgCurStreem"); } }
        public string PgShwNam { get { return _pgShwNam; } set { _pgShwNam = value; OnPropertyChanged("PgShwNam"); } }
        public int tmpAccNo { get { return _tmpAccNo; } set { _tmpAccNo = value; OnPropertyChanged("tmpAccNo"); } }
        public int SrchFilNo { get { return srchFilNo; } set { srchFilNo = value; OnPropertyChanged("SrchFilNo"); } }
        public string SrchFilNam { get { return _srchFilNam; } set { _srchFilNam = value; OnPropertyChanged("SrchFilNam"); } }

        public bool IsBusy { get { return isBusy; }set { isBusy = value; OnPropertyChanged("IsBusy"); } }
        public bool ShwAzOrd { get { return shwAzOrd; }set { shwAzOrd = value; OnPropertyChanged("ShwAzOrd"); } }
        public int FWOxRF { get { return fWOxRF; }set { fWOxRF = value; OnPropertyChanged("FWOxRF"); } }
        public int TWOxRT { get { return tWOxRT; }set { tWOxRT = value; OnPropertyChanged("TWOxRT"); } }
        public bool ShwListV { get { return shwListV; }set { shwListV = value; OnPropertyChanged("ShwListV"); } }
        public bool ShwOrdWay { get { return shwOrdWay; }set { shwOrdWay = value; OnPropertyChanged("ShwOrdWay"); } }
        public bool ShwNotXzooM { get { return shwNotXzooM; }set { shwNotXzooM = value; OnPropertyChanged("ShwNotXzooM"); } }

        public string SrchFilNotXBy { get { return srchFilNotXBy; } set { srchFilNotXBy = value; OnPropertyChanged("SrchFilNotXBy"); } }
        public string SrchFilNotX { get { return srchFilNotX; } set { srchFilNotX = value; OnPropertyChanged("SrchFilNotX"); } }
        public int SrchFilLinkTyp { get { return srchFilLinkTyp; }set { srchFilLinkTyp = value; OnPropertyChanged("SrchFilLinkTyp"); } }
        public bool ShwAyazooM { get { return shwAyazooM; }set { shwAyazooM = value; OnPropertyChanged("ShwAyazooM"); } }

        /// <summary>
        /// Fetches the search results and fills the list; runs once from the constructor, and any
        /// failure ends in the same no-data alert.
        /// </summary>
        private async void LoadItemsCommand()
        {
            try
            {
                // A missing word selects operation 34 with strA "-"; any other word selects 33 and
                // is sent as strA.
                if (CWrdX == "-" || CWrdX == "" || CWrdX == null)
                {
                    xOpX = 34;
                    strA = "-";
                }
                else
                {
                    xOpX = 33;
                    strA = CWrdX;
                }

                intA = FWOxRF;
                intB = TWOxRT;

                // Segments follow this fixed order: school number, operation, five ints, five
                // strings, two dates, step, all joined unescaped. Example with no word and range 1
                // to 7: .../SpAdABCGet/{school}/34/1/7/0/0/0/-/-/-/-/-/{date}/{date}/{step}.
                string _strCrntRec = (App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX+"/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" +
                    intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" +  datB + "/" + anaStep);

                IsBusy = true;
                // If this request throws, the catch below resets IsBusy and shows the no-data
                // alert.
                string json_KList = await httpClient.GetStringAsync(_strCrntRec);
                IsBusy = false;

                // The raw reply is kept before the empty check; OnSizeAllocated rebuilds the list
                // from it later.
                PgCurStreem = json_KList;

                // null, empty and "[]" all count as no results: the alert shows, ShwListV stays
                // false and the list is left untouched.
                if (json_KList == null || json_KList == "" || json_KList == "[]")
                {
                    await DisplayAlert("خطأ", " البيانات غير متوفرة   ", "ok");
                    return;
                }

                // Malformed JSON throws here and lands in the catch below.
                var items = JsonConvert.DeserializeObject<List<QuraanWordsAna.Models.sp_MobApp_ABC_Get>>(PgCurStreem);
                ItemsListView.ItemsSource = items.OrderBy(x => x.INTX_A).ToList();
                ListCnt.Text = " ( " + items.Count().ToString() + " )";
                ListlTRCnt.Text = "( " + items.Sum(c => c.INTX_E).ToString() + " )";
                // Turning this on lets later size changes rebuild the list from PgCurStreem.
                ShwListV = true;
            }
            catch (Exception)
            {
                IsBusy = false;
                await DisplayAlert("خطأ", " البيانات غير متوفرة   ", "ok");
            }
        }
        /// <summary>
        /// Each animation step is awaited, so the back navigation starts only after the button has
        /// grown and shrunk again.
        /// </summary>
        private async void arr2back_Clicked(object sender, EventArgs e)
        {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);
            try
            {
                // Errors from closing the modal page are ignored.
                await this.Navigation.PopModalAsync();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Without internet only a notice is shown; with it, the guide text for this page is stored
        /// in Settings before AAPageInfo is pushed.
        /// </summary>
        private async void PgInfo_Clicked(object sender, EventArgs e)
        {
            await PgInfo.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await PgInfo.ScaleTo(1, 100, Easing.CubicIn);

            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    IsBusy = true;
                    // If this request fails, the catch only clears IsBusy and no info page opens.
                    Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAppUseGuide/" + App.GuideSys + "/" + PGnAM);
                    IsBusy = false;
                    await this.Navigation.PushModalAsync(new AAPageInfo(PGnAM,PgShwNam));
                }
                catch (Exception) { IsBusy = false; }
            }
            else 
            { 
                IsBusy = false; 
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق"); 
            }
        }

        /// <summary>
        /// Opens Op_page_1 for the tapped row, passing its INTX_A converted to int.
        /// </summary>
        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                var item = e.SelectedItem as QuraanWordsAna.Models.sp_MobApp_ABC_Get;
                // Clearing the selection below raises this event again with a null item, which
                // returns here.
                if (item == null)
                    return;

                await this.Navigation.PushModalAsync(new Op_page_1(Convert.ToInt32(item.INTX_A)));                
                // Clearing the selection lets the same row be tapped again later.
                ItemsListView.SelectedItem = null;                
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Opens the zoom view by setting ShwNotXzooM; arrHid_Clicked clears it.
        /// </summary>
        private async void btnZoom_Clicked(object sender, EventArgs e)
        {
            await btnZoom.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await btnZoom.ScaleTo(1, 100, Easing.CubicIn);

            ShwNotXzooM = true;
        }
        private async void btnLinkOpn_Clicked(object sender, EventArgs e)
        {

            // The two link buttons animate one after the other, each step awaited, before the link
            // opens.
            await btnOpnLink.ScaleTo(2, 100, Easing.CubicInOut);
            await btnOpnLinkS.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await btnOpnLink.ScaleTo(1, 100, Easing.CubicIn);
            await btnOpnLinkS.ScaleTo(1, 100, Easing.CubicIn);
            // SrchFilNotXBy, passed to the constructor, is opened as a link in the system browser;
            // a source that is not a valid address opens nothing.
            try { await Browser.OpenAsync(SrchFilNotXBy, BrowserLaunchMode.SystemPreferred); }
            catch (Exception) { }
        }
        /// <summary>
        /// Hides the zoom view opened by btnZoom_Clicked, after its own animation.
        /// </summary>
        private async void arrHid_Clicked(object sender, EventArgs e)
        {
            await arrHid.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await arrHid.ScaleTo(1, 100, Easing.CubicIn);
            ShwNotXzooM = false;
        }
        /// <summary>
        /// Clears ShwAyazooM at once, with no animation.
        /// </summary>
        private void arrHidAya_Clicked(object sender, EventArgs e)
        {
            ShwAyazooM = false;
        }
        /// <summary>
        /// GetCopyShare is awaited only after the button animation has finished.
        /// </summary>
        private async void btnCpy_Clicked(object sender, EventArgs e)
        {
            await btnCpy.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await btnCpy.ScaleTo(1, 100, Easing.CubicIn);
            await GetCopyShare();
        }        
    }
}
