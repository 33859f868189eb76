/*
 * Runs the login page: it fills bindable properties and named controls from values held in
 * Settings, and keeps a family of font and spacing numbers in step with the page size. The
 * constructor sets BindingContext to the page itself, so XAML bindings read the properties below,
 * and each setter raises PropertyChanged so bound views refresh. OnAppearing attaches a
 * connectivity handler that fades the connection label, and OnDisappearing detaches it, so the
 * handler only runs while the page is shown. OnSizeAllocated recomputes the size numbers on every
 * call. When the size really changes, it also reloads the found list from a JSON string and
 * switches the landscape and portrait layouts.
 */
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Rg.Plugins.Popup.Contracts;
using System.Runtime.CompilerServices;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        private int xOpX;
        private int intA;
        private int intB;
        private int intC;
        private int intD;
        private int intE;
        private int intF;
        private int intG;
        /// <summary>
        /// Last width and height the layout block in OnSizeAllocated handled; both start at 0, so
        /// the first nonzero allocation always runs that block.
        /// </summary>
        private double SWidth;
        private double SHeight;

        public string PGnAM = "LoginPage";
        /// <summary>
        /// The Obsolete attribute makes the compiler warn wherever code calls this constructor
        /// directly.
        /// </summary>
        [Obsolete]
        public LoginPage()
        {
            // Must run first: the named controls used below (btnAnaStep, lblStepXdtl,
            // Sw_RememberMe, the entries) only exist after it, and touching them earlier would
            // throw.
            InitializeComponent();

            // Both commands are get-only and raise no change notice, so they are created before
            // BindingContext is set; bindings then read them when the context is applied, and a
            // later assignment would not reach bound views.
            TouchCommandB = new Command(() => 
            {
                // DisplayAlert's task is not awaited, so the command returns as soon as the alert
                // is started.
                DisplayAlert("تلميح", "المصدر الحالي وقاعدة البيانات المستخدمة حاليا في تحليل الإحصاء", "موافق");
            });
            TouchCommandXSTRXN = new Command(() => { TouchCommand_XSTRX_N(); });

            // With the page as its own binding source, XAML paths such as FontOpcSmall or
            // ShwListWFnd resolve to the properties declared in this class.
            BindingContext = this;
            // GetADTdat runs outside the try below, so an exception from it propagates out of the
            // constructor. The two search settings are then cleared every time the page is built.
            GetADTdat();
            Settings.svDF_Srch3No = 0;
            Settings.svDF_Srch3Nam = "";
            // Everything in this try copies Settings into properties and controls. An exception
            // stops the remaining assignments silently, and construction still goes on to SchoInfo
            // and the calls after it.
            try
            {
                // BuildString can be null, and the fallback keeps AppVer a non-null string.
                AppVer = AppInfo.BuildString ?? "" ;                
                
                APISchoNam = Settings.svSYS_SchoNam;
                APISchoNem = Settings.svSYS_SchoNem;

                // datA and datB both start from the same Settings value.
                datA = Settings.svSYS_DatSlct;
                datB = Settings.svSYS_DatSlct;

                PgShwNam = "شاشة تسجيل الدخول";
                Op43vs1op0vt1 = Settings.svSYS_op43vs1op0vt1;
                AnaStepX = Settings.svSYS_CurAnaStep;

                // The step name goes straight into the button text. The step detail goes both into
                // the label and into AnaStepXdtl for anything bound to it.
                btnAnaStep.Text = Settings.svSYS_CurAnaStepNam;
                lblStepXdtl.Text = Settings.svSYS_CurAnaStepDtL;
                AnaStepXdtl = Settings.svSYS_CurAnaStepDtL;
                // Remember-me applies only when the stored flag is exactly the string "1". Then
                // the switch is turned on and the type, name and password entries are prefilled.
                // Any other value, null included, turns the switch off and leaves the entries
                // untouched.
                if (Settings.svDF_RemMe == "1")
                {
                    Sw_RememberMe.IsToggled = true;
                    EntUsrTyp.Text = "0";
                    EntUserName.Text = Settings.svDF_usrNam;
                    EntUserPass.Text = Settings.svDF_usrPass;
                }
                else
                {
                    Sw_RememberMe.IsToggled = false;
                }
            }
            catch (Exception)
            {
                ;
            }
                        
            // PubPageUser is read again after SchoInfo and FirstRunPubUsr run, so it holds the
            // setting's value at that point, not only the one the field initializer saw.
            ShwListWFnd = false;
            SchoInfo();
            FirstRunPubUsr();
            PubPageUser = Settings.svSYSpub_PubPageUser;
        }

        public int UsrPassX { get; set; }

        public int usrAPIacc { get; set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // A missing platform implementation (Get then returns null) or a missing
                // Drk17thClr resource ends in the empty catch, so the page still appears with the
                // default status bar colour.
                DependencyService.Get<IStatusBarPlatformSpecific>()
              .SetColor((Color)Application.Current.Resources["Drk17thClr"]);
            }
            catch (Exception)
            {
                ;
            }
            // Re-read on each appearance, so a setting changed after construction is shown when
            // the page returns.
            DrewShowPath = Settings.svSYS_DrewShowPath;

            // ConnectivityChanged is a static event. Without the matching removal in
            // OnDisappearing, it would keep a reference to this page and keep calling the handler
            // after the page is gone.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
            // Get_10_ABC runs after the handler is attached, on every appearance, not just the
            // first.
            Get_10_ABC();
        }

        protected override void OnDisappearing()
        {
            // Detaches the handler attached in OnAppearing; a handler added twice needs two
            // removals.
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            base.OnDisappearing();
        }

       /// <summary>
       /// Can be called many times during layout and rotation. The size numbers are recomputed on
       /// every call, but the layout block at the end runs only when width or height differ from
       /// the last stored pair.
       /// </summary>
       protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            try
            {
                ScreenWidth = width;
                ScreenHeight = height;
                // Stored as an int, so the fraction is dropped; a width of 411.4 is saved as 411.
                Settings.svSYS_FontOpcDisplyWidth = (int)ScreenWidth;

                // FontOpcDifBy grows with width by integer division; for example 600 / 70 gives 8
                // and 1000 / 50 gives 20.
                if (width <= 450)
                {
                    FontOpcDifBy = 0;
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
                    // Only widths of 900 and above also get the larger padding and margins; narrower
                    // sizes never reset them, so they stay once a wide size has been seen.
                    FontOpcDifBy = (int)(width / 50);
                    btnAnaStep.Padding = new Thickness(20, 20, 20, 20);
                    btnAnaStep.Margin = new Thickness(20, 20, 20, 20);
                    ShwListWFndback.Margin = new Thickness(20);
                }
                // Worked example at width 600 with a user size of 2: FontOpcDifBy is 8, so
                // MicroCapSz is 17, Micro 20, Small 24, Medium 27 and Large 32.
                FontOpcMicroCapSz = 7 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                // This size is fixed at 11 and does not follow width or the user size.
                FontOpcUsrNamSiz = 11;

                // Adds only half of FontOpcDifBy, by integer division, and ignores the user size:
                // DifBy 8 gives 14, and DifBy 17 gives 18.
                FontOpcMicroCap = 10 + (int)(FontOpcDifBy / 2);

                // Each X value keeps its base number up to width 500 and above that becomes width
                // divided by its own divisor. At width 800 they come to X5X 8, X2X 3, X3X 5, X10X
                // 16, X15X 24, X20X 32, X25X 40, X30X 53, X50X 80 and X100X 160.
                if (ScreenWidth <= 500)
                {
                    FontOpcX5X = 5;
                }
                else if (ScreenWidth > 500)
                {
                    FontOpcX5X = (int)(ScreenWidth / 100);
                }
                else
                {
                    FontOpcX5X = 5;
                }

                if (ScreenWidth <= 500)
                {
                    FontOpcX2X = 2;
                }
                else if (ScreenWidth > 500)
                {
                    FontOpcX2X = (int)(ScreenWidth / 250);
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

                // Just above 500, X30X jumps from 30 to 33, since 501 / 15 truncates to 33.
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
                    FontOpcX100X = (int)(ScreenWidth / 5);
                }
                else
                {
                    FontOpcX100X = 100;
                }

                // The new size is stored before the work below. If a later step throws, another
                // call with the same size skips this block instead of retrying it.
                if (width != SWidth || height != SHeight)
                {
                    SWidth = width;
                    SHeight = height;
                    ScreenWidth = width;
                    ScreenHeight= height;
                    try
                    {
                        // Parses the stored JSON into rows and shows them ordered by INTX_D, then
                        // INTX_A. A parse failure or a null result lands in this inner catch,
                        // which leaves the previous ItemsSource in place and still lets the
                        // orientation step run.
                        var itemsSource = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResponseX10x0Streem);
                        ItemsListViewWFnd.ItemsSource = itemsSource.OrderBy(x => x.INTX_D).ThenBy(x => x.INTX_A).ToList();
                    }
                    catch (Exception)
                    {
                        ;
                    }
                    // Only a width strictly greater than height counts as landscape, so a square
                    // size takes the portrait branch. At 800 by 400 the margin becomes 16, 80, 16,
                    // 32. In portrait at width 400 it is 10, 50, 10, 30.
                    if (width > height)
                    {
                        HidLndScp = false;
                        btnAnaStep.FontSize = FontOpcSmall;
                        StkMin4HScap.VerticalOptions = LayoutOptions.CenterAndExpand;
                        Stk4ScpSlCapX.Orientation = StackOrientation.Horizontal;
                        Stk4HScapA.Margin = new Thickness(FontOpcX10X, FontOpcX50X, FontOpcX10X, FontOpcX20X);
                    }
                    else
                    {
                        HidLndScp = true;
                        btnAnaStep.FontSize = FontOpcMedium;
                        StkMin4HScap.VerticalOptions = LayoutOptions.FillAndExpand;
                        Stk4HScapA.Margin = new Thickness(FontOpcX10X, FontOpcX50X, FontOpcX10X, FontOpcX30X);
                        Stk4ScpSlCapX.Orientation = StackOrientation.Vertical;
                    }
                }
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged, and
        /// OnSizeAllocated sets it on every call.
        /// </summary>
        public double ScreenWidth 
        {
            get => _screenWidth;
            set
            {
                _screenWidth = value;
                OnPropertyChanged(nameof(ScreenWidth));
            }
        }
        private double _screenWidth;

        public double ScreenHeight
        {
            get => _screenHeight;
            set
            {
                _screenHeight = value;
                OnPropertyChanged(nameof(ScreenHeight));
            }
        }
        private double _screenHeight;

        public int FontOpcHeigh
        {
            get => _fontOpcHeigh;
            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged(nameof(FontOpcHeigh));
            }
        }
        private int _fontOpcHeigh = 50;

        public int FontOpcDifBy
        {
            get => _fontOpcDifBy;
            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged(nameof(FontOpcDifBy));
            }
        }
        /// <summary>
        /// The starting 50 lasts only until OnSizeAllocated replaces it from the width.
        /// </summary>
        private int _fontOpcDifBy = 50;

        public int FontOpcUsrNamSiz
        {
            get => _fontOpcUsrNamSiz;
            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged(nameof(FontOpcUsrNamSiz));
            }
        }
        private int _fontOpcUsrNamSiz = 11;
        public int FontOpcMicroCapSz
        {
            get => _fontOpcMicroCapSz;
            set
            {
                _fontOpcMicroCapSz = value;
                OnPropertyChanged(nameof(FontOpcMicroCapSz));
            }
        }
        private int _fontOpcMicroCapSz = 7;

        public int FontOpcMicroCap
        {
            get => _fontOpcMicroCap;
            set
            {
                _fontOpcMicroCap = value;
                OnPropertyChanged(nameof(FontOpcMicroCap));
            }
        }
        private int _fontOpcMicroCap = 9;

        public int FontOpcMicro
        {
            get => _fontOpcMicro;
            set
            {
                _fontOpcMicro = value;
                OnPropertyChanged(nameof(FontOpcMicro));
            }
        }
        private int _fontOpcMicro = 11;

        public int FontOpcSmall
        {
            get => _fontOpcSmall;
            set
            {
                _fontOpcSmall = value;
                OnPropertyChanged(nameof(FontOpcSmall));
            }
        }
        private int _fontOpcSmall = 14;

        public int FontOpcMedium
        {
            get => _fontOpcMedium;
            set
            {
                _fontOpcMedium = value;
                OnPropertyChanged(nameof(FontOpcMedium));
            }
        }
        private int _fontOpcMedium = 17;

        public int FontOpcLarge
        {
            get => _fontOpcLarge;
            set
            {
                _fontOpcLarge = value;
                OnPropertyChanged(nameof(FontOpcLarge));
            }
        }
        private int _fontOpcLarge = 22;

        public int FontOpcTitle
        {
            get => _fontOpcTitle;
            set
            {
                _fontOpcTitle = value;
                OnPropertyChanged(nameof(FontOpcTitle));
            }
        }
        /// <summary>
        /// OnSizeAllocated does not recalculate FontOpcTitle, so it stays 25 unless something else
        /// sets it.
        /// </summary>
        private int _fontOpcTitle = 25;

        public bool HidLndScp
        {
            get => hidLndScp;
            set
            {
                hidLndScp = value;
                OnPropertyChanged(nameof(HidLndScp));
            }
        }
        /// <summary>
        /// Starts true, the portrait state, until the first size change decides the orientation.
        /// </summary>
        private bool hidLndScp = true;

        public int FontOpcX2X
        {
            get => _fontOpcX2X;
            set
            {
                _fontOpcX2X = value;
                OnPropertyChanged(nameof(FontOpcX2X));
            }
        }
        private int _fontOpcX2X = 2;

        public int FontOpcX3X
        {
            get => _fontOpcX3X;
            set
            {
                _fontOpcX3X = value;
                OnPropertyChanged(nameof(FontOpcX3X));
            }
        }
        private int _fontOpcX3X = 3;

        public int FontOpcX5X
        {
            get => _fontOpcX5X;
            set
            {
                _fontOpcX5X = value;
                OnPropertyChanged(nameof(FontOpcX5X));
            }
        }
        private int _fontOpcX5X = 5;

        public int FontOpcX10X
        {
            get => _fontOpcX10X;
            set
            {
                _fontOpcX10X = value;
                OnPropertyChanged(nameof(FontOpcX10X));
            }
        }
        private int _fontOpcX10X = 10;

        public int FontOpcX15X
        {
            get => _fontOpcX15X;
            set
            {
                _fontOpcX15X = value;
                OnPropertyChanged(nameof(FontOpcX15X));
            }
        }
        private int _fontOpcX15X = 15;

        public int FontOpcX20X
        {
            get => _fontOpcX20X;
            set
            {
                _fontOpcX20X = value;
                OnPropertyChanged(nameof(FontOpcX20X));
            }
        }
        private int _fontOpcX20X = 20;

        public int FontOpcX25X
        {
            get => _fontOpcX25X;
            set
            {
                _fontOpcX25X = value;
                OnPropertyChanged(nameof(FontOpcX25X));
            }
        }
        private int _fontOpcX25X = 25;

        public int FontOpcX30X
        {
            get => _fontOpcX30X;
            set
            {
                _fontOpcX30X = value;
                OnPropertyChanged(nameof(FontOpcX30X));
            }
        }
        private int _fontOpcX30X = 30;

        public int FontOpcX50X
        {
            get => _fontOpcX50X;
            set
            {
                _fontOpcX50X = value;
                OnPropertyChanged(nameof(FontOpcX50X));
            }
        }
        private int _fontOpcX50X = 50;

        public int FontOpcX100X
        {
            get => _fontOpcX100X;
            set
            {
                _fontOpcX100X = value;
                OnPropertyChanged(nameof(FontOpcX100X));
            }
        }
        private int _fontOpcX100X = 100;

        public bool DrewShowPath
        {
            get => drewShowPath;
            set
            {
                drewShowPath = value;
                OnPropertyChanged(nameof(DrewShowPath));
            }
        }
        private bool drewShowPath = Settings.svSYS_DrewShowPath;

        public string APISchoNam
        {
            get => _schoNam;
            set
            {
                _schoNam = value;
                OnPropertyChanged(nameof(APISchoNam));
            }
        }
        /// <summary>
        /// Field initializers run before the constructor body, so the constructor's assignment of
        /// the same setting replaces this value and also raises PropertyChanged.
        /// </summary>
        private string _schoNam = Settings.svSYS_SchoNam;

        public string APISchoNem
        {
            get => _schoNem;
            set
            {
                _schoNem = value;
                OnPropertyChanged(nameof(APISchoNem));
            }
        }
        /// <summary>
        /// Starts empty; the constructor then fills it from Settings.svSYS_SchoNem.
        /// </summary>
        private string _schoNem = "";

        public int Op43vs1op1vt2
        {
            get => _op43vs1op1vt2;
            set
            {
                _op43vs1op1vt2 = value;
                OnPropertyChanged(nameof(Op43vs1op1vt2));
            }
        }
        private int _op43vs1op1vt2 = Settings.svSYS_op43vs1op1vt2;

        public int Op43vs1op1vt1
        {
            get => _op43vs1op1vt1;
            set
            {
                _op43vs1op1vt1 = value;
                OnPropertyChanged(nameof(Op43vs1op1vt1));
            }
        }
        private int _op43vs1op1vt1 = Settings.svSYS_op43vs1op1vt1;

        public int Op43vs1op0vt1
        {
            get => _op43vs1op0vt1;
            set
            {
                _op43vs1op0vt1 = value;
                OnPropertyChanged(nameof(Op43vs1op0vt1));
            }
        }
        /// <summary>
        /// Also set again in the constructor from the same setting, which raises the change notice
        /// once bindings exist.
        /// </summary>
        private int _op43vs1op0vt1 = Settings.svSYS_op43vs1op0vt1;

        public int Op43vs1op0vt2
        {
            get => _op43vs1op0vt2;
            set
            {
                _op43vs1op0vt2 = value;
                OnPropertyChanged(nameof(Op43vs1op0vt2));
            }
        }
        private int _op43vs1op0vt2 = Settings.svSYS_op43vs1op0vt2;

        public int SYSsvSYS_SchoV2nApp
        {
            get => _sYSsvSYS_SchoV2nApp;
            set
            {
                _sYSsvSYS_SchoV2nApp = value;
                OnPropertyChanged(nameof(SYSsvSYS_SchoV2nApp));
            }
        }
        private int _sYSsvSYS_SchoV2nApp = Settings.svSYS_SchoV2nApp;

        public int SYSsvSYS_SchoV2
        {
            get => _sYSsvSYS_SchoV2;
            set
            {
                _sYSsvSYS_SchoV2 = value;
                OnPropertyChanged(nameof(SYSsvSYS_SchoV2));
            }
        }
        private int _sYSsvSYS_SchoV2 = Settings.svSYS_SchoV2;

        public bool AppNewVer
        {
            get => appNewVer;
            set
            {
                appNewVer = value;
                OnPropertyChanged(nameof(AppNewVer));
            }
        }
        private bool appNewVer;

        public bool AppNewVerShd
        {
            get => appNewVerShd;
            set
            {
                appNewVerShd = value;
                OnPropertyChanged(nameof(AppNewVerShd));
            }
        }
        private bool appNewVerShd;

        public string VideoLnkDesc
        {
            get => _videoLnkDesc;
            set
            {
                _videoLnkDesc = value;
                OnPropertyChanged(nameof(VideoLnkDesc));
            }
        }
        private string _videoLnkDesc = Settings.svSYS_SchoVideoLnkDesc;

        public int SYSsvSYS_SchoV5nApp
        {
            get => _sYSsvSYS_SchoV5nApp;
            set
            {
                _sYSsvSYS_SchoV5nApp = value;
                OnPropertyChanged(nameof(SYSsvSYS_SchoV5nApp));
            }
        }
        private int _sYSsvSYS_SchoV5nApp = Settings.svSYS_SchoV5nApp;

        public int SYSsvSYS_SchoV5
        {
            get => _sYSsvSYS_SchoV5;
            set
            {
                _sYSsvSYS_SchoV5 = value;
                OnPropertyChanged(nameof(SYSsvSYS_SchoV5));
            }
        }
        private int _sYSsvSYS_SchoV5 = Settings.svSYS_SchoV5;

        public int UsrTypX
        {
            get => _usrTypX;
            set
            {
                _usrTypX = value;
                this.OnPropertyChanged(nameof(UsrTypX));
            }
        }
        /// <summary>
        /// Read from Settings once, when the page is built; later changes to the setting do not
        /// reach it.
        /// </summary>
        private int _usrTypX = Settings.svSYS_UsrTyp;

        public int PubWOxRefCnt
        {
            get => _pubWOxRefCnt;
            set
            {
                _pubWOxRefCnt = value;
                this.OnPropertyChanged(nameof(PubWOxRefCnt));
            }
        }
        /// <summary>
        /// Like the other Settings-backed fields here, it copies the value at construction and has
        /// no link back to the setting.
        /// </summary>
        private int _pubWOxRefCnt = Settings.svSYS_PubWOxRefNo;

        public bool ShwListWFnd
        {
            get => shwListWFnd;
            set
            {
                shwListWFnd = value;
                this.OnPropertyChanged(nameof(ShwListWFnd));
            }
        }
        private bool shwListWFnd;

        public bool IsBusy
        {
          get => isBusy;
          set
          {
             isBusy = value;
             OnPropertyChanged(nameof(IsBusy));
          }
        }
        /// <summary>
        /// Backing field for the IsBusy property above; it starts false.
        /// </summary>
        private bool isBusy;

        /// <summary>
        /// One client per page instance, created with the page.
        /// </summary>
        private readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Replaced in the constructor by the build string, or by an empty string when that is
        /// null.
        /// </summary>
        private string AppVer = "0";

        public Command TouchCommandB { get; }
        public Command TouchCommandXSTRXN { get; }

        private int anaStep = Settings.svSYS_CurAnaStep;
        private string strA = "a";
        private string strB = "b";
        private string strC = "c";
        private string strD = "d";
        private string strE = "e";
        private string strF = "f";
        private string strG = "g";
        private string strNotX = "x";
        private string datA = "";
        private string datB = "";
        /// <summary>
        /// Holds the JSON text that OnSizeAllocated parses into the found list.
        /// </summary>
        private string ResponseX10x0Streem = "";

        public string AnaStepXnam
        {
            get => _anaStepNam;
            set
            {
                _anaStepNam = value;
                OnPropertyChanged(nameof(AnaStepXnam));
            }
        }
        private string _anaStepNam = Settings.svSYS_CurAnaStepNam;
        public string AnaStepXdtl
        {
            get => _anaStepdtl;
            set
            {
                _anaStepdtl = value;
                OnPropertyChanged(nameof(AnaStepXdtl));
            }
        }
        private string _anaStepdtl = Settings.svSYS_CurAnaStepDtL;
        public int AnaStepX {
            get => _anaStep;
            set
            {
                _anaStep = value;
                OnPropertyChanged(nameof(AnaStepX));
            }
        }
        /// <summary>
        /// AnaStepX and the separate anaStep field start from the same setting; the constructor
        /// sets AnaStepX again.
        /// </summary>
        private int _anaStep = Settings.svSYS_CurAnaStep;
        public string AppPkgeNam
        {
            get => appPkgeNam;
            set
            {
                appPkgeNam = value;
                OnPropertyChanged(nameof(AppPkgeNam));
            }
        }
        private string appPkgeNam = Settings.svSYS_AppPkgeNam;

        public string StoreAppPkgeNam
        {
            get => sPkgeNam;
            set
            {
                sPkgeNam = value;
                OnPropertyChanged(nameof(StoreAppPkgeNam));
            }
        }
        private string sPkgeNam = Settings.svSYS_StoreAppPkgeNam;

        public string PgShwNam
        {
            get => _pgShwNam;
            set
            {
                _pgShwNam = value;
                OnPropertyChanged(nameof(PgShwNam));
            }
        }
        /// <summary>
        /// Starts from Settings; the constructor then replaces it with the page's fixed title text.
        /// </summary>
        private string _pgShwNam = Settings.svDF_OpraTYPNamShW;
        public int PubPageUser
        {
            get => _pubPageUser;
            set
            {
                _pubPageUser = value;
                OnPropertyChanged(nameof(PubPageUser));
            }
        }
        /// <summary>
        /// Set again at the end of the constructor, after the first-run call, from the same
        /// setting.
        /// </summary>
        private int _pubPageUser = Settings.svSYSpub_PubPageUser;

        /// <summary>
        /// Being async void, any exception escaping here could not reach the event's raiser, so the
        /// whole body sits in a try with an empty catch.
        /// </summary>
        private async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            try
            {
                // With internet access the connection label fades to transparent over 250 ms; with
                // any other access state it fades back to fully visible.
                if (e.NetworkAccess == NetworkAccess.Internet)
                {
                    // The awaited task is the empty ContinueWith continuation, which completes
                    // normally even if FadeTo faults, so a failed fade does not surface here.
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
            catch (Exception)
            {
                ;
            }
        }
    }
}
