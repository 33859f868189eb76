/*
 * Code-behind for a Xamarin.Forms page that acts as its own binding source. The constructor binds
 * the page to itself, seeds labels and flags from Settings and fills a two-entry search-type
 * picker. Each time the page appears, OnAppearing loads the JSON list stored in
 * Settings.svDF_SuraNamS_Streem, sorted by INTX_A, into the from and to pickers. OnSizeAllocated
 * turns the page width into font sizes and spacing values and, when the size really changes,
 * rebinds the result list and switches stack layouts between landscape and portrait. Every
 * property setter raises PropertyChanged, so XAML bindings follow these values, and a connectivity
 * handler that lives only while the page is shown fades a connection label in or out.
 */
using Newtonsoft.Json;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using QuraanWordsAna.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;
using Font = Xamarin.Forms.Font;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_8 : ContentPage
    {
        /// <summary>
        /// Backing fields for the notifying properties below. SWidth and SHeight are the exception:
        /// they record the last size OnSizeAllocated acted on.
        /// </summary>
        private int xOpX;
        private int intA;
        private int intB;
        private int intC;
        private int intD;
        private int intE;
        /// <summary>
        /// These start at 0, so the first allocation with a nonzero width or height always runs the
        /// layout branch in OnSizeAllocated.
        /// </summary>
        private double SWidth;
        private double SHeight;
        private bool shwListV;
        private bool findShwX;
        private int srthTyp;
        private int cpylistCntJ;
        private int fIDxORD;
        private int tIDxORD;
        private bool spIDxORDbtw;
        private int imgtSuraFW;
        private int suraDataMaxAya;
        private int suraDataWcnt;
        private int suraDataID;
        private bool isBusy;
        private bool shwXpikA;
        private bool shwXpikB;

        /// <summary>
        /// Page name kept as a plain public string; nothing here reads it.
        /// </summary>
        public string PGnAM = "Op_page_8";
        private readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// These initializers read Settings once, when the page object is built, so later changes
        /// in Settings do not reach these fields.
        /// </summary>
        public Int32 UsrTypX = Settings.svSYS_UsrTyp;
        private readonly Int32 anaStep = Settings.svSYS_CurAnaStep;
        /// <summary>
        /// Text fields start as "-" rather than null.
        /// </summary>
        private String strA = "-", strB = "-";
        private String strC = "-";
        private String strD = "-";
        private String strE = "-";
        /// <summary>
        /// Both date strings are overwritten in the constructor with the same selected date from
        /// Settings.
        /// </summary>
        private string datA = "";
        private string datB = "";
        string ProdWW = "";
        string ProdWWJJ = "";

        //------------------ font

        private double _screenWidth;
        /// <summary>
        /// Defaults used by bindings until the first OnSizeAllocated pass replaces most of them.
        /// FontOpcTitle and FontOpcHeigh are never recomputed, so they keep these values.
        /// </summary>
        private double _screenHeight;
        private int _fontOpcHeigh = 50;
        /// <summary>
        /// This starts at 50, but OnSizeAllocated always replaces it with a value of 1 or more,
        /// depending on width.
        /// </summary>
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
        /// True matches the portrait layout; OnSizeAllocated sets it to false when width exceeds
        /// height.
        /// </summary>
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
        /// Initialized from Settings here and set again through the property in the constructor,
        /// which also raises PropertyChanged.
        /// </summary>
        private bool _usrAllowAnimiBegin = Convert.ToBoolean(Settings.svSYS_UsrAllowAnimiBegin);
        private string _pgCurStreem = "";
        private string _pgShwNam = Settings.svDF_OpraTYPNamShW;
        private int _tmpAccNo = Settings.svSYS_AccNo;
        /// <summary>
        /// Unlike the other sura fields, which start at 0, the minimum starts at 1.
        /// </summary>
        private int suraDataMinAya = 1;

        public Op_page_8()
        {
            // InitializeComponent must run first, because every later line, including the ShwListV
            // setter, touches named controls from the XAML.
            InitializeComponent();
            // Binding the page to itself is what lets XAML bind to the FontOpc, Shw and Sura
            // properties declared below.
            BindingContext = this;
            xUsrNam.Text = Settings.svSYS_CurAnaStepNam;
            PgShwNam = Settings.svDF_OpraTYPNamShW;
            UsrAllowAnimiBegin = Convert.ToBoolean(Settings.svSYS_UsrAllowAnimiBegin);
            EntAccID.Text = Settings.svSYS_AccNo.ToString();
            datA = Settings.svSYS_DatSlct;
            datB = Settings.svSYS_DatSlct;
            // These go through the properties rather than the fields so that PropertyChanged
            // fires. Setting ShwListV to false also puts the search text and the Send.png image on
            // the find button.
            FindShwX = false;
            ShwXpikA = false;
            ShwXpikB = false;
            ShwListV = false;
            // The search-type picker gets exactly two entries, in this order, and SrthTyp starts
            // at 0.
            List<string> ListOfSuraNamA = new List<string>();
            ListOfSuraNamA.Add("تحتوي على");
            ListOfSuraNamA.Add("تبدأ بـ ( ك1) , ينتهي بـ ( ك2)");
            slcAZtyp.ItemsSource = ListOfSuraNamA;
            SrthTyp = 0;
            // Runs last, after controls, flags and picker items are in place.
            AnimiStartX();
        }
        /// <summary>
        /// Runs on every appearance, so both pickers are reloaded from Settings each time the page
        /// is shown again.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Each picker deserializes its own copy of the JSON, so the two ItemsSource lists
                // are separate objects ordered by INTX_A.
                GAslcSuraF.Items.Clear();
                var itm2 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_SuraNamS_Streem);
                GAslcSuraF.ItemsSource = itm2.OrderBy(x => x.INTX_A).ToList();
            }
            catch (Exception) { }

            // Kept in its own try, so a failure loading the from picker does not skip the to
            // picker. Each failure is ignored and the page still appears.
            try
            {
                GAslcSuraT.Items.Clear();
                var itm3 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_SuraNamS_Streem);
                GAslcSuraT.ItemsSource = itm3.OrderBy(x => x.INTX_A).ToList();
            }
            catch (Exception) { }
            // Subscribing on appear and unsubscribing on disappear keeps exactly one handler
            // attached while the page is visible.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        protected override void OnDisappearing()
        {
            // Detaching before base.OnDisappearing stops the handler from running for a hidden
            // page and prevents a second subscription when the page appears again.
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            base.OnDisappearing();
        }
        /// <summary>
        /// Hides the connection label when Internet access is reported and shows it for any other
        /// NetworkAccess value. Each fade takes 250 ms.
        /// </summary>
        private async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            try
            {
                if (e.NetworkAccess == NetworkAccess.Internet)
                {
                    // The empty ContinueWith adds nothing, but awaiting it still waits for the
                    // fade to finish.
                    await lblConnct.FadeTo(0, 250).ContinueWith(result => { return; });
                }
                else
                {
                    await lblConnct.FadeTo(1, 250).ContinueWith(result => { return; });
                }
            }
            catch (Exception)
            {
                // Any exception from the fade is reported with a fixed alert instead of being
                // rethrown from this async void handler.
                await DisplayAlert("خطأ", "ex 1", "موافق");
            }
        }
        /// <summary>
        /// Called by Xamarin.Forms on every layout pass. It first derives all size values from
        /// width, and only after that, behind a guard, does work that depends on an actual size
        /// change.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            ScreenWidth = width;
            ScreenHeight = height;
            // The width is also published to Settings as an int, so other code can read the last
            // display width.
            Settings.svSYS_FontOpcDisplyWidth = (int)width;
            // Width bands give the size offset. Up to 450 it is 1, and above that it is width
            // divided by 70, 60 or 50. For example, 600 gives 8, 800 gives 13 and 1000 gives 20.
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
            // Each size is a base value plus the user's size setting plus the band offset. With a
            // user setting of 0 and width 600 (offset 8): MicroCapSz 15, Micro 18, Small 22,
            // Medium 25, Large 30. MicroCap uses integer half the offset, so it is 10 + 4 = 14.
            FontOpcMicroCapSz = 7 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcUsrNamSiz = 11;
            FontOpcMicroCap = 10 + FontOpcDifBy / 2;
            // Spacing values stay fixed up to width 500 and scale with width above it. At width
            // 600: X5X 6, X2X 2, X3X 4, X50X 60, X10X 12, X15X 18, X20X 24, X25X 30, X30X 40,
            // X100X 120. At 501, most divisors land on the fixed value, but X30X jumps from 30 to
            // 33.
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
            // ScreenWidth was set to width at the start of this method, so these branches use the
            // same width as the ones above.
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
            // The guard skips list rebinding and layout switching when the allocated size equals
            // the one already handled, since layout passes often repeat the same size.
            if (width != SWidth || height != SHeight)
            {
                // Recording the new size first makes a later call with the same dimensions fall
                // outside this branch.
                SWidth = width;
                SHeight = height;
                ScreenWidth = width;
                ScreenHeight = height;
                // Only when the result list is visible. In that case PgCurStreem is expected to
                // hold a JSON list of sp_MobApp_ABC_Get, which is re-read and re-sorted by INTX_A.
                if (ShwListV)
                {
                    var itm1 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);
                    // Setting ItemsSource to null before assigning the new list forces the
                    // ListView to rebuild its rows for the new size.
                    ItemsListView.ItemsSource = null;
                    ItemsListView.ItemsSource = itm1.OrderBy(x => x.INTX_A).ToList();
                    // The three labels show the item count, the sum of INTX_E and the sum of
                    // INTX_D. For example, two items with INTX_E 3 and 4 give "( 7 )" for the
                    // middle label.
                    ListCnt.Text = " ( " + itm1.Count().ToString() + " )";
                    ListlTRCnt.Text = "( " + itm1.Sum(c => c.INTX_E).ToString() + " )";
                    ListWRDCnt.Text = "( " + itm1.Sum(c => c.INTX_D).ToString() + " )";
                }
                // Landscape means width strictly greater than height, so a square size takes the
                // portrait branch.
                if (width > height)
                {
                    // Landscape uses the smaller MicroCap size for the caption and picker, lays
                    // the find area out horizontally with its entries stacked, and sets the
                    // caption stack right to left.
                    HidLndScp = false;
                    lblCap.FontSize = FontOpcMicroCap;
                    slcAZtyp.FontSize = FontOpcMicroCap;
                    Stk4ScpFndX.Orientation = StackOrientation.Horizontal;
                    StkFndEntryX.Orientation = StackOrientation.Vertical;
                    Stk4ScpFrmTo.Orientation = StackOrientation.Vertical;
                    Stk4Scap.FlowDirection = FlowDirection.RightToLeft;
                }
                else
                {
                    // Portrait reverses each of those choices and uses the Small and Medium sizes.
                    HidLndScp = true;
                    slcAZtyp.FontSize = FontOpcSmall;
                    lblCap.FontSize = FontOpcMedium;
                    Stk4ScpFndX.Orientation = StackOrientation.Vertical;
                    StkFndEntryX.Orientation = StackOrientation.Horizontal;
                    Stk4ScpFrmTo.Orientation = StackOrientation.Horizontal;
                    Stk4Scap.FlowDirection = FlowDirection.LeftToRight;
                }
            }
        }
        /// <summary>
        /// Each property below stores its value and calls OnPropertyChanged with no argument, which
        /// reports the property's own name, so bound views update on every set, even when the value
        /// is unchanged.
        /// </summary>
        public double ScreenWidth
        {
            get
            { return _screenWidth; }
            set
            {
                _screenWidth = value;
                OnPropertyChanged();
            }
        }
        public double ScreenHeight
        {
            get
            { return _screenHeight; }
            set
            {
                _screenHeight = value;
                OnPropertyChanged();
            }
        }
        public int FontOpcHeigh
        {
            get
            { return _fontOpcHeigh; }
            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Band offset added to every computed font size. It is set only by OnSizeAllocated.
        /// </summary>
        public int FontOpcDifBy
        {
            get
            { return _fontOpcDifBy; }
            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged();
            }
        }
        public int FontOpcUsrNamSiz
        {
            get
            { return _fontOpcUsrNamSiz; }
            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The FontOpc size properties are recomputed on every OnSizeAllocated call from width and
        /// the user's size setting.
        /// </summary>
        public int FontOpcMicroCapSz
        {
            get
            { return _fontOpcMicroCapSz; }
            set
            {
                _fontOpcMicroCapSz = value;
                OnPropertyChanged();
            }
        }
        public int FontOpcMicroCap
        {
            get
            { return _fontOpcMicroCap; }
            set
            {
                _fontOpcMicroCap = value;
                OnPropertyChanged();
            }
        }
        public int FontOpcMicro
        {
            get
            { return _fontOpcMicro; }
            set
            {
                _fontOpcMicro = value;
                OnPropertyChanged();
            }
        }
        public int FontOpcSmall
        {
            get
            { return _fontOpcSmall; }
            set
            {
                _fontOpcSmall = value;
                OnPropertyChanged();
            }
        }
        public int FontOpcMedium
        {
            get
            { return _fontOpcMedium; }
            set
            {
                _fontOpcMedium = value;
                OnPropertyChanged();
            }
        }
        public int FontOpcLarge
        {
            get
            { return _fontOpcLarge; }
            set
            {
                _fontOpcLarge = value;
                OnPropertyChanged();
            }
        }
        public int FontOpcTitle
        {
            get
            { return _fontOpcTitle; }
            set
            {
                _fontOpcTitle = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// True in portrait and false in landscape. OnSizeAllocated sets it on each real size
        /// change.
        /// </summary>
        public bool HidLndScp
        {
            get
            { return hidLndScp; }
            set
            {
                hidLndScp = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Spacing values that scale with width above 500 and are fixed below it.
        /// </summary>
        public int FontOpcX2X
        {
            get
            { return _fontOpcX2X; }
            set
            {
                _fontOpcX2X = value;
                OnPropertyChanged();
            }
        }
        public int FontOpcX3X
        {
            get
            { return _fontOpcX3X; }
            set
            {
                _fontOpcX3X = value;
                OnPropertyChanged();
            }
        }
        public int FontOpcX5X
        {
            get
            { return _fontOpcX5X; }
            set
            {
                _fontOpcX5X = value;
                OnPropertyChanged();
            }
        }
        public int FontOpcX10X
        {
            get
            { return _fontOpcX10X; }
            set
            {
                _fontOpcX10X = value;
                OnPropertyChanged();
            }
        }
        public int FontOpcX15X
        {
            get
            { return _fontOpcX15X; }
            set
            {
                _fontOpcX15X = value;
                OnPropertyChanged();
            }
        }
        public int FontOpcX20X
        {
            get
            { return _fontOpcX20X; }
            set
            {
                _fontOpcX20X = value;
                OnPropertyChanged();
            }
        }
        public int FontOpcX25X
        {
            get
            { return _fontOpcX25X; }
            set
            {
                _fontOpcX25X = value;
                OnPropertyChanged();
            }
        }
        public int FontOpcX30X
        {
            get
            { return _fontOpcX30X; }
            set
            {
                _fontOpcX30X = value;
                OnPropertyChanged();
            }
        }
        public int FontOpcX50X
        {
            get
            { return _fontOpcX50X; }
            set
            {
                _fontOpcX50X = value;
                OnPropertyChanged();
            }
        }
        public int FontOpcX100X
        {
            get
            { return _fontOpcX100X; }
            set
            {
                _fontOpcX100X = value;
                OnPropertyChanged();
            }
        }
        public bool UsrAllowAnimiBegin
        {
            get
            { return _usrAllowAnimiBegin; }
            set
            {
                _usrAllowAnimiBegin = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Besides notifying, the setter swaps the find button between a back state (goD.png) and a
        /// search state (Send.png). Because it touches controls, it must not be set before
        /// InitializeComponent.
        /// </summary>
        public bool ShwListV
        {
            get
            { return shwListV; }
            set
            {
                shwListV = value;
                // Reads back the value just stored, so the button always matches the new state.
                if (ShwListV)
                {
                    FndEntryX.Text = "عودة";
                    btnShowStatus.Source = "goD.png";
                }
                else
                {
                    FndEntryX.Text = "بحث";
                    btnShowStatus.Source = "Send.png";
                }
                OnPropertyChanged();
            }
        }
        public bool FindShwX
        {
            get
            { return findShwX; }
            set
            {
                findShwX = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Index of the chosen search type; the constructor sets it to 0.
        /// </summary>
        public int SrthTyp
        {
            get
            { return srthTyp; }
            set
            {
                srthTyp = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// JSON text that OnSizeAllocated deserializes while ShwListV is true. It starts as an
        /// empty string.
        /// </summary>
        public string PgCurStreem
        {
            get
            { return _pgCurStreem; }
            set
            {
                _pgCurStreem = value;
                OnPropertyChanged();
            }
        }
        public string PgShwNam
        {
            get
            { return _pgShwNam; }
            set
            {
                _pgShwNam = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Lower-case property over the account number read from Settings at construction.
        /// </summary>
        public int tmpAccNo
        {
            get
            { return _tmpAccNo; }
            set
            {
                _tmpAccNo = value;
                OnPropertyChanged();
            }
        }
        public int CpylistCntJ
        {
            get
            { return cpylistCntJ; }
            set
            {
                cpylistCntJ = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Notifying properties with no logic beyond storing the value and raising PropertyChanged.
        /// </summary>
        public int FIDxORD
        {
            get { return fIDxORD; }
            set
            {
                fIDxORD = value;
                OnPropertyChanged();
            }
        }
        public int TIDxORD
        {
            get { return tIDxORD; }
            set
            {
                tIDxORD = value;
                OnPropertyChanged();
            }
        }
        public bool SpIDxORDbtw
        {
            get { return spIDxORDbtw; }
            set
            {
                spIDxORDbtw = value;
                OnPropertyChanged();
            }
        }
        public int ImgtSuraFW
        {
            get
            { return imgtSuraFW; }
            set
            {
                imgtSuraFW = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Sura fields that only notify on change; SuraDataMinAya alone defaults to 1.
        /// </summary>
        public int SuraDataMaxAya
        {
            get
            { return suraDataMaxAya; }
            set
            {
                suraDataMaxAya = value;
                OnPropertyChanged();
            }
        }
        public int SuraDataMinAya
        {
            get
            { return suraDataMinAya; }
            set
            {
                suraDataMinAya = value;
                OnPropertyChanged();
            }
        }
        public int SuraDataWcnt
        {
            get
            { return suraDataWcnt; }
            set
            {
                suraDataWcnt = value;
                OnPropertyChanged();
            }
        }
        public int SuraDataID
        {
            get
            { return suraDataID; }
            set
            {
                suraDataID = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Declared without new, so it hides Page.IsBusy. Code that holds this page as a Page
        /// reaches the base property, not this one.
        /// </summary>
        public bool IsBusy
        {
            get
            { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Both flags are set to false by the constructor and otherwise only notify on change.
        /// </summary>
        public bool ShwXpikA
        {
            get
            { return shwXpikA; }
            set
            {
                shwXpikA = value;
                OnPropertyChanged();
            }
        }
        public bool ShwXpikB
        {
            get
            { return shwXpikB; }
            set
            {
                shwXpikB = value;
                OnPropertyChanged();
            }
        }
    }
}
