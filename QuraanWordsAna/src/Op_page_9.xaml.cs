/*
 * Loads a word-analysis list from a backend endpoint, sorts it and shows it in ItemsListView with
 * its row count and three column totals, and fills pickers from JSON strings kept in Settings. The
 * constructor binds the page to itself, so each property setter's OnPropertyChanged call drives
 * the XAML. OnAppearing sets APIxOpX and the int and string request parameters, then calls
 * AZOrdRun, which reads them to build the URL. OnSizeAllocated rescales fonts and spacing from the
 * width and reruns AZOrdRun when the size really changes. A connectivity handler, attached in
 * OnAppearing and detached in OnDisappearing, fades a label in or out.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Linq;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.CommunityToolkit;
using Xamarin.CommunityToolkit.ObjectModel;
using MvvmHelpers;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System.Net;
using QuraanWordsAna.Models;
using QuraanWordsAna.Views;
using QuraanWordsAna.Helpers;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_9 : ContentPage
    {
        public string PGnAM = "Op_page_9";
        /// <summary>
        /// One client per page instance, reused by every AZOrdRun request.
        /// </summary>
        readonly HttpClient httpClient = new HttpClient();
        // تحديد طريقة العمل على القرائة والتطبيق
        public int UsrTypX = Settings.svSYS_UsrTyp;
        /// <summary>
        /// Read once when the page is built and sent as the last URL segment, so a later change to
        /// the setting does not reach a page that is already open.
        /// </summary>
        readonly int anaStep = Settings.svSYS_CurAnaStep;

        private int _fontOpcHeigh = 50;
        /// <summary>
        /// Last size handled by OnSizeAllocated; both start at 0, so the first non-zero allocation
        /// always counts as a change.
        /// </summary>
        private double SWidth;
        private double SHeight;
        /// <summary>
        /// The default of 50 lasts only until the first size allocation replaces it with a
        /// width-based step.
        /// </summary>
        private int _fontOpcDifBy = 50;
        /// <summary>
        /// These defaults are bound until OnSizeAllocated recomputes all of them except the
        /// caption-size and height fields.
        /// </summary>
        private int _fontOpcUsrNamSiz = 11;
        private int _fontOpcMicroCapSz = 7;
        private int _fontOpcMicroCap = 9;
        private int _fontOpcMicro = 11;
        private int _fontOpcSmall = 14;
        private int _fontOpcMedium = 17;
        private int _fontOpcLarge = 22;
        private int _fontOpcTitle = 25;
        //تحديد حجم الخطوط في الهيدر عند التدوير
        private double _screenWidth;
        private double _screenHeight;
        /// <summary>
        /// Every set raises PropertyChanged, even when the value has not changed.
        /// </summary>
        public double ScreenWidth
        {
            set
            {
                _screenWidth = value;
                OnPropertyChanged("ScreenWidth");
            }
            get => _screenWidth;
        }
        public double ScreenHeight
        {
            set
            {
                _screenHeight = value;
                OnPropertyChanged("ScreenHeight");
            }
            get => _screenHeight;
        }

        public int FontOpcHeigh
        {
            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged("FontOpcHeigh");
            }
            get => _fontOpcHeigh;
        }
        public int FontOpcDifBy
        {
            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged("FontOpcDifBy");
            }
            get => _fontOpcDifBy;
        }
        public int FontOpcUsrNamSiz
        {
            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged("FontOpcUsrNamSiz");
            }
            get => _fontOpcUsrNamSiz;
        }
        public int FontOpcMicroCapSz
        {
            set
            {
                _fontOpcMicroCapSz = value;
                OnPropertyChanged("FontOpcMicroCapSz");
            }
            get => _fontOpcMicroCapSz;
        }
        public int FontOpcMicroCap
        {
            set
            {
                _fontOpcMicroCap = value;
                OnPropertyChanged("FontOpcMicroCap");
            }
            get => _fontOpcMicroCap;
        }
        public int FontOpcMicro
        {
            set
            {
                _fontOpcMicro = value;
                OnPropertyChanged("FontOpcMicro");
            }
            get => _fontOpcMicro;
        }
        public int FontOpcSmall
        {
            set
            {
                _fontOpcSmall = value;
                OnPropertyChanged("FontOpcSmall");
            }
            get => _fontOpcSmall;
        }
        public int FontOpcMedium
        {
            set
            {
                _fontOpcMedium = value;
                OnPropertyChanged("FontOpcMedium");
            }
            get => _fontOpcMedium;
        }
        public int FontOpcLarge
        {
            set
            {
                _fontOpcLarge = value;
                OnPropertyChanged("FontOpcLarge");
            }
            get => _fontOpcLarge;
        }
        public int FontOpcTitle
        {
            set
            {
                _fontOpcTitle = value;
                OnPropertyChanged("FontOpcTitle");
            }
            get => _fontOpcTitle;
        }

        //اخفاء زر عدد الكلمات حسب الأنموذج بالخط العريض
        bool hidLndScp = true;
        /// <summary>
        /// Set in OnSizeAllocated: false in landscape (width greater than height), true otherwise.
        /// </summary>
        public bool HidLndScp { get => hidLndScp; set { hidLndScp = value; OnPropertyChanged("HidLndScp"); } }

        //تحديد أحجام الأزرار حسب حجم الشاشة
        private int _fontOpcX2X = 2;
        /// <summary>
        /// Spacing defaults used while the width is 500 or less; wider screens replace them with
        /// width divided by a fixed step.
        /// </summary>
        private int _fontOpcX3X = 3;
        private int _fontOpcX5X = 5;
        private int _fontOpcX10X = 10;
        private int _fontOpcX15X = 15;
        private int _fontOpcX20X = 20;
        private int _fontOpcX25X = 25;
        private int _fontOpcX30X = 30;
        private int _fontOpcX50X = 50;
        private int _fontOpcX100X = 100;
        public int FontOpcX2X
        {
            set
            {
                _fontOpcX2X = value;
                OnPropertyChanged("FontOpcX2X");
            }
            get => _fontOpcX2X;
        }
        public int FontOpcX3X
        {
            set
            {
                _fontOpcX3X = value;
                OnPropertyChanged("FontOpcX3X");
            }
            get => _fontOpcX3X;
        }
        public int FontOpcX5X
        {
            set
            {
                _fontOpcX5X = value;
                OnPropertyChanged("FontOpcX5X");
            }
            get => _fontOpcX5X;
        }
        public int FontOpcX10X
        {
            set
            {
                _fontOpcX10X = value;
                OnPropertyChanged("FontOpcX10X");
            }
            get => _fontOpcX10X;
        }
        public int FontOpcX15X
        {
            set
            {
                _fontOpcX15X = value;
                OnPropertyChanged("FontOpcX15X");
            }
            get => _fontOpcX15X;
        }
        public int FontOpcX20X
        {
            set
            {
                _fontOpcX20X = value;
                OnPropertyChanged("FontOpcX20X");
            }
            get => _fontOpcX20X;
        }
        public int FontOpcX25X
        {
            set
            {
                _fontOpcX25X = value;
                OnPropertyChanged("FontOpcX25X");
            }
            get => _fontOpcX25X;
        }
        public int FontOpcX30X
        {
            set
            {
                _fontOpcX30X = value;
                OnPropertyChanged("FontOpcX30X");
            }
            get => _fontOpcX30X;
        }
        public int FontOpcX50X
        {
            set
            {
                _fontOpcX50X = value;
                OnPropertyChanged("FontOpcX50X");
            }
            get => _fontOpcX50X;
        }
        public int FontOpcX100X
        {
            set
            {
                _fontOpcX100X = value;
                OnPropertyChanged("FontOpcX100X");
            }
            get => _fontOpcX100X;
        }


        // تحديد شكل المَشهد
        bool _usrAllowAnimiBegin = Convert.ToBoolean(Settings.svSYS_UsrAllowAnimiBegin);
        /// <summary>
        /// Read by AnimiStartX to decide whether the opening animation runs; the constructor
        /// assigns it again from Settings before that call.
        /// </summary>
        public bool UsrAllowAnimiBegin
        {
            //true = فتح الصفحة بتسلسل التَشهد//
            set
            {
                _usrAllowAnimiBegin = value;
                OnPropertyChanged("UsrAllowAnimiBegin");
            }
            get => _usrAllowAnimiBegin;
        }

        // إسم زر التحكم بالطباعة
        private string _xtpCap_1 = "";
        /// <summary>
        /// Caption texts filled in OnAppearing from the first record of the type list.
        /// </summary>
        private string _xtpCap_2 = "";
        private string _xtpCap_3 = "";
        private string _xtpCap_4 = "";
        private string _xtpCap_5 = "";
        private string _xtpCap_6 = "";
        private string _xtpCap_7 = "";
        public string XtpCap_1
        {
            set
            {
                _xtpCap_1 = value;
                OnPropertyChanged("XtpCap_1");
            }
            get => _xtpCap_1;
        }
        public string XtpCap_2
        {
            set
            {
                _xtpCap_2 = value;
                OnPropertyChanged("XtpCap_2");
            }
            get => _xtpCap_2;
        }
        public string XtpCap_3
        {
            set
            {
                _xtpCap_3 = value;
                OnPropertyChanged("XtpCap_3");
            }
            get => _xtpCap_3;
        }
        public string XtpCap_4
        {
            set
            {
                _xtpCap_4 = value;
                OnPropertyChanged("XtpCap_4");
            }
            get => _xtpCap_4;
        }
        public string XtpCap_5
        {
            set
            {
                _xtpCap_5 = value;
                OnPropertyChanged("XtpCap_5");
            }
            get => _xtpCap_5;
        }
        public string XtpCap_6
        {
            set
            {
                _xtpCap_6 = value;
                OnPropertyChanged("XtpCap_6");
            }
            get => _xtpCap_6;
        }
        public string XtpCap_7
        {
            set
            {
                _xtpCap_7 = value;
                OnPropertyChanged("XtpCap_7");
            }
            get => _xtpCap_7;
        }

        /// <summary>
        /// Raw JSON of the most recent AZOrdRun response, kept before it is parsed.
        /// </summary>
        private string _pgCurStreem = "";
        public string PgCurStreem
        {
            set
            {
                _pgCurStreem = value;
                OnPropertyChanged("PgCurStreem");
            }
            get => _pgCurStreem;
        }

        //إسم ورقة العمل
        private string _pgShwNam = Settings.svDF_OpraTYPNamShW;
        /// <summary>
        /// Starts from the settings value, and the constructor assigns the same value again through
        /// the setter so the binding is notified.
        /// </summary>
        public string PgShwNam
        {
            set
            {
                _pgShwNam = value;
                OnPropertyChanged("PgShwNam");
            }
            get => _pgShwNam;
        }

        // variable Cand
        bool findShwX;
        public bool FindShwX { get => findShwX; set { findShwX = value; OnPropertyChanged("FindShwX"); } }

        bool shwXpik;
        public bool ShwXpik { get => shwXpik; set { shwXpik = value; OnPropertyChanged("ShwXpik"); } }

        bool isBusy;
        /// <summary>
        /// True while AZOrdRun waits on the request, and reset to false after both success and
        /// failure.
        /// </summary>
        public bool IsBusy { get => isBusy; set { isBusy = value; OnPropertyChanged("IsBusy"); } }

        //*** الوظيفة الرئيسية
        string strA = "-";
        /// <summary>
        /// Placeholder path segments; OnAppearing replaces them with single letters before its
        /// AZOrdRun call.
        /// </summary>
        string strB = "-";
        string strC = "-";
        string strD = "-";
        string strE = "-";
        int aPIsumC;
        int aPIsumB;
        int aPIsumD;
        public int APIsumC { get => aPIsumC; set { aPIsumC = value; OnPropertyChanged("APIsumC"); } }
        /// <summary>
        /// Both date segments of the request come from the same setting, assigned in the
        /// constructor.
        /// </summary>
        string datA = "";
        string datB = "";
        int intA = 0;
        int intB = 0;
        int intC = 0;
        int intD = 0;
        int intE = 0;
        public int APIsumB { get => aPIsumB; set { aPIsumB = value; OnPropertyChanged("APIsumB"); } }
        public int APIsumD { get => aPIsumD; set { aPIsumD = value; OnPropertyChanged("APIsumD"); } }
        /// <summary>
        /// Backing field is declared further down, next to AZOrdRun.
        /// </summary>
        public int ListRCcnt { get => listRCcnt; set { listRCcnt = value; OnPropertyChanged("ListRCcnt"); } }
        /// <summary>
        /// Copy of APIxOpX taken at the start of each request, so the URL uses one value
        /// throughout.
        /// </summary>
        int xOpX;
        /// <summary>
        /// OnAppearing sets this before AZOrdRun, which sends it as the second path segment after
        /// the school number.
        /// </summary>
        public int APIxOpX
        {
            get => aPIxOpX;
            set
            {
                aPIxOpX = value;
                OnPropertyChanged("APIxOpX");
            }
        }
        public int APIspOrd
        {
            get => aPIspOrd;
            set
            {
                aPIspOrd = value;
                OnPropertyChanged("APIspOrd");
            }
        }

        // شروط الَّتشغيل
        bool shwAzOrd;
        public bool ShwAzOrd
        {
            get => shwAzOrd;
            set
            {
                shwAzOrd = value;
                OnPropertyChanged("ShwAzOrd");
            }
        }
        bool shwSuraID;
        /// <summary>
        /// The constructor sets this to false.
        /// </summary>
        public bool ShwSuraID
        {
            get => shwSuraID;
            set
            {
                shwSuraID = value;
                OnPropertyChanged("ShwSuraID");
            }
        }
        bool shwOrdWay;
        public bool ShwOrdWay
        {
            get => shwOrdWay;
            set
            {
                shwOrdWay = value;
                OnPropertyChanged("ShwOrdWay");
            }
        }
        public bool DirRunLoad { get => dirRunLoad; set { dirRunLoad = value; OnPropertyChanged("DirRunLoad"); } }

        /// <summary>
        /// Calls AnimiStartX without waiting, so the constructor returns while the animation may
        /// still be running.
        /// </summary>
        public Op_page_9()
        {
            // Must run before any named control (xUsrNam, slcAZtyp) is touched, because those
            // fields are assigned here.
            InitializeComponent();

            // The page is its own binding source, so the XAML binds directly to the properties
            // above.
            BindingContext = this;

            xUsrNam.Text = Settings.svSYS_CurAnaStepNam;
            PgShwNam = Settings.svDF_OpraTYPNamShW;
            //اذا تم تحديد المشهد الارادي //
            UsrAllowAnimiBegin = Convert.ToBoolean(Settings.svSYS_UsrAllowAnimiBegin);

            datA = Settings.svSYS_DatSlct;
            datB = Settings.svSYS_DatSlct;

            // ترتيب : دلالي او عدا (أ .. ي)
            try 
            {
                // Two fixed sort options; index 0 is selected and mirrored as "0" into the
                // companion entry. Any exception is swallowed and the picker keeps whatever state
                // it had reached.
                List<string> xlistsA = new List<string>();
                xlistsA.Add("فرز أبجدي");
                xlistsA.Add("الأكثر تكرارا");
                slcAZtyp.ItemsSource = xlistsA;
                slcAZtyp.SelectedIndex = 0;
                EntslcAZtyp.Text = "0";
            }
            catch (Exception) { }

            //تحديد نوع الفرز// 
            ShwSuraID = false;

            AnimiStartX();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();


            // تحميل  فرز العناصر
            try
            {
                // If the JSON is missing or invalid, or parses to null, the call throws and the
                // catch leaves the sura picker unfilled. No item is selected here, only the entry
                // text is set to "0".
                List<sp_MobApp_ABC_Get> lists = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_SuraNamS_Streem);
                slcSuraID.ItemsSource = lists.OrderBy(x => x.INTX_A).ToList();
                EntslcSuraID.Text = "0";
            }
            catch (Exception) { }

            // تحميل نوع الفائدة     xOpX
            try
            {
                // The picker gets the list sorted by INTX_D then INTX_A, but the captions below
                // are read from lists[0] in JSON order, so they come from the first record
                // received, which need not be the sorted item at SelectedIndex 0. An empty list
                // makes lists[0] throw, and the captions keep their previous values.
                List<sp_MobApp_ABC_Get> lists = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_XTyp10x9_Streem);

                slcXtypX.ItemsSource = lists.OrderBy(x => x.INTX_D).ThenBy(x => x.INTX_A).ToList();
                slcXtypX.SelectedIndex = 0;
                EntslcXtypX.Text = "0";
                //إسم زر التحكم باملاحظة  من القائمة   
                XtpCap_1 = lists[0].STRX_B;
                XtpCap_2 = lists[0].STRX_C;
                XtpCap_3 = lists[0].STRX_D;
                XtpCap_4 = lists[0].STRX_E;
                XtpCap_5 = lists[0].STRX_F;
                XtpCap_6 = lists[0].STRX_G;
                XtpCap_7 = lists[0].STRX_H;
            }
            catch (Exception) { }
            // These values must be in place before AZOrdRun, which reads them to build the URL.
            // Resetting them here means each appearance sends the same request.
            APIxOpX = 161;
            intA = 0; intB = 0; intC = 0; intD = 0; intE = 0;
            strA = "A"; strB = "B"; strC = "C"; strD = "D"; strE = "E";



            // Not awaited (the method is async void), so OnAppearing finishes before the data
            // arrives.
            AZOrdRun();
            //مراقبة التغيير في شبكة الأنترنيت
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }
        /// <summary>
        /// Removes the handler that OnAppearing adds, so repeated appearances do not stack handlers
        /// and the page is not held by the static event.
        /// </summary>
        protected override void OnDisappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            base.OnDisappearing();
        }
        /// <summary>
        /// Runs on every layout pass. It recomputes the bound sizes each time, but reloads data
        /// only when the size differs from the last one handled.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            ScreenWidth = width;
            ScreenHeight = height;
            // The width is cast to int, so 411.4 is stored as 411.
            Settings.svSYS_FontOpcDisplyWidth = ((int)width);
            // Width step: at 450 or less it is 1; 600 gives 600/70 = 8; 800 gives 800/60 = 13;
            // 1000 gives 1000/50 = 20, each cast to int.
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

            // Each size is base + user offset from Settings + width step; at width 600 with offset
            // 0 this gives 15, 18, 22, 25 and 30.
            FontOpcMicroCapSz = 7 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;

            FontOpcUsrNamSiz = 11;
            // Integer division halves the step: width 600 gives 10 + 8/2 = 14.
            FontOpcMicroCap = 10 + (FontOpcDifBy / 2);

            // Same rule for each spacing value: a fixed default up to 500, otherwise width divided
            // by a step, cast to int. For example, 800 gives X5X 8, X2X 3 and X3X 5.
            if (width <= 500)
            {
                FontOpcX5X = 5;
            }
            else if (width > 500)
            {
                FontOpcX5X = (int)(width / 100);
            }
            else { FontOpcX5X = 5; }

            if (width <= 500)
            {
                FontOpcX2X = 2;
            }
            else if (width > 500)
            {
                FontOpcX2X = (int)(width / 250);
            }
            else { FontOpcX2X = 2; }

            if (width <= 500)
            {
                FontOpcX3X = 3;
            }
            else if (width > 500)
            {
                FontOpcX3X = (int)(width / 150);
            }
            else { FontOpcX3X = 3; }

            if (width <= 500)
            {
                FontOpcX50X = 50;
            }
            else if (width > 500)
            {
                FontOpcX50X = (int)(width / 10);
            }
            else { FontOpcX50X = 50; }

            if (width <= 500)
            {
                FontOpcX10X = 10;
            }
            else if (width > 500)
            {
                // At 800: X10X = 16, X15X = 800/33 = 24, X20X = 32, X25X = 40, X30X = 53.
                FontOpcX10X = (int)(width / 50);
            }
            else { FontOpcX10X = 10; }

            if (width <= 500)
            {
                FontOpcX15X = 15;
            }
            else if (width > 500)
            {
                FontOpcX15X = (int)(width / 33);
            }
            else { FontOpcX15X = 15; }


            if (width <= 500)
            {
                FontOpcX20X = 20;
            }
            else if (width > 500)
            {
                FontOpcX20X = (int)(width / 25);
            }
            else { FontOpcX20X = 20; }


            if (width <= 500)
            {
                FontOpcX25X = 25;
            }
            else if (width > 500)
            {
                FontOpcX25X = (int)(width / 20);
            }
            else { FontOpcX25X = 25; }


            if (width <= 500)
            {
                FontOpcX30X = 30;
            }
            else if (width > 500)
            {
                FontOpcX30X = (int)(width / 15);
            }
            else { FontOpcX30X = 30; }

            //FontOpcX50X
            if (ScreenWidth <= 500)
            {
                FontOpcX50X = 50;
            }
            else if (ScreenWidth > 500)
            {
                FontOpcX50X = (int)(ScreenWidth / 10);
            }
            else { FontOpcX50X = 50; }
            //FontOpcX100X
            if (ScreenWidth <= 500)
            {
                // ScreenWidth was set from width at the top of the method, so this is the same
                // test; at 800 X100X becomes 160 and X50X 80.
                FontOpcX100X = 100;
            }
            else if (ScreenWidth > 500)
            {
                FontOpcX100X = (int)(ScreenWidth / 5);
            }
            else { FontOpcX100X = 100; }

            // A rotation swaps width and height and so counts as a change. Rerunning AZOrdRun
            // clears the list and fetches it again.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;
                ScreenWidth = width;
                ScreenHeight = height;
                AZOrdRun();
                // Landscape takes the smaller caption size and sets HidLndScp to false. Portrait,
                // including an exactly square size, takes the medium size.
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
        //تغيير الحالة بين متصل بالشبكة و غير متصلل
        // for [ lblConnct ]
        private async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Fades lblConnct out over 250 ms when the Internet is reachable. Any other access
            // level fades it in, so the label appears whenever the connection is not full
            // Internet.
            try
            {
                if (e.NetworkAccess == NetworkAccess.Internet)
                {
                    await lblConnct.FadeTo(0, 250).ContinueWith(result =>
                    {
                    });
                }
                else
                {
                    await lblConnct.FadeTo(1, 250).ContinueWith(result =>
                    {
                    });
                }
            }
            catch (Exception) { }
        }

        // Animination
        private async void AnimiStartX()
        {
            // Runs in sequence only when the setting allows it: the caption scales up, returns and
            // spins once, then the detail element pulses. Exceptions end the sequence silently.
            try
            {
                if (UsrAllowAnimiBegin)
                {
                    await Animi_lblCap.ScaleTo(2, 50, Easing.SinInOut);
                    await Animi_lblCap.ScaleTo(1, 30, Easing.SinInOut);
                    await Animi_lblCap.RotateTo(360, 200, Easing.SinInOut);
                    await Animi_dtl.ScaleTo(2, 100, Easing.SinInOut);
                    await Animi_dtl.ScaleTo(1, 100, Easing.SinInOut);
                }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Backing fields for ListRCcnt, APIxOpX, APIspOrd and DirRunLoad.
        /// </summary>
        int listRCcnt;
        int aPIxOpX;
        int aPIspOrd;
        bool dirRunLoad;
        /// <summary>
        /// Async void, so callers cannot await it. Calls from OnAppearing and OnSizeAllocated can
        /// overlap, and the response that finishes last sets the list.
        /// </summary>
        public async void AZOrdRun()
        {

            try
            {

                // Clears the list and all counters before the request so stale rows and totals are
                // not shown during the 100 ms pause and the fetch.
                ItemsListView.ItemsSource = null;
                ListRCcnt = 0;
                APIsumB = 0;
                APIsumC = 0;
                APIsumD = 0;
                await Task.Delay(100);

                try
                {
                    // نوع الحدث      
                    xOpX = APIxOpX;
                    // Busy is raised before the request and cleared in both the success path and
                    // the inner catch.
                    IsBusy = true;
                    // تشغيل المعالج للبيانات + [ XOpX ] نوع الحدث وهو معرف كتابعية رقمية
                    string url = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE
                                              + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                    // With OnAppearing's values the path is
                    // /api/SpAdABCGet/{SchoXno}/161/0/0/0/0/0/A/B/C/D/E/{date}/{date}/{anaStep}.
                    // The values are joined without URL encoding.
                    string stringddd = await httpClient.GetStringAsync(url);
                    // The raw text is stored first, so PgCurStreem holds the response even when
                    // parsing then fails.
                    PgCurStreem = stringddd;
                    List<sp_MobApp_ABC_Get> lists = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);
                    // كل شيء بالفرز فقط عدا فرز واحد بالفرز الأبجدي

                    ItemsListView.ItemsSource = lists.OrderBy(x => x.INTX_I).ThenBy(x => x.STRX_Q).ToList();
                    // The rows are bound sorted by INTX_I, then STRX_Q. The count appears in
                    // parentheses, e.g. "( 12 )", and is also published through ListRCcnt.
                    ListCnt.Text = "( " + lists.Count().ToString() + " )";
                    ListRCcnt = lists.Count();
                    // Enumerable.Sum over int is checked, so an overflow throws. The catch then
                    // clears IsBusy, but the list and count assigned above stay in place.
                    APIsumB = lists.Sum(c => Convert.ToInt32(c.INTX_F));
                    APIsumC = lists.Sum(c => Convert.ToInt32(c.INTX_G));
                    APIsumD = lists.Sum(c => Convert.ToInt32(c.INTX_H));
                    IsBusy = false;
                    IsBusy = false;
                }
                catch (Exception) { IsBusy = false; }

            }
            catch (Exception) { }

        }
    }
}
