/*
 * Code-behind for a XAML page that shows a grouped list of search data, with the page itself as
 * its binding source. The constructor copies its many arguments into bindable properties and fixed
 * column captions, then fills an ordering picker and calls AZtypOrder once everything is set. Most
 * fields start from values in Helpers.Settings, which are read when the page is built. Each time
 * the page is given a size, OnSizeAllocated recomputes font and spacing numbers from the width and
 * flips two stacks between row and column layout. Every property setter raises a change notice, so
 * bound XAML picks up each new value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Runtime.CompilerServices;
using MvvmHelpers;
using QuraanWordsAna.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using QuraanWordsAna.Helpers;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using Xamarin.Forms.Internals;

using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.ObjectModel;
using Rg.Plugins.Popup.Services;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_5_show : ContentPage
    {
        private int xOpX;
        private int intA;
        private int intB;
        private int intC;
        private int intD;
        private int intE;
        private int intF;
        private int intG;
        private double SWidth;
        private double SHeight;
        private double _screenWidth;
        private double _screenHeight;

        /// <summary>
        /// Public field rather than a property, so it raises no change notice and only code that
        /// reads it directly sees it.
        /// </summary>
        public string PGnAM = "Op_page_5_show";
        private readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// Field initializers run before the constructor body, so this and every other Settings
        /// read below takes the setting's value at the moment the page is created, not later.
        /// </summary>
        public int UsrTypX = Helpers.Settings.svSYS_UsrTyp;
        private readonly int anaStep = Helpers.Settings.svSYS_CurAnaStep;
        /// <summary>
        /// An observable collection of string-keyed groups, so adding or removing a group updates a
        /// grouped list bound to Items without a manual refresh.
        /// </summary>
        public ObservableCollection<Grouping<string, sp_MobApp_ABC_Get>> Items { get; set; } = new ObservableCollection<Grouping<string, sp_MobApp_ABC_Get>>();
        /// <summary>
        /// The "-" defaults are what shows until other code replaces them.
        /// </summary>
        private string strA = "-";
        private string strB = "-";
        private string strC = "-";
        private string strD = "-";
        private string strE = "-";
        private string strF = "-";
        private string strG = "-";
        private string strNotX = "-";

        /// <summary>
        /// Stays 50 in the code here; OnSizeAllocated never recomputes it.
        /// </summary>
        int _fontOpcHeigh = 50;

        /// <summary>
        /// The 50 only lasts until the first OnSizeAllocated, which replaces it with a width-based
        /// step between 1 and width/50.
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
        /// True means portrait; OnSizeAllocated sets it false once the width exceeds the height.
        /// </summary>
        private bool hidLndScp = true;

        /// <summary>
        /// Base spacing values for narrow screens; OnSizeAllocated keeps them up to width 500 and
        /// scales them above that.
        /// </summary>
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

        private string _xtpCap_1 = "";
        private string _xtpCap_2 = "";
        private string _xtpCap_3 = "";
        private string _xtpCap_4 = "";
        private string _xtpCap_5 = "";
        private string _xtpCap_6 = "";
        private string _xtpCap_7 = "";
        /// <summary>
        /// Overwritten by the constructor's filNo argument, so the setting value is only seen for
        /// the short time before the constructor body runs.
        /// </summary>
        private int srchFilNo = Helpers.Settings.svDF_SrchFilNo;
        private string srchFilAtxt = "";
        private string srchFilBtxt = "";
        private string srchFilNam = Helpers.Settings.svDF_SrchFilNam;

        private string srchFilNotX = "-";
        private string srchFilNotXBy = "-";

        private int srchPublshd = 0;
        private int srchFilLinkTyp = 0;

        private bool shw69AyaiC = false;

        //ShwResult
        private string srchCntFindB = "-";
        private string srchCntFindA = "-";

        private int fileAB = 0;

        private string datA = "";
        private string datB = "";

        private string _listViewAStreem = "";
        private string _listViewBStreem = "";
        private string _listView37Streem = "";
        private string _shwAyaText = "";
        private bool shwAyazooM = false;
        /// <summary>
        /// Reloaded from Settings in OnAppearing as well, so these two follow changes made while
        /// another page was on top.
        /// </summary>
        private bool shwLinAna = Helpers.Settings.svDF_ShwLinAna;
        private bool shwAyaNList = Helpers.Settings.svDF_ShwAyaNList;

        private int cpylistCntJ = 0;
        private string streemTMP = "";

        private string _pgCurStreem = "";
        private string _pgShwNam = Helpers.Settings.svDF_OpraTYPNamShW;

        private int _pubSrchCnt = Helpers.Settings.svSYS_PubSrchNo;

        private int _spSrchCnt = Helpers.Settings.svSYS_SpSrchNo;

        private bool grpSowDtl = Helpers.Settings.svSYS_GrpSowDtl;

        private bool shwNotXzooM = false;

        /// <summary>
        /// Like the four range fields below, this starts from Settings but is replaced by a
        /// constructor argument before the page is shown.
        /// </summary>
        private int _tmpAccNo = Helpers.Settings.svSYS_AccNo;
        private bool isBusy;

        private bool findBShwX = false;

        private bool findAShwX = false;

        private bool shwListV = false;
        private bool shwOrdWay = false;


        private int _tmpCtmp = 0;

        private int fWOxRFGB = Helpers.Settings.svSYS_FWOxRFGB;
        private int tWOxRTGB = Helpers.Settings.svSYS_TWOxRTGB;
        private int fWOxRFGA = Helpers.Settings.svSYS_FWOxRFGA;
        private int tWOxRTGA = Helpers.Settings.svSYS_TWOxRTGA;
        private int _tmp7172G = 0;
        private int op4xp = 0;

        /// <summary>
        /// Every argument is copied into a field or bindable property before AZtypOrder runs, so
        /// that call sees the values for this search. The argument names map by letter: GAF and GAT
        /// set FWOxRFGA and TWOxRTGA, GBF and GBT set FWOxRFGB and TWOxRTGB, and g7172g sets
        /// tmp7172G.
        /// </summary>
        public Op_page_5_show(string srchCap, string srchNotX, string srchByX, int srchTypSp, int spOpub, bool shwAya, int filNo, int GAF, int GAT, int GBF, int GBT, int g7172g, int accNo, int op4sp, string txtA, string txtB)
        {
            InitializeComponent();
            // Setting the page as its own BindingContext is what lets the XAML bind straight to
            // the properties below; without it, none of the change notices would reach the view.
            this.BindingContext = this;
            // The grouped list's header look comes from CreateResultTemplate, set here before any
            // groups are added.
            ItemsListView.GroupHeaderTemplate = CreateResultTemplate();

            // The six column captions are fixed Arabic text and do not depend on the arguments.
            this.Ccap1.Text = "موضع";
            this.Ccap2.Text = "كلمة";
            this.Ccap3.Text = "سورة";
            this.Ccap4.Text = "آية";
            this.Ccap5.Text = "م.ي";
            this.Ccap6.Text = "م.س";
            // The user-name label shows the name of the current analysis step from Settings, not
            // an account name.
            this.xUsrNam.Text = Helpers.Settings.svSYS_CurAnaStepNam;

            // Replaces the Settings value the field was created with, so every page built by this
            // constructor shows the same title.
            this.PgShwNam = "عرض البحث";
            this.SrchFilNotX = srchNotX;
            this.SrchFilNotXBy = srchByX;
            this.SrchFilLinkTyp = srchTypSp;
            this.SrchPublshd = spOpub;
            this.Shw69AyaiC = shwAya;

            // Both date fields take the same selected date from Settings.
            datA = Helpers.Settings.svSYS_DatSlct;
            datB = Helpers.Settings.svSYS_DatSlct;

            this.tmpAccNo = accNo;
            this.SrchFilNo = filNo;
            this.SrchFilNam = srchCap;

            FWOxRFGA = GAF;
            TWOxRTGA = GAT;
            FWOxRFGB = GBF;
            TWOxRTGB = GBT;
            this.Op4xP = op4sp;
            SrchFilAtxt = txtA;
            SrchFilBtxt = txtB;
            tmp7172G = g7172g;
            streemTMP = "";
            // The zoom state for the notes starts closed on each new page.
            ShwNotXzooM = false;

            try
            {
                // Four ordering choices fill the picker, in a fixed order.
                List<string> n9 = new List<string>();
                n9.Add("عام - حسب الظهور");
                n9.Add("تجميع مجموعة");
                n9.Add("تجميع لفظ");
                n9.Add("اجمالي لفظ");

                this.slcAZtyp.ItemsSource = n9;
                // The companion entry starts at "0"; any exception while filling the picker is
                // swallowed, so the constructor still goes on to AZtypOrder.
                this.EntslcAZtyp.Text = "0";
            }
            catch (Exception ex1)
            {

            }

             // Runs once here with the arguments in place; OnSizeAllocated calls it again whenever
             // the page size changes.
             AZtypOrder();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                // Recolours the status bar through a platform service and an app resource. A
                // missing platform implementation or resource key throws, and the empty catch lets
                // the page appear without the colour change.
                DependencyService.Get<Helpers.IStatusBarPlatformSpecific>().SetColor((Color)Application.Current.Resources["Drk16thClr"]);
            }
            catch (Exception e1)
            {

            }

            // Re-read on every appearance, so toggles changed on a page shown above this one take
            // effect when the user comes back.
            ShwLinAna = Helpers.Settings.svDF_ShwLinAna;
            ShwAyaNList = Helpers.Settings.svDF_ShwAyaNList;

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // OnDisappearing fires whenever the page leaves view, so subscribers get both messages
            // each time, with the App as sender, not only when the page is closed.
            MessagingCenter.Send((App)App.Current, "OnSrchEnd");
            MessagingCenter.Send((App)App.Current, "OnWordDeleted");
        }


        /// <summary>
        /// Runs on every layout pass. The font and spacing values are recomputed on each call, but
        /// the orientation block at the end runs only when the size really changes.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            this.ScreenWidth = width;
            this.ScreenHeight = height;

            // Shares the width, cut to a whole number (412.8 becomes 412), through Settings so
            // other code can read this page's last width.
            Helpers.Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // A negative width, as some first layout passes report, also falls into this branch
            // and gives a step of 1.
            if (width <= 450)
            {
                FontOpcDifBy = 1;
            }
            else if (width > 450 && width < 700)
            {
                // Width 600 gives (int)(600/70) = 8. The step jumps from 1 at width 450 to 6 at
                // width 451, because 451/70 is about 6.4.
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

            // Each size is a base value plus the user's font offset from Settings plus the width
            // step. At width 600 with an offset of 0: MicroCapSz 15, Micro 18, Small 22, Medium
            // 25, Large 30.
            FontOpcMicroCapSz = 7 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            // Reset to 11 on every call, so the user-name size ignores both the width and the
            // user's offset.
            FontOpcUsrNamSiz = 11;


            // Uses only half the step, with integer division: width 800 gives a step of 13 and a
            // size of 10 + 6 = 16.
            FontOpcMicroCap = 10 + FontOpcDifBy / 2;


            // From here on, each spacing value keeps its fixed base up to width 500 and above that
            // becomes width divided by a constant. Width 800 gives X5X 8, X10X 16, X15X 24, X20X
            // 32, X25X 40, X30X 53 and X100X 160.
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


            //FontOpcX2X
            if (width <= 500)
            {
                FontOpcX2X = 2;
            }
            else if (width > 500)
            {
                // Integer division keeps this at 2 for widths up to 749; 800 gives 3.
                FontOpcX2X = (int)(width / 250);
            }
            else
            {
                FontOpcX2X = 2;
            }

            //FontOpcX3X
            if (width <= 500)
            {
                FontOpcX3X = 3;
            }
            else if (width > 500)
            {
                // The divisors are chosen so the scaled values start near the fixed ones: width
                // 501 gives 3 here and 10 for X10X.
                FontOpcX3X = (int)(width / 150);
            }
            else
            {
                FontOpcX3X = 3;
            }

            //FontOpcX50X
            if (width <= 500)
            {
                FontOpcX50X = 50;
            }
            else if (width > 500)
            {
                // X50X is set here and again below from ScreenWidth; both use the same width, so
                // the result is the same.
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
                // Width 510 gives 102, just past the fixed 100.
                FontOpcX100X = (int)(ScreenWidth / 5);
            }
            else
            {
                FontOpcX100X = 100;
            }


            // SWidth and SHeight start at 0, so the first real size always enters this block.
            // Later passes with the same size skip it, so AZtypOrder is not rerun on every layout
            // pass.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;
                this.ScreenWidth = SWidth;
                this.ScreenHeight = SHeight;
                // Runs before the orientation change, each time the page gets a new size such as
                // on rotation.
                AZtypOrder();
                // A square page (width equal to height) counts as portrait.
                if (width > height)
                {
                    // Landscape example: 800 x 400 sets both stacks to horizontal and HidLndScp to
                    // false.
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
        /// Every property here raises OnPropertyChanged with a string literal, so renaming a
        /// property without renaming its string stops XAML bindings from updating.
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
                OnPropertyChanged("ScreenWidth");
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
                OnPropertyChanged("ScreenHeight");
            }
        }

        /// <summary>
        /// Bound value that keeps its default of 50, since nothing here changes it.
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
                OnPropertyChanged("FontOpcHeigh");
            }
        }

        /// <summary>
        /// Read by the size formulas in OnSizeAllocated right after it is set, so its change notice
        /// fires before the sizes that depend on it.
        /// </summary>
        public int FontOpcDifBy
        {
            get
            {
                return _fontOpcDifBy;
            }
            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged("FontOpcDifBy");
            }
        }

        /// <summary>
        /// Always 11 after any layout pass.
        /// </summary>
        public int FontOpcUsrNamSiz
        {
            get
            {
                return _fontOpcUsrNamSiz;
            }
            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged("FontOpcUsrNamSiz");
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
                OnPropertyChanged("FontOpcMicroCapSz");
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
                OnPropertyChanged("FontOpcMicroCap");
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
                OnPropertyChanged("FontOpcMicro");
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
                OnPropertyChanged("FontOpcSmall");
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
                OnPropertyChanged("FontOpcMedium");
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
                OnPropertyChanged("FontOpcLarge");
            }
        }

        /// <summary>
        /// Keeps its default of 25; OnSizeAllocated scales the other sizes but not the title.
        /// </summary>
        public int FontOpcTitle
        {
            get
            {
                return _fontOpcTitle;
            }
            set
            {
                _fontOpcTitle = value;
                OnPropertyChanged("FontOpcTitle");
            }
        }

        /// <summary>
        /// Lets the XAML hide or show parts by orientation: true in portrait, false in landscape.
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
                OnPropertyChanged("HidLndScp");
            }
        }



        /// <summary>
        /// The FontOpcX*X values are spacing sizes that scale with width above 500; see
        /// OnSizeAllocated for the numbers.
        /// </summary>
        public int FontOpcX2X
        {
            get
            {
                return _fontOpcX2X;
            }
            set
            {
                _fontOpcX2X = value;
                OnPropertyChanged("FontOpcX2X");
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
                OnPropertyChanged("FontOpcX3X");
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
                OnPropertyChanged("FontOpcX5X");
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
                OnPropertyChanged("FontOpcX10X");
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
                OnPropertyChanged("FontOpcX15X");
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
                OnPropertyChanged("FontOpcX20X");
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
                OnPropertyChanged("FontOpcX25X");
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
                OnPropertyChanged("FontOpcX30X");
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
                OnPropertyChanged("FontOpcX50X");
            }
        }
        /// <summary>
        /// Largest of the spacing values: 100 up to width 500, then width/5.
        /// </summary>
        public int FontOpcX100X
        {
            get
            {
                return _fontOpcX100X;
            }
            set
            {
                _fontOpcX100X = value;
                OnPropertyChanged("FontOpcX100X");
            }
        }

        /// <summary>
        /// Starts at 0 when the page is built.
        /// </summary>
        public int CpylistCntJ
        {
            get
            {
                return cpylistCntJ;
            }
            set
            {
                cpylistCntJ = value;
                OnPropertyChanged("CpylistCntJ");
            }
        }

        /// <summary>
        /// The seven caption properties start empty.
        /// </summary>
        public string XtpCap_1
        {
            get
            {
                return _xtpCap_1;
            }
            set
            {
                _xtpCap_1 = value;
                OnPropertyChanged("XtpCap_1");
            }
        }
        public string XtpCap_2
        {
            get
            {
                return _xtpCap_2;
            }
            set
            {
                _xtpCap_2 = value;
                OnPropertyChanged("XtpCap_2");
            }
        }

        public string XtpCap_3
        {
            get
            {
                return _xtpCap_3;
            }
            set
            {
                _xtpCap_3 = value;
                OnPropertyChanged("XtpCap_3");
            }
        }

        public string XtpCap_4
        {
            get
            {
                return _xtpCap_4;
            }
            set
            {
                _xtpCap_4 = value;
                OnPropertyChanged("XtpCap_4");
            }
        }

        public string XtpCap_5
        {
            get
            {
                return _xtpCap_5;
            }
            set
            {
                _xtpCap_5 = value;
                OnPropertyChanged("XtpCap_5");
            }
        }

        public string XtpCap_6
        {
            get
            {
                return _xtpCap_6;
            }
            set
            {
                _xtpCap_6 = value;
                OnPropertyChanged("XtpCap_6");
            }
        }
        public string XtpCap_7
        {
            get
            {
                return _xtpCap_7;
            }
            set
            {
                _xtpCap_7 = value;
                OnPropertyChanged("XtpCap_7");
            }
        }


        /// <summary>
        /// Starts at 0 when the page is built.
        /// </summary>
        public int FileAB
        {
            get
            {
                return fileAB;
            }
            set
            {
                fileAB = value;
                OnPropertyChanged("FileAB");
            }
        }

        /// <summary>
        /// Set from the constructor's filNo argument.
        /// </summary>
        public int SrchFilNo
        {
            get
            {
                return srchFilNo;
            }
            set
            {
                srchFilNo = value;
                OnPropertyChanged("SrchFilNo");
            }
        }


        /// <summary>
        /// Set from the constructor's shwAya argument.
        /// </summary>
        public bool Shw69AyaiC
        {
            get
            {
                return shw69AyaiC;
            }
            set
            {
                shw69AyaiC = value;
                OnPropertyChanged("Shw69AyaiC");
            }
        }

        public int SrchPublshd
        {
            get
            {
                return srchPublshd;
            }
            set
            {
                srchPublshd = value;
                OnPropertyChanged("SrchPublshd");
            }
        }

        public string SrchFilAtxt
        {
            get
            {
                return srchFilAtxt;
            }
            set
            {
                srchFilAtxt = value;
                OnPropertyChanged("SrchFilAtxt");
            }
        }

        public string SrchFilBtxt
        {
            get
            {
                return srchFilBtxt;
            }
            set
            {
                srchFilBtxt = value;
                OnPropertyChanged("SrchFilBtxt");
            }
        }
        public string SrchFilNam
        {
            get
            {
                return srchFilNam;
            }
            set
            {
                srchFilNam = value;
                OnPropertyChanged("SrchFilNam");
            }
        }
        public string SrchFilNotX
        {
            get
            {
                return srchFilNotX;
            }
            set
            {
                srchFilNotX = value;
                OnPropertyChanged("SrchFilNotX");
            }
        }

        public string SrchFilNotXBy
        {
            get
            {
                return srchFilNotXBy;
            }
            set
            {
                srchFilNotXBy = value;
                OnPropertyChanged("SrchFilNotXBy");
            }
        }

        /// <summary>
        /// Set from the constructor's srchTypSp argument, as SrchPublshd is from spOpub.
        /// </summary>
        public int SrchFilLinkTyp
        {
            get
            {
                return srchFilLinkTyp;
            }
            set
            {
                srchFilLinkTyp = value;
                OnPropertyChanged("SrchFilLinkTyp");
            }
        }

        /// <summary>
        /// Both result counts are strings and show "-" until they are set.
        /// </summary>
        public string SrchCntFindB
        {
            get
            {
                return srchCntFindB;
            }
            set
            {
                srchCntFindB = value;
                OnPropertyChanged("SrchCntFindB");
            }
        }

        public string SrchCntFindA
        {
            get
            {
                return srchCntFindA;
            }
            set
            {
                srchCntFindA = value;
                OnPropertyChanged("SrchCntFindA");
            }
        }


        /// <summary>
        /// The three stream strings start empty.
        /// </summary>
        public string ListViewAStreem
        {
            get
            {
                return _listViewAStreem;
            }
            set
            {
                _listViewAStreem = value;
                OnPropertyChanged("ListViewAStreem");
            }
        }


        public string ListViewBStreem
        {
            get
            {
                return _listViewBStreem;
            }
            set
            {
                _listViewBStreem = value;
                OnPropertyChanged("ListViewBStreem");
            }
        }

        public string ListView37Streem
        {
            get
            {
                return _listView37Streem;
            }
            set
            {
                _listView37Streem = value;
                OnPropertyChanged("ListView37Streem");
            }
        }

        /// <summary>
        /// Starts empty, and ShwAyazooM below starts false.
        /// </summary>
        public string ShwAyaText
        {
            get
            {
                return _shwAyaText;
            }
            set
            {
                _shwAyaText = value;
                OnPropertyChanged("ShwAyaText");
            }
        }



        public bool ShwAyazooM
        {
            get
            {
                return shwAyazooM;
            }
            set
            {
                shwAyazooM = value;
                OnPropertyChanged("ShwAyazooM");
            }
        }

        /// <summary>
        /// Refreshed from Settings in OnAppearing, so a bound view follows the saved choice after
        /// returning to this page.
        /// </summary>
        public bool ShwLinAna
        {
            get
            {
                return shwLinAna;
            }
            set
            {
                shwLinAna = value;
                OnPropertyChanged("ShwLinAna");
            }
        }

        

        /// <summary>
        /// Refreshed from Settings in OnAppearing in the same way as ShwLinAna.
        /// </summary>
        public bool ShwAyaNList
        {
            get
            {
                return shwAyaNList;
            }
            set
            {
                shwAyaNList = value;
                OnPropertyChanged("ShwAyaNList");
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
                OnPropertyChanged("PgCurStreem");
            }
        }
        
        /// <summary>
        /// Starts from a Settings value but is replaced by a fixed Arabic title in the constructor.
        /// </summary>
        public string PgShwNam
        {
            get
            {
                return _pgShwNam;
            }
            set
            {
                _pgShwNam = value;
                OnPropertyChanged("PgShwNam");
            }
        }

        /// <summary>
        /// Search counts taken from Settings when the page is built; they do not follow later
        /// changes to the settings.
        /// </summary>
        public int PubSrchCnt
        {
            get
            {
                return _pubSrchCnt;
            }
            set
            {
                _pubSrchCnt = value;
                OnPropertyChanged("PubSrchCnt");
            }
        }
        
        public int SpSrchCnt
        {
            get
            {
                return _spSrchCnt;
            }
            set
            {
                _spSrchCnt = value;
                OnPropertyChanged("SpSrchCnt");
            }
        }

        /// <summary>
        /// Read from Settings once, when the page is built.
        /// </summary>
        public bool GrpSowDtl
        {
            get
            {
                return grpSowDtl;
            }
            set
            {
                grpSowDtl = value;
                OnPropertyChanged("GrpSowDtl");
            }
        }

        /// <summary>
        /// The constructor resets this to false for each new page.
        /// </summary>
        public bool ShwNotXzooM
        {
            get
            {
                return shwNotXzooM;
            }
            set
            {
                shwNotXzooM = value;
                OnPropertyChanged("ShwNotXzooM");
            }
        }

        
        
        /// <summary>
        /// Backed by a private field and raising "IsBusy"; MvvmHelpers is imported but not used for
        /// this.
        /// </summary>
        public bool IsBusy
        {
            get => isBusy;
            set
            {
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        /// <summary>
        /// The notice name is lower-case like the property, so bindings must use "tmpAccNo" with
        /// that exact case.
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
                OnPropertyChanged("tmpAccNo");
            }
        }

        public bool FindBShwX
        {
            get
            {
                return findBShwX;
            }
            set
            {
                findBShwX = value;
                OnPropertyChanged("FindBShwX");
            }
        }


        public bool FindAShwX
        {
            get
            {
                return findAShwX;
            }
            set
            {
                findAShwX = value;
                OnPropertyChanged("FindAShwX");
            }
        }
        public bool ShwListV
        {
            get
            {
                return shwListV;
            }
            set
            {
                shwListV = value;
                OnPropertyChanged("ShwListV");
            }
        }

        public bool ShwOrdWay
        {
            get
            {
                return shwOrdWay;
            }
            set
            {
                shwOrdWay = value;
                OnPropertyChanged("ShwOrdWay");
            }
        }
        /// <summary>
        /// The four range bounds come from the constructor: GBF and GBT set FWOxRFGB and TWOxRTGB,
        /// GAF and GAT set FWOxRFGA and TWOxRTGA.
        /// </summary>
        public int FWOxRFGB
        {
            get
            {
                return fWOxRFGB;
            }
            set
            {
                fWOxRFGB = value;
                OnPropertyChanged("FWOxRFGB");
            }
        }

        public int TWOxRTGB
        {
            get
            {
                return tWOxRTGB;
            }
            set
            {
                tWOxRTGB = value;
                OnPropertyChanged("TWOxRTGB");
            }
        }

        public int FWOxRFGA
        {
            get
            {
                return fWOxRFGA;
            }
            set
            {
                fWOxRFGA = value;
                OnPropertyChanged("FWOxRFGA");
            }
        }

        public int TWOxRTGA
        {
            get
            {
                return tWOxRTGA;
            }
            set
            {
                tWOxRTGA = value;
                OnPropertyChanged("TWOxRTGA");
            }
        }

        /// <summary>
        /// Starts at 0 when the page is built.
        /// </summary>
        public int tmpCtmp
        {
            get
            {
                return _tmpCtmp;
            }
            set
            {
                _tmpCtmp = value;
                OnPropertyChanged("tmpCtmp");
            }
        }

        /// <summary>
        /// Set from the constructor's g7172g argument.
        /// </summary>
        public int tmp7172G
        {
            get
            {
                return _tmp7172G;
            }
            set
            {
                _tmp7172G = value;
                OnPropertyChanged("tmp7172G");
            }
        }

        /// <summary>
        /// Set from the constructor's op4sp argument.
        /// </summary>
        public int Op4xP
        {
            get
            {
                return op4xp;
            }
            set
            {
                op4xp = value;
                OnPropertyChanged("Op4xP");
            }
        }
    }
}
