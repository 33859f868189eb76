/*
 * Code-behind for a Xamarin.Forms page that binds its XAML to its own properties, takes its
 * starting values and two JSON lists from the shared Settings store, and scales font and spacing
 * sizes to the page width. The constructor fills the user name label, page name and current-row
 * values, then calls GetWordData. OnSizeAllocated recalculates most size properties on each layout
 * pass and switches the caption between landscape and portrait sizes when the dimensions change.
 * OnAppearing fills two pickers and subscribes to connectivity changes, which fade a connection
 * label in or out; OnDisappearing removes that subscription. Every property setter raises
 * PropertyChanged, even when the value is unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Net;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_13 : ContentPage
    {
        /// <summary>
        /// The order of steps matters: the binding context is set before the property assignments
        /// below, so their change notifications reach the XAML bindings, and GetWordData runs last,
        /// once datA, datB, StopSlcBox and CurWOxR hold their values.
        /// </summary>
        public Op_page_13()
        {
            // Must come first, because it creates the named elements such as xUsrNam and lblCap
            // that the rest of the page uses.
            InitializeComponent();

            // Bindings in the XAML resolve against this page's own properties, so each property
            // setter's notification refreshes the bound elements.
            BindingContext = this;

            // The user name label is set directly from Settings rather than through a binding, so
            // it changes only when assigned again.
            xUsrNam.Text = Settings.svSYS_CurAnaStepNam;

            // The backing field already holds this setting through its initializer; assigning it
            // here raises PropertyChanged now that the binding context is in place.
            PgShwNam = Settings.svDF_OpraTYPNamShW;

            // Both dates start as the same selected date taken from Settings.
            datA = Settings.svSYS_DatSlct;
            datB = Settings.svSYS_DatSlct;

            StopSlcBox = 1;

            // Repeats the value the _curWOxR initializer already read, this time with a change
            // notification.
            CurWOxR = Settings.svSYS_CurWOxROp13;

            GetWordData();
        }

        // 1 / 13
        private bool hidLndScp = true;
        public string PGnAM = "Op_page_13"; // Xml

        private int xOpX, intA, intB, intC, intD, intE, intF, intG;
        /// <summary>
        /// Last size for which the orientation branch in OnSizeAllocated ran; both start at 0, so
        /// the first allocation with a non-zero size always enters that branch.
        /// </summary>
        private double SWidth, SHeight;
        private readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// This value and anaStep are read from Settings once, when the page instance is created,
        /// so a later change in Settings is not seen by this page.
        /// </summary>
        public int UsrTypX = Settings.svSYS_UsrTyp;
        private readonly int anaStep = Settings.svSYS_CurAnaStep;
        string strA = "-", strB = "-", strC = "-", strD = "-", strE = "-", strF = "-", strG = "-";
        string strNotX = "-";
        string datA = "", datB = "";

        /// <summary>
        /// Runs on every layout pass with the page's new size, so every size below is recalculated
        /// each time, not only on rotation.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Set on every call, so bindings to these two properties are notified even when the
            // size is unchanged.
            ScreenWidth = width;
            ScreenHeight = height;

            // Stores the width, truncated to an int, in Settings, where it outlives this page;
            // 450.7 is stored as 450.
            Settings.svSYS_FontOpcDisplyWidth = (int)width;

            #region// Font Size 

            // Width bands: 450 or less adds 1; the next band adds width/70 (600 gives 8); the next
            // adds width/60 (800 gives 13); the widest adds width/50 (1000 gives 20).
            if (width <= 450) { FontOpcDifBy = 1; }
            else if (width > 450 && width < 700) { FontOpcDifBy = (int)(width / 70); }
            else if (width >= 700 && width < 900) { FontOpcDifBy = (int)(width / 60); }
            else if (width >= 900) { FontOpcDifBy = (int)(width / 50); }

            // The five text sizes share one pattern: a base term plus the user's offset from
            // Settings plus the width bonus. At width 600 with a user offset of 2, the bonus is 8,
            // giving MicroCapSz 17, Micro 20, Small 24, Medium 27 and Large 32.
            FontOpcMicroCapSz = (7 + Settings.svSYS_FontOpcDisplyUsrFSz) + FontOpcDifBy;

            FontOpcMicro = (10 + Settings.svSYS_FontOpcDisplyUsrFSz) + FontOpcDifBy;

            FontOpcSmall = (14 + Settings.svSYS_FontOpcDisplyUsrFSz) + FontOpcDifBy;

            FontOpcMedium = (17 + Settings.svSYS_FontOpcDisplyUsrFSz) + FontOpcDifBy;

            FontOpcLarge = (22 + Settings.svSYS_FontOpcDisplyUsrFSz) + FontOpcDifBy;

            // Fixed at 11, whatever the width or user offset.
            FontOpcUsrNamSiz = (11);

            // Uses integer division and ignores the user offset: a bonus of 13 adds 6, giving 16,
            // while on narrow screens a bonus of 1 adds 0, giving 10.
            FontOpcMicroCap = (10) + (FontOpcDifBy / 2);

            // Each of these spacing values is fixed at 500 or less and width divided by a constant
            // above that. The final else is reached only when width is NaN, since every comparison
            // with NaN is false. At width 1000, X5X is 10, X2X is 4 and X3X is 6.
            if (width <= 500) { FontOpcX5X = 5; }
            else if (width > 500) { FontOpcX5X = (int)(width / 100); }
            else { FontOpcX5X = 5; };
            if (width <= 500) { FontOpcX2X = 2; }
            else if (width > 500) { FontOpcX2X = (int)(width / 250); }
            else { FontOpcX2X = 2; };
            if (width <= 500) { FontOpcX3X = 3; }
            else if (width > 500) { FontOpcX3X = (int)(width / 150); }
            else { FontOpcX3X = 3; };

            // At width 1000 these give X50X 100, X10X 20, X15X 30 (1000/33 is 30.3, truncated),
            // X20X 40, X25X 50 and X30X 66. The step at 500 is not smooth for all of them: width
            // 501 gives X30X 33 against 30 just below.
            if (width <= 500) { FontOpcX50X = 50; }
            else if (width > 500) { FontOpcX50X = (int)(width / 10); }
            else { FontOpcX50X = 50; };
            if (width <= 500) { FontOpcX10X = 10; }
            else if (width > 500) { FontOpcX10X = (int)(width / 50); }
            else { FontOpcX10X = 10; };
            if (width <= 500) { FontOpcX15X = 15; }
            else if (width > 500) { FontOpcX15X = (int)(width / 33); }
            else { FontOpcX15X = 15; };
            if (width <= 500) { FontOpcX20X = 20; }
            else if (width > 500) { FontOpcX20X = (int)(width / 25); }
            else { FontOpcX20X = 20; };
            if (width <= 500) { FontOpcX25X = 25; }
            else if (width > 500) { FontOpcX25X = (int)(width / 20); }
            else { FontOpcX25X = 25; };
            if (width <= 500) { FontOpcX30X = 30; }
            else if (width > 500) { FontOpcX30X = (int)(width / 15); }
            else { FontOpcX30X = 30; };

            // ScreenWidth was set to width at the top of this method, so this produces the same
            // FontOpcX50X as the block above.
            if (ScreenWidth <= 500) { FontOpcX50X = 50; }
            else if (ScreenWidth > 500) { FontOpcX50X = (int)(ScreenWidth / 10); }
            else { FontOpcX50X = 50; };
            // At width 1000 this gives 200; at 500 or less it is 100, and width 501 also gives
            // 100.
            if (ScreenWidth <= 500) { FontOpcX100X = 100; }
            else if (ScreenWidth > 500) { FontOpcX100X = (int)(ScreenWidth / 5); }
            else { FontOpcX100X = 100; };

            // lblCap gets a new font size only inside this branch, so it keeps its last value
            // through calls that repeat the same dimensions, even though the font properties above
            // were recomputed.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;

                ScreenWidth = width;
                ScreenHeight = height;

                // Strictly wider than tall counts as landscape, so a square size is treated as
                // portrait. For example, 800 by 480 uses the small caption size and sets HidLndScp
                // to false.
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
            #endregion

        }

        #region // Property - Change.Notification
        /// <summary>
        /// Each property below stores its value in a backing field and raises PropertyChanged on
        /// every set, with no equality check, so bound elements refresh even when the value is the
        /// same.
        /// </summary>
        private double _screenWidth;
        public double ScreenWidth
        {
            get
            { return _screenWidth; }
            set
            {
                _screenWidth = value;
                OnPropertyChanged(nameof(ScreenWidth));
            }
        }
        private double _screenHeight;
        public double ScreenHeight
        {
            get
            { return _screenHeight; }
            set
            {
                _screenHeight = value;
                OnPropertyChanged(nameof(ScreenHeight));
            }
        }

        /// <summary>
        /// OnSizeAllocated does not assign this property or FontOpcTitle, so the page's size logic
        /// leaves them at their start values of 50 and 25.
        /// </summary>
        private int _fontOpcHeigh = 50;
        public int FontOpcHeigh
        {
            get
            { return _fontOpcHeigh; }
            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged(nameof(FontOpcHeigh));
            }
        }
        /// <summary>
        /// The start value of 50 lasts only until the first size allocation, which always replaces
        /// it.
        /// </summary>
        private int _fontOpcDifBy = 50;
        public int FontOpcDifBy
        {
            get
            { return _fontOpcDifBy; }
            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged(nameof(FontOpcDifBy));
            }
        }

        private int _fontOpcUsrNamSiz = 11;
        public int FontOpcUsrNamSiz
        {
            get
            { return _fontOpcUsrNamSiz; }
            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged(nameof(FontOpcUsrNamSiz));
            }
        }
        /// <summary>
        /// These start values last only until the first size allocation. After it, each size is its
        /// base term plus the user offset and width bonus, so at width 450 or less with offset 0,
        /// Small becomes 15 rather than 14, and MicroCap becomes 10 rather than 9.
        /// </summary>
        private int _fontOpcMicroCapSz = 7;
        public int FontOpcMicroCapSz
        {
            get
            { return _fontOpcMicroCapSz; }
            set
            {
                _fontOpcMicroCapSz = value;
                OnPropertyChanged(nameof(FontOpcMicroCapSz));
            }
        }
        private int _fontOpcMicroCap = 9;
        public int FontOpcMicroCap
        {
            get
            { return _fontOpcMicroCap; }
            set
            {
                _fontOpcMicroCap = value;
                OnPropertyChanged(nameof(FontOpcMicroCap));
            }
        }
        private int _fontOpcMicro = 11;
        public int FontOpcMicro
        {
            get
            { return _fontOpcMicro; }
            set
            {
                _fontOpcMicro = value;
                OnPropertyChanged(nameof(FontOpcMicro));
            }
        }
        private int _fontOpcSmall = 14;
        public int FontOpcSmall
        {
            get
            { return _fontOpcSmall; }
            set
            {
                _fontOpcSmall = value;
                OnPropertyChanged(nameof(FontOpcSmall));
            }
        }
        private int _fontOpcMedium = 17;
        public int FontOpcMedium
        {
            get
            { return _fontOpcMedium; }
            set
            {
                _fontOpcMedium = value;
                OnPropertyChanged(nameof(FontOpcMedium));
            }
        }
        private int _fontOpcLarge = 22;
        public int FontOpcLarge
        {
            get
            { return _fontOpcLarge; }
            set
            {
                _fontOpcLarge = value;
                OnPropertyChanged(nameof(FontOpcLarge));
            }
        }
        private int _fontOpcTitle = 25;
        public int FontOpcTitle
        {
            get
            { return _fontOpcTitle; }
            set
            {
                _fontOpcTitle = value;
                OnPropertyChanged(nameof(FontOpcTitle));
            }
        }
        /// <summary>
        /// Backed by hidLndScp, which starts true, so the page counts as portrait until an
        /// allocation with width greater than height sets it to false.
        /// </summary>
        public bool HidLndScp
        {
            get
            { return hidLndScp; }
            set
            {
                hidLndScp = value;
                OnPropertyChanged(nameof(HidLndScp));
            }
        }
        /// <summary>
        /// The spacing values from here to FontOpcX100X start at the same fixed numbers that
        /// OnSizeAllocated assigns for widths of 500 or less, so narrow screens see no jump after
        /// the first layout pass.
        /// </summary>
        private int _fontOpcX2X = 2;
        public int FontOpcX2X
        {
            get
            { return _fontOpcX2X; }
            set
            {
                _fontOpcX2X = value;
                OnPropertyChanged(nameof(FontOpcX2X));
            }
        }
        private int _fontOpcX3X = 3;
        public int FontOpcX3X
        {
            get
            { return _fontOpcX3X; }
            set
            {
                _fontOpcX3X = value;
                OnPropertyChanged(nameof(FontOpcX3X));
            }
        }
        private int _fontOpcX5X = 5;
        public int FontOpcX5X
        {
            get
            { return _fontOpcX5X; }
            set
            {
                _fontOpcX5X = value;
                OnPropertyChanged(nameof(FontOpcX5X));
            }
        }
        private int _fontOpcX10X = 10;
        public int FontOpcX10X
        {
            get
            { return _fontOpcX10X; }
            set
            {
                _fontOpcX10X = value;
                OnPropertyChanged(nameof(FontOpcX10X));
            }
        }
        private int _fontOpcX15X = 15;
        public int FontOpcX15X
        {
            get
            { return _fontOpcX15X; }
            set
            {
                _fontOpcX15X = value;
                OnPropertyChanged(nameof(FontOpcX15X));
            }
        }
        private int _fontOpcX20X = 20;
        public int FontOpcX20X
        {
            get
            { return _fontOpcX20X; }
            set
            {
                _fontOpcX20X = value;
                OnPropertyChanged(nameof(FontOpcX20X));
            }
        }
        private int _fontOpcX25X = 25;
        public int FontOpcX25X
        {
            get
            { return _fontOpcX25X; }
            set
            {
                _fontOpcX25X = value;
                OnPropertyChanged(nameof(FontOpcX25X));
            }
        }
        private int _fontOpcX30X = 30;
        public int FontOpcX30X
        {
            get
            { return _fontOpcX30X; }
            set
            {
                _fontOpcX30X = value;
                OnPropertyChanged(nameof(FontOpcX30X));
            }
        }
        private int _fontOpcX50X = 50;
        public int FontOpcX50X
        {
            get
            { return _fontOpcX50X; }
            set
            {
                _fontOpcX50X = value;
                OnPropertyChanged(nameof(FontOpcX50X));
            }
        }
        private int _fontOpcX100X = 100;
        public int FontOpcX100X
        {
            get
            { return _fontOpcX100X; }
            set
            {
                _fontOpcX100X = value;
                OnPropertyChanged(nameof(FontOpcX100X));
            }
        }
        private int _n11 = 0;
        public int N11
        {
            get
            { return _n11; }
            set
            {
                _n11 = value;
                OnPropertyChanged(nameof(N11));
            }
        }

        #region > Int - Display (- diable) - Var
        private int _xINTX_c;
        public int XINTX_C
        {
            get
            { return _xINTX_c; }
            set
            {
                _xINTX_c = value;
                OnPropertyChanged(nameof(XINTX_C));
            }
        }
        private int _xINTX_B;
        public int XINTX_B
        {
            get
            { return _xINTX_B; }
            set
            {
                _xINTX_B = value;
                OnPropertyChanged(nameof(XINTX_B));
            }
        }
        #endregion
        #region > Str - Display (- diable) - Var
        private string _xSTRX_B = "";
        public string XSTRX_B
        {
            get
            { return _xSTRX_B; }
            set
            {
                _xSTRX_B = value;
                OnPropertyChanged(nameof(XSTRX_B));
            }
        }


        private string _xSTRX_D = "";
        public string XSTRX_D
        {
            get
            { return _xSTRX_D; }
            set
            {
                _xSTRX_D = value;
                OnPropertyChanged(nameof(XSTRX_D));
            }
        }
        private string _xSTRX_E = "";
        public string XSTRX_E
        {
            get
            { return _xSTRX_E; }
            set
            {
                _xSTRX_E = value;
                OnPropertyChanged(nameof(XSTRX_E));
            }
        }
        private string _xSTRX_F = "";
        public string XSTRX_F
        {
            get
            { return _xSTRX_F; }
            set
            {
                _xSTRX_F = value;
                OnPropertyChanged(nameof(XSTRX_F));
            }
        }
        private string _xSTRX_G = "";
        public string XSTRX_G
        {
            get
            { return _xSTRX_G; }
            set
            {
                _xSTRX_G = value;
                OnPropertyChanged(nameof(XSTRX_G));
            }
        }
        private string _xSTRX_H = "";
        public string XSTRX_H
        {
            get
            { return _xSTRX_H; }
            set
            {
                _xSTRX_H = value;
                OnPropertyChanged(nameof(XSTRX_H));
            }
        }
        #endregion
        #region > Page - Hid|Show - Var
        private int _prpChkAnsr7 = 0;
        public int PrpChkAnsr7
        {
            get
            { return _prpChkAnsr7; }
            set
            {
                _prpChkAnsr7 = value;
                OnPropertyChanged(nameof(PrpChkAnsr7));
            }
        }
        private int _prpChkAnsr6 = 0;
        public int PrpChkAnsr6
        {
            get
            { return _prpChkAnsr6; }
            set
            {
                _prpChkAnsr6 = value;
                OnPropertyChanged(nameof(PrpChkAnsr6));
            }
        }
        private int _prpChkAnsr5 = 0;
        public int PrpChkAnsr5
        {
            get
            { return _prpChkAnsr5; }
            set
            {
                _prpChkAnsr5 = value;
                OnPropertyChanged(nameof(PrpChkAnsr5));
            }
        }
        private int _prpChkAnsr4 = 0;
        public int PrpChkAnsr4
        {
            get
            { return _prpChkAnsr4; }
            set
            {
                _prpChkAnsr4 = value;
                OnPropertyChanged(nameof(PrpChkAnsr4));
            }
        }
        private int _prpChkAnsr3 = 0;
        public int PrpChkAnsr3
        {
            get
            { return _prpChkAnsr3; }
            set
            {
                _prpChkAnsr3 = value;
                OnPropertyChanged(nameof(PrpChkAnsr3));
            }
        }
        private int _prpChkAnsr2 = 0;
        public int PrpChkAnsr2
        {
            get
            { return _prpChkAnsr2; }
            set
            {
                _prpChkAnsr2 = value;
                OnPropertyChanged(nameof(PrpChkAnsr2));
            }
        }
        private int _prpChkAnsr1 = 0;
        public int PrpChkAnsr1
        {
            get
            { return _prpChkAnsr1; }
            set
            {
                _prpChkAnsr1 = value;
                OnPropertyChanged(nameof(PrpChkAnsr1));
            }
        }
        /// <summary>
        /// Starts at 0, but the constructor and every OnAppearing set it to 1.
        /// </summary>
        private int _stopSlcBox;
        public int StopSlcBox
        {
            get
            { return _stopSlcBox; }
            set
            {
                _stopSlcBox = value;
                OnPropertyChanged(nameof(StopSlcBox));
            }
        }
        private int _savDnOk = 0;
        public int SavDnOk
        {
            get
            { return _savDnOk; }
            set
            {
                _savDnOk = value;
                OnPropertyChanged(nameof(SavDnOk));
            }
        }
        /// <summary>
        /// The initializer runs before the constructor body, which reads the same setting again
        /// through the property so that the change is announced.
        /// </summary>
        private int _curWOxR = Settings.svSYS_CurWOxROp13;
        public int CurWOxR
        {
            get
            { return _curWOxR; }
            set
            {
                _curWOxR = value;
                OnPropertyChanged(nameof(CurWOxR));
            }
        }
        private int _curWOxRsura = 0;
        public int CurWOxRsura
        {
            get
            { return _curWOxRsura; }
            set
            {
                _curWOxRsura = value;
                OnPropertyChanged(nameof(CurWOxRsura));
            }
        }
        private int _curWOxRaya = 0;
        public int CurWOxRaya
        {
            get
            { return _curWOxRaya; }
            set
            {
                _curWOxRaya = value;
                OnPropertyChanged(nameof(CurWOxRaya));
            }
        }
        #endregion
        #region > Label.MicroCap - Show
        private string _xtpCap_1 = "";
        public string XtpCap_1
        {
            get
            { return _xtpCap_1; }
            set
            {
                _xtpCap_1 = value;
                OnPropertyChanged(nameof(XtpCap_1));
            }
        }
        private string _xtpCap_2 = "";
        public string XtpCap_2
        {
            get
            { return _xtpCap_2; }
            set
            {
                _xtpCap_2 = value;
                OnPropertyChanged(nameof(XtpCap_2));
            }
        }
        private string _xtpCap_3 = "";
        public string XtpCap_3
        {
            get
            { return _xtpCap_3; }
            set
            {
                _xtpCap_3 = value;
                OnPropertyChanged(nameof(XtpCap_3));
            }
        }
        private string _xtpCap_4 = "";
        public string XtpCap_4
        {
            get
            { return _xtpCap_4; }
            set
            {
                _xtpCap_4 = value;
                OnPropertyChanged(nameof(XtpCap_4));
            }
        }
        private string _xtpCap_5 = "";
        public string XtpCap_5
        {
            get
            { return _xtpCap_5; }
            set
            {
                _xtpCap_5 = value;
                OnPropertyChanged(nameof(XtpCap_5));
            }
        }
        private string _xtpCap_6 = "";
        public string XtpCap_6
        {
            get
            { return _xtpCap_6; }
            set
            {
                _xtpCap_6 = value;
                OnPropertyChanged(nameof(XtpCap_6));
            }
        }
        private string _xtpCap_7 = "";
        public string XtpCap_7
        {
            get
            { return _xtpCap_7; }
            set
            {
                _xtpCap_7 = value;
                OnPropertyChanged(nameof(XtpCap_7));
            }
        }
        #endregion
        #region <- Property.Value.Streem ->
        private string _pgCurStreem = "";
        public string PgCurStreem
        {
            get
            { return _pgCurStreem; }
            set
            {
                _pgCurStreem = value;
                OnPropertyChanged(nameof(PgCurStreem));
            }
        }

        /// <summary>
        /// Same pattern as CurWOxR: the initializer reads the setting silently, and the constructor
        /// assigns it again with a notification.
        /// </summary>
        private string _pgShwNam = Settings.svDF_OpraTYPNamShW;
        public string PgShwNam
        {
            get
            { return _pgShwNam; }
            set
            {
                _pgShwNam = value;
                OnPropertyChanged(nameof(PgShwNam));
            }
        }
        private string _pSrchFileNotX = "";
        public string PSrchFileNotX
        {
            get
            { return _pSrchFileNotX; }
            set
            {
                _pSrchFileNotX = value;
                OnPropertyChanged(nameof(PSrchFileNotX));
            }
        }
        private string _pSrchFileNam = "";
        public string PSrchFileNam
        {
            get
            { return _pSrchFileNam; }
            set
            {
                _pSrchFileNam = value;
                OnPropertyChanged(nameof(PSrchFileNam));
            }
        }
        private bool findShwX;
        public bool FindShwX
        {
            get
            { return findShwX; }
            set
            {
                findShwX = value;
                OnPropertyChanged(nameof(FindShwX));
            }
        }
        private bool shwXpik;
        public bool ShwXpik
        {
            get
            { return shwXpik; }
            set
            {
                shwXpik = value;
                OnPropertyChanged(nameof(ShwXpik));
            }
        }
        private bool isBusy;
        public bool IsBusy
        {
            get
            { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }
        private int pSrchFileNo;
        public int PSrchFileNo
        {
            get
            { return pSrchFileNo; }
            set
            {
                pSrchFileNo = value;
                OnPropertyChanged(nameof(PSrchFileNo));
            }
        }
        private bool srchSnglYesNo;
        public bool PSrchSnglYesNo
        {
            get
            { return srchSnglYesNo; }
            set
            {
                srchSnglYesNo = value;
                OnPropertyChanged(nameof(PSrchSnglYesNo));
            }
        }
        private int srchSnglAnsR;
        public int PSrchSnglAnsR
        {
            get
            { return srchSnglAnsR; }
            set
            {
                srchSnglAnsR = value;
                OnPropertyChanged(nameof(PSrchSnglAnsR));
            }
        }
        private int answerTyp;
        public int AnswerTyp
        {
            get
            { return answerTyp; }
            set
            {
                answerTyp = value;
                OnPropertyChanged(nameof(AnswerTyp));
            }
        }
        private bool shwOrdWay;
        public bool ShwOrdWay
        {
            get
            { return shwOrdWay; }
            set
            {
                shwOrdWay = value;
                OnPropertyChanged(nameof(ShwOrdWay));
            }
        }
        #endregion

        #endregion

        #region // FormView- OnAppearing
        /// <summary>
        /// Runs each time the page is shown, so both JSON lists are parsed again from Settings on
        /// each appearance, and a change to the stored text shows up the next time the page
        /// appears.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Each of the two try blocks catches and discards any exception, so a missing or
            // malformed stored list leaves that picker without new items but does not stop the
            // page from appearing; the second block still runs if the first fails.
            try //// slcXtypX.SelectedIndex
            {
                // Newtonsoft.Json turns the stored text into a list of records; nothing is fetched
                // over the network here.
                var xwAYA = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_149_Streem);

                // Sorted ascending by INTX_A before binding, so entries stored with INTX_A values
                // 3, 1, 2 appear in the picker as 1, 2, 3.
                slcXtypX.ItemsSource = xwAYA.OrderBy(x => x.INTX_A).ToList();
                // Selecting index 0 needs at least one item; with an empty list the assignment can
                // throw, and the catch leaves the entry text unset. The selection handler puts the
                // first category's id in EntslcXtypX.
                slcXtypX.SelectedIndex = 0;
            }
            catch (Exception) { }

            try //// slcSura - Picker
            {
                // Same parsing and ordering as the first picker, but no SelectedIndex is set, so
                // this method leaves no sura preselected.
                var xwSura = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_SuraNamS_Streem);

                slcSura.ItemsSource = xwSura.OrderBy(x => x.INTX_A).ToList();
            }
            catch (Exception) {
            }
            // Set after both pickers have been filled.
            StopSlcBox = 1;

            // The handler is added on every OnAppearing and removed in OnDisappearing, so only one
            // subscription is active while the page is shown.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Removing the handler here balances the addition in OnAppearing; removing a handler that
        /// was never added is a no-op for a C# event, so a disappearance without a matching
        /// appearance does no harm.
        /// </summary>
        protected override void OnDisappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;

            base.OnDisappearing();
        }
        #endregion
        #region #(1) // OnAppearing - 1 / 13
        /// <summary>
        /// Runs only when connectivity changes, so the label's opacity on first display is whatever
        /// it already was; nothing in OnAppearing checks the current state. Being async void, it
        /// catches all exceptions itself, so a failed animation cannot escape the event.
        /// </summary>
        async private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            try
            {
                // Only full Internet access hides the label; ConstrainedInternet, Local, None and
                // Unknown all fall through to the fade-in below.
                if (e.NetworkAccess == NetworkAccess.Internet) // Internet access
                {
                    // Animates the label's opacity to 0 over 250 ms. The continuation has an empty
                    // body, so awaiting it simply waits for the animation to end.
                    await lblConnct.FadeTo(0, 250).ContinueWith(result =>
                    {

                    });

                    // Returning here skips the fade-in that follows.
                    return;
                }

                // Any state other than Internet access makes the label fully visible over 250 ms.
                await lblConnct.FadeTo(1, 250).ContinueWith(result =>
                {

                });
            }
            catch (Exception)
            {

            }
        }
        #endregion
    }

}
