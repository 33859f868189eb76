/*
 * A Xamarin.Forms page that binds its XAML to itself and lays out word-range entry fields, a
 * search picker and two result lists. The constructor clears every range entry, calls ShdAnaRef,
 * GetArchFilBack and AnimiStartX in that order, and subscribes to three App messages that reload
 * or delete list items. OnAppearing fills the slcSrchNo picker from a JSON string kept in
 * Settings, then calls LoadItemsBack. OnSizeAllocated turns the page width into font and spacing
 * sizes, rebuilds any visible list and switches stack orientation between portrait and landscape.
 * Each size is published through a property that raises OnPropertyChanged, so bound views follow
 * every change.
 */
#pragma warning disable
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using System.Xml.Serialization;


namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_4 : ContentPage
    {
        private int xOpX;
        private int intA;
        private int intB;
        private int intC;
        private int intD;
        private int intE;
        private int intF;
        private int intG;
        private int SCntFB;
        private double SWidth;
        private double SHeight;
        double _screenWidth;
        double _screenHeight;

        private bool shwListWFnd;
        private bool shwListAyaW;
        private bool shwNotXzooM;
        private bool isSavedGAF;
        private bool isSavedGAT;
        private bool isSavedGBF;
        private bool isSavedGBT;

        public string PGnAM = "Op_page_4";
        private readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Field initializers read Settings when the page object is created, before the constructor
        /// body runs; the constructor then reads some of these settings again.
        /// </summary>
        public int UsrTypX = Settings.svSYS_UsrTyp;
        private readonly int anaStep = Settings.svSYS_CurAnaStep;
        private string strA = "-";
        private string strB = "-";
        private string strC = "-";
        private string strD = "-";
        private string strE = "-";
        private string strF = "-";
        private string strG = "-";
        private string strNotX = "-";
        private string datA = "";
        private string datB = "";
        private string ResListViewWFnd = "";
        private string Res246Streem = "";
        private string FilSpAtxt = "-";		// file specific name for the word A
        private string FilSpBtxt = "-";		// file specific name for the word B

        /// <summary>
        /// Starting font sizes, used until the first OnSizeAllocated call replaces them with values
        /// scaled to the width.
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
        /// Starts true, matching portrait; OnSizeAllocated sets it false when the page is wider
        /// than it is tall.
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
        private bool _usrAllowAnimiBegin = Convert.ToBoolean(Settings.svSYS_UsrAllowAnimiBegin);
        private string fWOxRFGBWRD = "";
        private string tWOxRTGBWRD = "";
        private string fWOxRFGAWRD = "";
        private string tWOxRTGAWRD = "";
        private int _op43vs1op0vt2 = Settings.svSYS_op43vs1op0vt2;

        private string srchFilNam = "-";
        private string srchFilNotX = "-";
        private string srchFilNotXBy = "-";
        private string srchCntFindB = "-";
        private string srchCntFindA = "-";

        private string _listViewAStreem = "";
	    private string _listViewBStreem = "";
        private string _listView37Streem = "";
        private string _pgCurStreem = "";
        private string _pgShwNam = Settings.svDF_OpraTYPNamShW;
	    private int _tmpCtmp = 0;
        private int _pubSrchCnt = Settings.svSYS_PubSrchNo;
	    private int _spSrchCnt = Settings.svSYS_SpSrchNo;

        private int fWOxRFGB = Settings.svSYS_FWOxRFGB;
        private int tWOxRTGB = Settings.svSYS_TWOxRTGB;
        private int fWOxRFGA = Settings.svSYS_FWOxRFGA;
        private int tWOxRTGA = Settings.svSYS_TWOxRTGA;

	    private int suraDataID = 0;
	    private int suraDataMinAya = 1;
	    private int suraDataMaxAya = 0;
	    private int suraDataWcnt = 0;
        private int gASuraFW = 0;
        private int gASuraTW = 0;
        private int gBSuraFW = 0;
        private int gBSuraTW = 0;

        private int listCNT = 0;

        private bool isBusy = false;

        private bool findBShwX = false;
        private bool findAShwX = false;
        private bool shwListV = false;
        private bool shwOrdWay = false;
        
        private int imgtSuraFW = 0;
        private int sldrVm = 0;
        private int fileAB = 0;

        private int srchFilNo = 0;
        private int _srchPublshd = 0;
        private int srchFilLinkTyp;

        private int _tmpAccNo = Settings.svSYS_AccNo;


	    /// <summary>
	    /// Builds the page, clears the from/to sura, aya and word entries of groups A and B, and
	    /// clears their numeric and word state, before the helper calls and message subscriptions
	    /// run.
	    /// </summary>
	    public Op_page_4()
	    {
		    InitializeComponent();
		    // With the page as its own binding context, XAML bindings to ScreenWidth, FontOpcDifBy
		    // and the other properties resolve against this instance.
		    BindingContext = this;

            xUsrNam.Text = Settings.svSYS_CurAnaStepNam;
            PgShwNam = Settings.svDF_OpraTYPNamShW;
            UsrAllowAnimiBegin = Convert.ToBoolean(Settings.svSYS_UsrAllowAnimiBegin);

            // Both date fields start from the same selected date in Settings.
            datA = Settings.svSYS_DatSlct;
            datB = Settings.svSYS_DatSlct;

            tmpAccNo = Settings.svSYS_AccNo;
		    Op43vs1op0vt2 = Settings.svSYS_op43vs1op0vt2;

            IsSavedGBF = false;
            IsSavedGBT = false;
            IsSavedGAF = false;
            IsSavedGAT = false;
            ShwNotXzooM = false;

            EntGAslcSuraF.Text = "";
            GAentSuraFAya.Text = "";
            GAentSuraFW.Text = "";
            FWOxRFGA = 0;
            FWOxRFGAWRD = "";
            TWOxRTGAWRD = "";
            FWOxRFGBWRD = "";
            TWOxRTGBWRD = "";
            ImgtSuraFW = 0;

            EntGAslcSuraT.Text = "";
            GAentSuraTAya.Text = "";
            GAentSuraTW.Text = "";
            TWOxRTGA = 0;

            EntGBslcSuraF.Text = "";
            GBentSuraFAya.Text = "";
            GBentSuraFW.Text = "";
            FWOxRFGB = 0;

            EntGBslcSuraT.Text = "";
            GBentSuraTAya.Text = "";
            GBentSuraTW.Text = "";
            TWOxRTGB = 0;

            FilSpAtxt = "-";
            FilSpBtxt = "-";

			// These three calls run after every field above has been reset, so each of them sees a
			// cleared page.
			ShdAnaRef();
			GetArchFilBack();
			AnimiStartX();

			// Each handler runs on every matching message sent with Application.Current as its
			// source, for as long as this page object is alive.
			MessagingCenter.Subscribe<App>(Application.Current, "OnFileCreated", (sender) => {
				LoadItemsCommand();
			});

			MessagingCenter.Subscribe<App>(Application.Current, "OnSrchEnd", (sender) => {
				LoadItemsBack();
			});

			MessagingCenter.Subscribe<App>(Application.Current, "OnFileDeleted", (sender) => {
                DelItemsCommand();
			});
	    }

        /// <summary>
        /// Rebuilds the picker's items every time the page is shown, then reloads the lists through
        /// LoadItemsBack.
        /// </summary>
        protected override void OnAppearing()
        {
	        base.OnAppearing();
	        try
	        {
		    slcSrchNo.IsVisible = false;

            IList<sp_MobApp_ABC_Get> items = JsonConvert.DeserializeObject<IList<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_28_Streem);

            // When Op43vs1op0vt2 is 1, only items with INTX_F 4 and INTX_D 0 are kept. Otherwise
            // any item with INTX_F 4 is kept. Both lists are ordered by INTX_A from highest to
            // lowest, so values 3, 12 and 7 appear as 12, 7, 3.
            if (Op43vs1op0vt2 == 1) {
                slcSrchNo.ItemsSource =
                    items
                        .Where(x => x.INTX_F == 4 && x.INTX_D == 0)
                        .OrderByDescending(x => x.INTX_A)
		                .ToList();
            }
            else {
                slcSrchNo.ItemsSource =
                    items
                        .Where(x => x.INTX_F == 4)
                        .OrderByDescending(x => x.INTX_A)
		                .ToList();
            }

		    slcSrchNo.IsVisible = true;

	        }
	        catch (Exception ex1)
	        {
			    // Any failure, such as a missing or malformed JSON setting, is swallowed here;
			    // LoadItemsBack below still runs.
			    IsBusy = false;
	        }

			LoadItemsBack();
			// Added on each appearance and removed in OnDisappearing, so one handler is attached
			// per visible period.
			Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        protected override void OnDisappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            base.OnDisappearing();
        }

        /// <summary>
        /// Runs on every layout pass. The font and spacing sizes are recomputed each time, but
        /// lists and orientation are updated only when the size differs from the last one stored.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
	    {
            base.OnSizeAllocated(width, height);

		    ScreenWidth 	= width;
		    ScreenHeight 	= height;
            // The width is stored in Settings truncated to an int, so 411.7 becomes 411.
            Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // Width 450 or less gives 1. Width 600 gives (int)(600/70) = 8, width 800 gives
            // (int)(800/60) = 13 and width 1000 gives 20.
            if (width <= 450) { FontOpcDifBy = 1; }
            else if (width > 450 && width < 700) {  FontOpcDifBy = (int)(width / 70); }
            else if (width >= 700 && width < 900) {  FontOpcDifBy = (int)(width / 60); }
            else if (width >= 900) { FontOpcDifBy = (int)(width / 50); } 
            
            // Each size adds the user's font offset from Settings and FontOpcDifBy to a fixed
            // base. At width 800 with an offset of 0, FontOpcSmall is 14 + 0 + 13 = 27.
            FontOpcMicroCapSz = 7 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;

            
			FontOpcUsrNamSiz 	= 11;	// font size of the username login
			// Integer division halves FontOpcDifBy with rounding down, so 13 adds 6 and gives 16.
			FontOpcMicroCap = 10 + FontOpcDifBy/2;

			// Above width 500 each spacing value is the width over a fixed divisor. At 800: X5X 8,
			// X2X 3, X3X 5, X50X 80, X10X 16, X15X 24, X20X 32, X25X 40, X30X 53, X100X 160. The
			// else branches are reached only when width is NaN, because then both comparisons are
			// false.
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

			if (ScreenWidth <= 500) { FontOpcX50X = 50; } 
			else if (ScreenWidth > 500) { FontOpcX50X = (int)(ScreenWidth / 10); }
			else { FontOpcX50X = 50; }

			if (ScreenWidth <= 500) { FontOpcX100X = 100; } 
			else if (ScreenWidth > 500) { FontOpcX100X = (int)(ScreenWidth / 5); }
			else { FontOpcX100X = 100; }

            // SWidth and SHeight start at 0, so the first allocation with a real size always
            // enters this block.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;

                ScreenWidth = width;
                ScreenHeight = height;

                // The aya/word list is parsed again from its stored JSON and sorted by INTX_A.
                // Clearing ItemsSource before assigning the new list makes the rows get created
                // again after the size change. A parse failure is ignored and leaves the previous
                // rows in place.
                if (ShwListAyaW)
                {
                    try
                    {
                        IList<sp_MobApp_ABC_Get> itemsAyaW = JsonConvert.DeserializeObject<IList<sp_MobApp_ABC_Get>>(Res246Streem);
                        ItemsListViewAyaW.ItemsSource = null;
                        ItemsListViewAyaW.ItemsSource = itemsAyaW.OrderBy(x => x.INTX_A).ToList();
                    }
                    catch (Exception ex1)
                    {
                    }

                }

                // The found-words list is rebuilt the same way from ResListViewWFnd and sorted by
                // STRX_A. Unlike the aya list, it has no exception handler here.
                if (ShwListWFnd)
                {
                        IList<sp_MobApp_ABC_Get> listWFnd;
                        listWFnd = JsonConvert.DeserializeObject<IList<sp_MobApp_ABC_Get>>(ResListViewWFnd);
                        ItemsListViewWFnd.ItemsSource = null;
                        ItemsListViewWFnd.ItemsSource = listWFnd.OrderBy(x => x.STRX_A).ToList();

                }

                // Landscape only when width is strictly greater than height; a square page takes
                // the portrait branch, with larger entry fonts and vertical stacks.
                if (width > height)
                {
                    HidLndScp = false;
                    entFindA.FontSize 	= FontOpcMicro;
                    entFindB.FontSize 	= FontOpcMicro;
                    lblCap.FontSize 	= FontOpcMicroCap;
                    Stk4ScpGBxFT.Orientation 	= StackOrientation.Horizontal;
                    Stk4ScpGAxFT.Orientation 	= StackOrientation.Horizontal;
                    Stk4ScpFndAyaW.Orientation 	= StackOrientation.Horizontal;
                }
                else
                {
                    HidLndScp = true;
                    entFindA.FontSize 	= FontOpcSmall;
                    entFindB.FontSize 	= FontOpcSmall;
                    lblCap.FontSize 	= FontOpcMedium;
                    Stk4ScpGBxFT.Orientation 	= StackOrientation.Vertical;
                    Stk4ScpGAxFT.Orientation 	= StackOrientation.Vertical;
                    Stk4ScpFndAyaW.Orientation 	= StackOrientation.Vertical;
                }

            }
        }

        /// <summary>
        /// Raising the change notification on every set lets XAML bindings to the screen size
        /// update after each layout pass.
        /// </summary>
        public double ScreenWidth
        {
            get { return _screenWidth; }

            set
            {
                _screenWidth = value;
                OnPropertyChanged("ScreenWidth");
            }
        }
        
        public double ScreenHeight
        {
            get { return _screenHeight; }

            set
            {
                _screenHeight = value;
                OnPropertyChanged("ScreenHeight");
            }
        }         public int FontOpcHeigh
        {
            get { return _fontOpcHeigh; }

            // The notification is raised on every assignment, even when the value does not change.
            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged("FontOpcHeigh");
            }
        }         public int FontOpcDifBy
        {
            get { return _fontOpcDifBy; }

            // OnSizeAllocated sets this first, and the font sizes computed after it include its
            // new value.
            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged("FontOpcDifBy");
            }
        }         public int FontOpcUsrNamSiz
        {
            // OnSizeAllocated sets this to 11 on every layout pass, whatever the width.
            get { return _fontOpcUsrNamSiz; }

            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged("FontOpcUsrNamSiz");
            }
        }
    }

}
