/*
 * Runs a Xamarin.Forms page that binds to its own code-behind, so XAML bindings read the many
 * notifying font-size, caption and layout properties below. The constructor fills the two-entry
 * sort picker. Each OnAppearing loads the sura list and the type list from JSON held in Settings,
 * copies the type captions from the first parsed entry, then calls AZOrdRun and AnimiStartX.
 * OnSizeAllocated recalculates every width-based size on each layout pass. When the size really
 * changes, it also switches between landscape and portrait, reruns AZOrdRunFORLndScp and reloads
 * the type list. A connectivity handler, added on appear and removed on disappear, fades lblConnct
 * in or out.
 */
using Newtonsoft.Json;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_2 : ContentPage
    {
        private int APIspOrd;
        private int xOpX;
        private int intA;
        private int intB;
        private int intC;
        private int intD;
        private int intE;
        private bool ShareNotCpy;
        private double SWidth;
        private double SHeight;
        private double _screenWidth;
        private double _screenHeight;
        private int xtypPkrHasInfo;
        private int xtypPkrInfoShw;
        private int cpylistCntJ;
        private int shwListPikrCNTs;
        private int listTotB;
        private int listTotC;
        private int listTotD;
        private int listTotE;
        private int listTotF;
        private int listRCcnt;
        private bool shwListPikr;
        private bool isBusy;
        private int aPIxOpX;
        private bool shwAzOrd;
        private bool shwSuraID;
        private bool shwOrdWay;
        private bool dirRunLoad;
        /// <summary>
        /// One HttpClient per page instance, created with the page and never replaced since the
        /// field is readonly.
        /// </summary>
        private readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// The five text slots start as "-" rather than null, so string comparisons against them do
        /// not need a null check.
        /// </summary>
        private string strA = "-";
        private string strB = "-";
        private string strC = "-";
        private string strD = "-";
        private string strE = "-";
        private string datA = "";
        private string datB = "";
        /// <summary>
        /// These are initial sizes that bindings see before the first OnSizeAllocated. That method
        /// overwrites most of them, but not _fontOpcHeigh or _fontOpcTitle, which keep these
        /// values.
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
        /// <summary>
        /// Each default equals the value OnSizeAllocated assigns for widths of 500 or less, so
        /// narrow screens see no jump after layout.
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
        private string _capF1cap = "-";
        private string _capF2cap = "-";
        private string xtypPkrXInfo = "-";
        private int _fontOpcMicroCapLnd = 11;
        /// <summary>
        /// Read from Settings when the field is initialised. The constructor reads the same
        /// settings again through the properties, which also raises change notifications.
        /// </summary>
        private bool _usrAllowAnimiBegin = Convert.ToBoolean(Settings.svSYS_UsrAllowAnimiBegin);
        private bool _shwCpyB4Cpy = Settings.svSYS_ShwCpyB4Cpy;
        private string _xtpCap_1 = "";
        private string _xtpCap_2 = "";
        private string _xtpCap_3 = "";
        private string _xtpCap_4 = "";
        private string _xtpCap_5 = "";
        private string _xtpCap_6 = "";
        private string _xtpCap_7 = "";
        private string _xtpCap_X7 = "";
        private string _xtpCap_X6 = "";
        private string _xtpCap_X5 = "";
        private string _xtpCap_X4 = "";
        private string _xtpCap_X3 = "";
        private string _xtpCap_X2 = "";
        private string _xtpCap_X1 = "";
        private string _pgCurStreem = "";
        private string _pgShwNam = Settings.svDF_OpraTYPNamShW;
        /// <summary>
        /// The default heading matches the one OnAppearing restores when it resets the type
        /// selection to "0".
        /// </summary>
        private string _slcXtypXCAP = "الســـور";
        private string _fontXsz = "Micro";
        private string listTotXCap = "";
        private string listTotZCap = "";

        /// <summary>
        /// Public page name as a plain field, so it raises no change notification.
        /// </summary>
        public string PGnAM = "Op_page_2";
        public int UsrTypX = Settings.svSYS_UsrTyp;
        /// <summary>
        /// Captured once at construction; a later change to the setting does not reach an open
        /// page.
        /// </summary>
        private readonly int anaStep = Settings.svSYS_CurAnaStep;

        public Op_page_2()
        {
            // Must run before any named element such as xUsrNam or slcAZtyp is touched, because it
            // creates them.
            InitializeComponent();
            // Making the page its own binding context is what lets each OnPropertyChanged call
            // below update the XAML.
            base.BindingContext = this;
            this.xUsrNam.Text = Settings.svSYS_CurAnaStepNam;
            this.PgShwNam = Settings.svDF_OpraTYPNamShW;
            this.ShwCpyB4Cpy = Settings.svSYS_ShwCpyB4Cpy;
            this.UsrAllowAnimiBegin = Convert.ToBoolean(Settings.svSYS_UsrAllowAnimiBegin);
            this.ListTotB = 0;
            this.ListTotC = 0;
            this.ListTotD = 0;
            this.ListTotF = 0;
            this.ListTotE = 0;
            this.ListTotZCap = "";
            this.ListTotXCap = "";
            // Both dat fields start from the same selected-date setting.
            this.datA = Settings.svSYS_DatSlct;
            this.datB = Settings.svSYS_DatSlct;
            // If filling the picker throws, the error is swallowed and the page still finishes
            // construction with an unfilled sort picker.
            try
            {
                // Two sort modes in this order: alphabetical (index 0) and most frequent (index
                // 1). Index 0 is selected, and EntslcAZtyp mirrors it as the text "0".
                List<string> list = new List<string>();
                list.Add("فرز أبجدي");
                list.Add("الأكثر تكرارا");
                this.slcAZtyp.ItemsSource = list;
                this.slcAZtyp.SelectedIndex = 0;
                this.EntslcAZtyp.Text = "0";
            }
            catch (Exception)
            {
            }
            // The sura selector starts hidden.
            this.ShwSuraID = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribed on every appearance and paired with the removal in OnDisappearing, so the
            // handler is attached at most once while the page is visible.
            Connectivity.ConnectivityChanged += new EventHandler<ConnectivityChangedEventArgs>(this.Connectivity_ConnectivityChanged);
            try
            {
                // If the setting does not parse into a list, the exception is caught and the sura
                // picker keeps whatever source it had.
                List<sp_MobApp_ABC_Get> source2 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_SuraNamS_Streem);
                // Suras are shown in ascending INTX_A order. EntslcSuraID is reset to "0" only
                // after the list binds successfully.
                this.slcSuraID.ItemsSource = (from x in source2
                                              orderby x.INTX_A
                                              select x).ToList<sp_MobApp_ABC_Get>();
                this.EntslcSuraID.Text = "0";
                this.LblSura4Scp.Text = "السورة";
            }
            catch (Exception)
            {
            }
            try
            {
                // The type list is ordered by INTX_D first and INTX_A second. For example, rows
                // with (D,A) = (2,1), (1,5), (1,3) show as (1,3), (1,5), (2,1).
                List<sp_MobApp_ABC_Get> list2 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_XTyp10x2_Streem);
                this.ItemsListVPikr.ItemsSource = (from x in list2
                                                   orderby x.INTX_D, x.INTX_A
                                                   select x).ToList<sp_MobApp_ABC_Get>();
                // The count is taken from the unsorted list, which has the same number of rows as
                // the sorted one.
                this.ShwListPikrCNTs = list2.Count;
                this.EntslcXtypX.Text = "0";
                // OnAppearing runs again when a modal above closes; the type's heading and
                // options go back to type "0" with it.
                this.SlcXtypXCAP = "الســـور";
                this.ShwSuraID = false;
                this.ShwOrdWay = false;
                this.XtypPkrHasInfo = 0;
                this.XtypPkrInfoShw = 0;
                // Captions come from list2[0], the first row in parsed order, not the first row of
                // the sorted picker. An empty list throws here; the catch then leaves the captions
                // unchanged and skips AZOrdRun, but the resets above still apply.
                this.XtpCap_1 = list2[0].STRX_B;
                this.XtpCap_2 = list2[0].STRX_C;
                this.XtpCap_3 = list2[0].STRX_D;
                this.XtpCap_4 = list2[0].STRX_E;
                this.XtpCap_5 = list2[0].STRX_F;
                this.XtpCap_6 = list2[0].STRX_G;
                this.XtpCap_7 = list2[0].STRX_H;
                // Reached only when both the parsing and the caption copy succeed.
                this.AZOrdRun();
            }
            catch (Exception)
            {
            }
            // Runs after both try blocks regardless of whether either of them failed.
            this.AnimiStartX();
        }

        protected override void OnDisappearing()
        {
            // Unsubscribing here keeps the static Connectivity event from calling into a page that
            // is no longer shown.
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            base.OnDisappearing();
        }

        /// <summary>
        /// This is async void, so an exception that escapes would not reach any caller; the
        /// try/catch keeps fade errors inside the handler.
        /// </summary>
        private async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            try
            {
                // With internet access the warning label fades to invisible in 250 ms; with any
                // other access level it fades fully in. The empty ContinueWith makes the await
                // finish once the fade task ends, whatever its result.
                if (e.NetworkAccess == NetworkAccess.Internet)
                {
                    await this.lblConnct.FadeTo(0.0, 250U, null).ContinueWith(delegate (Task<bool> result) { });
                }
                else
                {
                    await this.lblConnct.FadeTo(1.0, 250U, null).ContinueWith(delegate (Task<bool> result) { });
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            this.ScreenWidth = width;
            this.ScreenHeight = height;
            // The width is stored in Settings truncated to an int, for example 812.7 becomes 812.
            Settings.svSYS_FontOpcDisplyWidth = (int)width;
            // FontOpcDifBy is the step added to every text size. For example, width 400 gives 1,
            // 600 gives 600/70 = 8, 800 gives 800/60 = 13, and 1000 gives 1000/50 = 20. Crossing
            // 450 jumps from 1 to 6, since 451/70 truncates to 6.
            if (width <= 450.0)
            {
                this.FontOpcDifBy = 1;
            }
            else if (width > 450.0 && width < 700.0)
            {
                this.FontOpcDifBy = (int)(width / 70.0);
            }
            else if (width >= 700.0 && width < 900.0)
            {
                this.FontOpcDifBy = (int)(width / 60.0);
            }
            else if (width >= 900.0)
            {
                this.FontOpcDifBy = (int)(width / 50.0);
            }
            // Each size is its base plus the user's size setting plus the step. At width 600 with
            // a user setting of 2, FontOpcMicro = 10+2+8 = 20 and FontOpcLarge = 22+2+8 = 32.
            // FontOpcMicro's base here is 10, not the field default of 11.
            this.FontOpcMicroCapSz = 7 + Settings.svSYS_FontOpcDisplyUsrFSz + this.FontOpcDifBy;
            this.FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + this.FontOpcDifBy;
            this.FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + this.FontOpcDifBy;
            this.FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + this.FontOpcDifBy;
            this.FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + this.FontOpcDifBy;
            this.FontOpcUsrNamSiz = 11;
            // Integer division halves the step and drops the remainder, so a step of 8 gives 14
            // and a step of 13 gives 16.
            this.FontOpcMicroCap = 10 + this.FontOpcDifBy / 2;
            // This value holds only when the size is unchanged. When the size changes, the block
            // below replaces it with 7 + step/4.
            this.FontOpcMicroCapLnd = 10 + this.FontOpcDifBy / 2;
            // Each spacing value below keeps its fixed default up to width 500 and above that is
            // width divided by its own divisor. At width 1000 the results are X5X 10, X2X 4, X3X
            // 6, X10X 20, X15X 30, X20X 40, X25X 50, X30X 66, X50X 100 and X100X 200. The final
            // else branch is taken only for a NaN width.
            if (width <= 500.0)
            {
                this.FontOpcX5X = 5;
            }
            else if (width > 500.0)
            {
                this.FontOpcX5X = (int)(width / 100.0);
            }
            else
            {
                this.FontOpcX5X = 5;
            }
            // The divisor of 250 keeps the value at 2 until width 750 and reaches 3 only from
            // there.
            if (width <= 500.0)
            {
                this.FontOpcX2X = 2;
            }
            else if (width > 500.0)
            {
                this.FontOpcX2X = (int)(width / 250.0);
            }
            else
            {
                this.FontOpcX2X = 2;
            }
            if (width <= 500.0)
            {
                this.FontOpcX3X = 3;
            }
            else if (width > 500.0)
            {
                this.FontOpcX3X = (int)(width / 150.0);
            }
            else
            {
                this.FontOpcX3X = 3;
            }
            if (width <= 500.0)
            {
                this.FontOpcX50X = 50;
            }
            else if (width > 500.0)
            {
                this.FontOpcX50X = (int)(width / 10.0);
            }
            else
            {
                this.FontOpcX50X = 50;
            }
            if (width <= 500.0)
            {
                this.FontOpcX10X = 10;
            }
            else if (width > 500.0)
            {
                this.FontOpcX10X = (int)(width / 50.0);
            }
            else
            {
                this.FontOpcX10X = 10;
            }
            if (width <= 500.0)
            {
                this.FontOpcX15X = 15;
            }
            else if (width > 500.0)
            {
                // 33 is not an exact divisor: width 501 gives 15, matching the narrow default,
                // while width 990 gives 30.
                this.FontOpcX15X = (int)(width / 33.0);
            }
            else
            {
                this.FontOpcX15X = 15;
            }
            if (width <= 500.0)
            {
                this.FontOpcX20X = 20;
            }
            else if (width > 500.0)
            {
                this.FontOpcX20X = (int)(width / 25.0);
            }
            else
            {
                this.FontOpcX20X = 20;
            }
            if (width <= 500.0)
            {
                this.FontOpcX25X = 25;
            }
            else if (width > 500.0)
            {
                this.FontOpcX25X = (int)(width / 20.0);
            }
            else
            {
                this.FontOpcX25X = 25;
            }
            if (width <= 500.0)
            {
                this.FontOpcX30X = 30;
            }
            else if (width > 500.0)
            {
                // At width 501 this gives 33, so this value, unlike the others, steps up from its
                // default of 30 right past 500.
                this.FontOpcX30X = (int)(width / 15.0);
            }
            else
            {
                this.FontOpcX30X = 30;
            }
            // ScreenWidth was set to width at the top of this method, so this repeats the X50X
            // result computed above.
            if (this.ScreenWidth <= 500.0)
            {
                this.FontOpcX50X = 50;
            }
            else if (this.ScreenWidth > 500.0)
            {
                this.FontOpcX50X = (int)(this.ScreenWidth / 10.0);
            }
            else
            {
                this.FontOpcX50X = 50;
            }
            if (this.ScreenWidth <= 500.0)
            {
                this.FontOpcX100X = 100;
            }
            else if (this.ScreenWidth > 500.0)
            {
                this.FontOpcX100X = (int)(this.ScreenWidth / 5.0);
            }
            else
            {
                this.FontOpcX100X = 100;
            }
            // SWidth and SHeight start at 0, so the first real layout always enters this block.
            // Later passes with an identical size skip it.
            if (width != this.SWidth || height != this.SHeight)
            {
                this.SWidth = width;
                this.SHeight = height;
                this.ScreenWidth = width;
                this.ScreenHeight = height;
                // After a size change, a step of 8 makes the landscape caption size 7 + 2 = 9
                // instead of the 14 set above.
                this.FontOpcMicroCapLnd = 7 + this.FontOpcDifBy / 4;
                // Only a width strictly greater than the height counts as landscape; a square area
                // is treated as portrait and gets the medium caption size.
                if (width > height)
                {
                    this.lblCap.FontSize = this.FontOpcMicroCap;
                    this.HidLndScp = false;
                }
                else
                {
                    this.lblCap.FontSize = this.FontOpcMedium;
                    this.HidLndScp = true;
                }
                // The ordering is rerun only when PgCurStreem holds data, meaning it is not null,
                // not empty and not the empty JSON array "[]".
                if (this.PgCurStreem != null && this.PgCurStreem != "" && this.PgCurStreem != "[]")
                {
                    this.AZOrdRunFORLndScp();
                }
                // The type list is reparsed from the setting and bound again in the same INTX_D,
                // INTX_A order. There is no try here, so a setting that fails to parse throws out
                // of OnSizeAllocated.
                if (this.ShwListPikr)
                {
                    List<sp_MobApp_ABC_Get> list = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_XTyp10x2_Streem);
                    this.ItemsListVPikr.ItemsSource = (from x in list
                                                       orderby x.INTX_D, x.INTX_A
                                                       select x).ToList<sp_MobApp_ABC_Get>();
                }
            }
        }

        /// <summary>
        /// Every property below follows one pattern: store the value, then raise OnPropertyChanged
        /// with a literal name. That literal must match the XAML binding path exactly or the view
        /// stops updating. The event is raised even when the new value equals the old one.
        /// </summary>
        public double ScreenWidth
        {
            get
            {
                return this._screenWidth;
            }
            set
            {
                this._screenWidth = value;
                this.OnPropertyChanged("ScreenWidth");
            }
        }

        public double ScreenHeight
        {
            get
            {
                return this._screenHeight;
            }
            set
            {
                this._screenHeight = value;
                this.OnPropertyChanged("ScreenHeight");
            }
        }

        /// <summary>
        /// OnSizeAllocated never recalculates this, so it stays at its initial 50 unless set from
        /// elsewhere.
        /// </summary>
        public int FontOpcHeigh
        {
            get
            {
                return this._fontOpcHeigh;
            }
            set
            {
                this._fontOpcHeigh = value;
                this.OnPropertyChanged("FontOpcHeigh");
            }
        }

        /// <summary>
        /// Setting this property alone does not resize anything, because the derived sizes are
        /// computed from it only inside OnSizeAllocated.
        /// </summary>
        public int FontOpcDifBy
        {
            get
            {
                return this._fontOpcDifBy;
            }
            set
            {
                this._fontOpcDifBy = value;
                this.OnPropertyChanged("FontOpcDifBy");
            }
        }

        public int FontOpcUsrNamSiz
        {
            get
            {
                return this._fontOpcUsrNamSiz;
            }
            set
            {
                this._fontOpcUsrNamSiz = value;
                this.OnPropertyChanged("FontOpcUsrNamSiz");
            }
        }

        /// <summary>
        /// Recomputed on every layout pass as 7 plus the user setting plus the step.
        /// </summary>
        public int FontOpcMicroCapSz
        {
            get
            {
                return this._fontOpcMicroCapSz;
            }
            set
            {
                this._fontOpcMicroCapSz = value;
                this.OnPropertyChanged("FontOpcMicroCapSz");
            }
        }

        /// <summary>
        /// Becomes the caption label's font size in landscape when the size changes.
        /// </summary>
        public int FontOpcMicroCap
        {
            get
            {
                return this._fontOpcMicroCap;
            }
            set
            {
                this._fontOpcMicroCap = value;
                this.OnPropertyChanged("FontOpcMicroCap");
            }
        }

        public int FontOpcMicro
        {
            get
            {
                return this._fontOpcMicro;
            }
            set
            {
                this._fontOpcMicro = value;
                this.OnPropertyChanged("FontOpcMicro");
            }
        }

        public int FontOpcSmall
        {
            get
            {
                return this._fontOpcSmall;
            }
            set
            {
                this._fontOpcSmall = value;
                this.OnPropertyChanged("FontOpcSmall");
            }
        }

        /// <summary>
        /// Becomes the caption label's font size in portrait when the size changes.
        /// </summary>
        public int FontOpcMedium
        {
            get
            {
                return this._fontOpcMedium;
            }
            set
            {
                this._fontOpcMedium = value;
                this.OnPropertyChanged("FontOpcMedium");
            }
        }

        public int FontOpcLarge
        {
            get
            {
                return this._fontOpcLarge;
            }
            set
            {
                this._fontOpcLarge = value;
                this.OnPropertyChanged("FontOpcLarge");
            }
        }

        /// <summary>
        /// Like FontOpcHeigh, this keeps its initial value of 25, because OnSizeAllocated never
        /// assigns it.
        /// </summary>
        public int FontOpcTitle
        {
            get
            {
                return this._fontOpcTitle;
            }
            set
            {
                this._fontOpcTitle = value;
                this.OnPropertyChanged("FontOpcTitle");
            }
        }

        /// <summary>
        /// True in portrait and false in landscape. It starts as true, so portrait holds until the
        /// first size change.
        /// </summary>
        public bool HidLndScp
        {
            get
            {
                return this.hidLndScp;
            }
            set
            {
                this.hidLndScp = value;
                this.OnPropertyChanged("HidLndScp");
            }
        }

        /// <summary>
        /// This and the other X-suffixed sizes are width-scaled spacing values. Each is
        /// recalculated on every OnSizeAllocated call, not only when the size changes.
        /// </summary>
        public int FontOpcX2X
        {
            get
            {
                return this._fontOpcX2X;
            }
            set
            {
                this._fontOpcX2X = value;
                this.OnPropertyChanged("FontOpcX2X");
            }
        }

        public int FontOpcX3X
        {
            get
            {
                return this._fontOpcX3X;
            }
            set
            {
                this._fontOpcX3X = value;
                this.OnPropertyChanged("FontOpcX3X");
            }
        }

        public int FontOpcX5X
        {
            get
            {
                return this._fontOpcX5X;
            }
            set
            {
                this._fontOpcX5X = value;
                this.OnPropertyChanged("FontOpcX5X");
            }
        }

        public int FontOpcX10X
        {
            get
            {
                return this._fontOpcX10X;
            }
            set
            {
                this._fontOpcX10X = value;
                this.OnPropertyChanged("FontOpcX10X");
            }
        }

        public int FontOpcX15X
        {
            get
            {
                return this._fontOpcX15X;
            }
            set
            {
                this._fontOpcX15X = value;
                this.OnPropertyChanged("FontOpcX15X");
            }
        }

        public int FontOpcX20X
        {
            get
            {
                return this._fontOpcX20X;
            }
            set
            {
                this._fontOpcX20X = value;
                this.OnPropertyChanged("FontOpcX20X");
            }
        }

        public int FontOpcX25X
        {
            get
            {
                return this._fontOpcX25X;
            }
            set
            {
                this._fontOpcX25X = value;
                this.OnPropertyChanged("FontOpcX25X");
            }
        }

        public int FontOpcX30X
        {
            get
            {
                return this._fontOpcX30X;
            }
            set
            {
                this._fontOpcX30X = value;
                this.OnPropertyChanged("FontOpcX30X");
            }
        }

        /// <summary>
        /// Assigned twice per layout pass with the same result, once from width and once from
        /// ScreenWidth.
        /// </summary>
        public int FontOpcX50X
        {
            get
            {
                return this._fontOpcX50X;
            }
            set
            {
                this._fontOpcX50X = value;
                this.OnPropertyChanged("FontOpcX50X");
            }
        }

        public int FontOpcX100X
        {
            get
            {
                return this._fontOpcX100X;
            }
            set
            {
                this._fontOpcX100X = value;
                this.OnPropertyChanged("FontOpcX100X");
            }
        }

        /// <summary>
        /// Starts as "-" like the other placeholder captions.
        /// </summary>
        public string CapF1cap
        {
            get
            {
                return this._capF1cap;
            }
            set
            {
                this._capF1cap = value;
                this.OnPropertyChanged("CapF1cap");
            }
        }

        public string CapF2cap
        {
            get
            {
                return this._capF2cap;
            }
            set
            {
                this._capF2cap = value;
                this.OnPropertyChanged("CapF2cap");
            }
        }

        public string XtypPkrXInfo
        {
            get
            {
                return this.xtypPkrXInfo;
            }
            set
            {
                this.xtypPkrXInfo = value;
                this.OnPropertyChanged("XtypPkrXInfo");
            }
        }

        /// <summary>
        /// Reset to 0 on each appearance, together with XtypPkrInfoShw, when the type selection
        /// returns to "0".
        /// </summary>
        public int XtypPkrHasInfo
        {
            get
            {
                return this.xtypPkrHasInfo;
            }
            set
            {
                this.xtypPkrHasInfo = value;
                this.OnPropertyChanged("XtypPkrHasInfo");
            }
        }

        public int XtypPkrInfoShw
        {
            get
            {
                return this.xtypPkrInfoShw;
            }
            set
            {
                this.xtypPkrInfoShw = value;
                this.OnPropertyChanged("XtypPkrInfoShw");
            }
        }

        /// <summary>
        /// Holds 10 + step/2 after an unchanged-size pass and 7 + step/4 after a size change. A
        /// step of 20 therefore gives 20 or 12, depending on which kind of pass ran last.
        /// </summary>
        public int FontOpcMicroCapLnd
        {
            get
            {
                return this._fontOpcMicroCapLnd;
            }
            set
            {
                this._fontOpcMicroCapLnd = value;
                this.OnPropertyChanged("FontOpcMicroCapLnd");
            }
        }

        /// <summary>
        /// Taken from Settings both at field initialisation and again in the constructor.
        /// </summary>
        public bool UsrAllowAnimiBegin
        {
            get
            {
                return this._usrAllowAnimiBegin;
            }
            set
            {
                this._usrAllowAnimiBegin = value;
                this.OnPropertyChanged("UsrAllowAnimiBegin");
            }
        }

        /// <summary>
        /// Set from Settings in the constructor.
        /// </summary>
        public bool ShwCpyB4Cpy
        {
            get
            {
                return this._shwCpyB4Cpy;
            }
            set
            {
                this._shwCpyB4Cpy = value;
                this.OnPropertyChanged("ShwCpyB4Cpy");
            }
        }

        public int CpylistCntJ
        {
            get
            {
                return this.cpylistCntJ;
            }
            set
            {
                this.cpylistCntJ = value;
                this.OnPropertyChanged("CpylistCntJ");
            }
        }

        /// <summary>
        /// XtpCap_1 through XtpCap_7 are filled in order from STRX_B through STRX_H of the first
        /// parsed type row on each appearance.
        /// </summary>
        public string XtpCap_1
        {
            get
            {
                return this._xtpCap_1;
            }
            set
            {
                this._xtpCap_1 = value;
                this.OnPropertyChanged("XtpCap_1");
            }
        }

        public string XtpCap_2
        {
            get
            {
                return this._xtpCap_2;
            }
            set
            {
                this._xtpCap_2 = value;
                this.OnPropertyChanged("XtpCap_2");
            }
        }

        public string XtpCap_3
        {
            get
            {
                return this._xtpCap_3;
            }
            set
            {
                this._xtpCap_3 = value;
                this.OnPropertyChanged("XtpCap_3");
            }
        }

        public string XtpCap_4
        {
            get
            {
                return this._xtpCap_4;
            }
            set
            {
                this._xtpCap_4 = value;
                this.OnPropertyChanged("XtpCap_4");
            }
        }

        public string XtpCap_5
        {
            get
            {
                return this._xtpCap_5;
            }
            set
            {
                this._xtpCap_5 = value;
                this.OnPropertyChanged("XtpCap_5");
            }
        }

        public string XtpCap_6
        {
            get
            {
                return this._xtpCap_6;
            }
            set
            {
                this._xtpCap_6 = value;
                this.OnPropertyChanged("XtpCap_6");
            }
        }

        public string XtpCap_7
        {
            get
            {
                return this._xtpCap_7;
            }
            set
            {
                this._xtpCap_7 = value;
                this.OnPropertyChanged("XtpCap_7");
            }
        }

        /// <summary>
        /// The X-numbered captions start empty, and the methods here never assign them.
        /// </summary>
        public string XtpCap_X7
        {
            get
            {
                return this._xtpCap_X7;
            }
            set
            {
                this._xtpCap_X7 = value;
                this.OnPropertyChanged("XtpCap_X7");
            }
        }

        public string XtpCap_X6
        {
            get
            {
                return this._xtpCap_X6;
            }
            set
            {
                this._xtpCap_X6 = value;
                this.OnPropertyChanged("XtpCap_X6");
            }
        }

        public string XtpCap_X5
        {
            get
            {
                return this._xtpCap_X5;
            }
            set
            {
                this._xtpCap_X5 = value;
                this.OnPropertyChanged("XtpCap_X5");
            }
        }

        public string XtpCap_X4
        {
            get
            {
                return this._xtpCap_X4;
            }
            set
            {
                this._xtpCap_X4 = value;
                this.OnPropertyChanged("XtpCap_X4");
            }
        }

        public string XtpCap_X3
        {
            get
            {
                return this._xtpCap_X3;
            }
            set
            {
                this._xtpCap_X3 = value;
                this.OnPropertyChanged("XtpCap_X3");
            }
        }

        public string XtpCap_X2
        {
            get
            {
                return this._xtpCap_X2;
            }
            set
            {
                this._xtpCap_X2 = value;
                this.OnPropertyChanged("XtpCap_X2");
            }
        }

        public string XtpCap_X1
        {
            get
            {
                return this._xtpCap_X1;
            }
            set
            {
                this._xtpCap_X1 = value;
                this.OnPropertyChanged("XtpCap_X1");
            }
        }

        /// <summary>
        /// OnSizeAllocated treats null, an empty string and "[]" all as no data, and reruns the
        /// landscape ordering only for other values.
        /// </summary>
        public string PgCurStreem
        {
            get
            {
                return this._pgCurStreem;
            }
            set
            {
                this._pgCurStreem = value;
                this.OnPropertyChanged("PgCurStreem");
            }
        }

        /// <summary>
        /// Initialised from the same Settings value both at field initialisation and in the
        /// constructor.
        /// </summary>
        public string PgShwNam
        {
            get
            {
                return this._pgShwNam;
            }
            set
            {
                this._pgShwNam = value;
                this.OnPropertyChanged("PgShwNam");
            }
        }

        /// <summary>
        /// Starts with the suras heading, and OnAppearing restores it to that heading each time the
        /// type selection is reset.
        /// </summary>
        public string SlcXtypXCAP
        {
            get
            {
                return this._slcXtypXCAP;
            }
            set
            {
                this._slcXtypXCAP = value;
                this.OnPropertyChanged("SlcXtypXCAP");
            }
        }
    }
}
