/*
 * A Xamarin.Forms page that analyses a single word of the text, selected by the index passed to
 * its constructor. The constructor builds the compiled XAML and gives five list views their item
 * templates. It then creates commands that each forward to a TouchCommand_ method, makes the page
 * its own binding context, and seeds display state from Settings. It ends by calling GetWordData.
 * OnAppearing sets the title, subscribes to connectivity changes and refills the letter-scope
 * picker, and OnDisappearing removes that subscription. Many fields copy Settings values once,
 * when the page object is created.
 */
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.NetworkInformation;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Extensions;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_1 : ContentPage
    {
        public string PGnAM = "Op_page_1";

        /// <summary>
        /// A single client per page instance, created together with the page.
        /// </summary>
        readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// Field initializers like this read Settings only once, at construction, so later Settings
        /// changes are not seen unless a field is reassigned.
        /// </summary>
        public int UsrTypX = Settings.svSYS_UsrTyp;
        int anaStep = Settings.svSYS_CurAnaStep;
        /// <summary>
        /// The five str fields start as a dash rather than an empty string.
        /// </summary>
        string strA = "-";
        string strB = "-";
        string strC = "-";
        string strD = "-";
        string strE = "-";
        /// <summary>
        /// Both date fields stay empty until the constructor copies the same selected date into
        /// each.
        /// </summary>
        string datA = "";
        string datB = "";
        string ResABC256 = "";
        string ResABC68 = "";
        string ResABC130 = "";
        string ResABC73 = "";
        string ResABC32 = "";
        string ResABC209 = "";
        string ResABC10x18 = "";
        string ResABC210 = "";

        //------------- font size variables
        int _fontOpcHeigh = 50;
        int _fontOpcDifBy = 50;
        int _fontOpcUsrNamSiz = 11;
        int _fontOpcMicroCapSz = 7;
        int _fontOpcMicroCap = 9;
        int _fontOpcMicro = 11;
        int _fontOpcSmall = 14;
        int _fontOpcMedium = 17;
        int _fontOpcLarge = 22;
        int _fontOpcTitle = 25;
        bool hidLndScp = true;
        int _fontOpcX2X = 2;
        int _fontOpcX3X = 3;
        int _fontOpcX5X = 5;
        int _fontOpcX10X = 10;
        int _fontOpcX15X = 15;
        int _fontOpcX20X = 20;
        int _fontOpcX25X = 25;
        int _fontOpcX30X = 30;
        int _fontOpcX50X = 50;
        int _fontOpcX100X = 100;

        /// <summary>
        /// The constructor repeats this conversion through the UsrAllowAnimiBegin property, so both
        /// paths start from the same Settings value.
        /// </summary>
        bool _usrAllowAnimiBegin = Convert.ToBoolean(Settings.svSYS_UsrAllowAnimiBegin);

        string _msgX = " =-= ";
        bool _shwCpyB4Cpy = Settings.svSYS_ShwCpyB4Cpy;

        string _sTRX_B_INTX = "";
        string _sTRX_A = "";
        string _sTRX_B = "";
        string _sTRX_C = "";
        string _sTRX_D = "";
        string _sTRX_E = "";
        string _sTRX_F = "";
        string _sTRX_G = "";
        string _sTRX_H = "";
        string _sTRX_I = "";
        string _sTRX_J = "";
        string _sTRX_K = "";
        string _sTRX_L = "";
        string _sTRX_M = "";
        string _sTRX_N = "";
        string _sTRX_O = "";
        string _sTRX_P = "";
        string _sTRX_Q = "";

        string _pgShwNam = Settings.svDF_OpraTYPNamShW;

        string _pgMorInfSlcSectNam = "";
        string _curPWord = "";

        int _op43vs1op1vt2 = Settings.svSYS_op43vs1op1vt2;
        int _op43vs1op0vt2 = Settings.svSYS_op43vs1op0vt2;
        int _opshwLTRsAna = Settings.svSYS_shwLTRsAna;
        int _curWOxR = Settings.svSYS_CurWOxR;

        /// <summary>
        /// These fields have no initializers, so they start at the C# defaults of 0 or false.
        /// </summary>
        int _INTX_A, _INTX_B, _INTX_C, _INTX_D, _INTX_E, _INTX_F, _INTX_G, _INTX_H, _INTX_I;
        int _N10, _N11, _N12, _N13, _N14, _N15, _N16, _N17, _N18, _N19, _N20, _N21, _N22, _N23, _N24, _N25, _N26, _N27, _N28, _N29, _N30,
            _N31, _N32, _N33, _N34, _N35, _N36, _N37, _N38, _N39, _N40, _N41, _N42, _N43, _N44, _N45, _N46, _N47, _N48, _N49, _N50,
            _N51, _N52, _N53, _N54, _N55, _N56, _N57, _N58, _N59, _N60, _N61, _N62, _N63, _N64, _N65, _N66, _N67, _N68, _N69, _N70;
        int _NXN10, _NXN11, _NXN14, _NXN17, _NXN20, _NXN44M14, _pgMorInfSlcSectSlct, _curWOxRUpDn, _curRefSp, _curRefPub,
            _afwNm, _b4wNm, _afwNs, _b4wNs, _afwNa, _b4wNa, cpylistCntJ;
        bool shwLtrsFrm, isBusy, _n28_SAME_N33, _xINTX_G_SAME_XINTX_I, _ayaTextShw, _shwListV, _shwLtrV, _shwLtrVSura, _shwLtrVAya,
            _shwPgMoreInfoShose, _shwPgMoreInfo, _shwPgInfo2List, _shwListWSura;
        /// <summary>
        /// All four dimensions start at 0.0 here.
        /// </summary>
        double _screenWidth, _screenHeight, SWidth, SHeight;

        /// <summary>
        /// The commands are public properties so that XAML bindings can reach them once
        /// BindingContext is the page itself.
        /// </summary>
        public Command TouchCommandXSTRXN { get; set; }
        public Command TouchCommandThwrFaselCap { get; set; }
        public Command TouchCommandThwrCap { get; set; }
        public Command TouchCommandThwrSoraCap { get; set; }
        public Command TouchCommandThwrAyaCap { get; set; }
        public Command TouchCommandThwrMmCap { get; set; }
        public Command TouchCommandThwrMsCap { get; set; }
        public Command TouchCommandThwrMaCap { get; set; }
        public Command TouchCommandKlmatAya { get; set; }
        public Command TouchCommandAhrfAya { get; set; }
        public Command TouchCommandMA { get; set; }
        public Command TouchCommandMS { get; set; }
        public Command TouchCommandMM { get; set; }
        public Command TouchCommandCNTxPer { get; set; }
        public Command TouchCommandCNTxCap { get; set; }
        public Command TouchCommandCNTxPrv { get; set; }
        public Command TouchCommandCNTxTot { get; set; }
        public Command TouchCommandCNTxNxt { get; set; }
        public Command TouchCommandMsgX { get; set; }

        public Op_page_1(int wordx)
        {
            // This must run first, because it creates the named elements such as ItemsListView
            // that the following lines use.
            InitializeComponent();
            // Passing a factory method to DataTemplate makes the list build a new cell for each
            // item, whereas ItemsListWSuraView takes a ready-made template from a method.
            ItemsListView.ItemTemplate = new DataTemplate(CreateWordItemCell);
            ItemsListWSuraView.ItemTemplate = CreateWordRowTemplate();
            ItemsLtrView.ItemTemplate = new DataTemplate(LoadDataTemplate);
            ItemsLtrViewAyaLtrNO.ItemTemplate = new DataTemplate(CreateStatsRowCell);
            ItemsPgInfoListView.ItemTemplate = new DataTemplate(CreateItemCell);

            // Each lambda only forwards to a TouchCommand_ method, which keeps the command objects
            // separate from the handling logic.
            TouchCommandCNTxPer = new Command(() => { TouchCommand_CNTxPer(); });
            TouchCommandCNTxCap = new Command(() => { TouchCommand_CNTxCap(); });
            TouchCommandCNTxPrv = new Command(() => { TouchCommand_CNTxPrv(); });
            TouchCommandCNTxTot = new Command(() => { TouchCommand_CNTxTot(); });
            TouchCommandCNTxNxt = new Command(() => { TouchCommand_CNTxNxt(); });

            TouchCommandKlmatAya = new Command(() => { TouchCommand_KlmatAya(); });
            TouchCommandAhrfAya = new Command(() => { TouchCommand_AhrfAya(); });

            TouchCommandThwrFaselCap = new Command(() => { TouchCommand_ThwrFaselCap(); });
            TouchCommandThwrCap = new Command(() => { TouchCommand_ThwrCap(); });
            TouchCommandThwrSoraCap = new Command(() => { TouchCommand_ThwrSoraCap(); });
            TouchCommandThwrAyaCap = new Command(() => { TouchCommand_ThwrAyaCap(); });
            TouchCommandThwrMmCap = new Command(() => { TouchCommand_ThwrMmCap(); });
            TouchCommandThwrMsCap = new Command(() => { TouchCommand_ThwrMsCap(); });
            TouchCommandThwrMaCap = new Command(() => { TouchCommand_ThwrMaCap(); });

            TouchCommandMM = new Command(() => { TouchCommand_MM(); });
            TouchCommandMS = new Command(() => { TouchCommand_MS(); });
            TouchCommandMA = new Command(() => { TouchCommand_MA(); });

            // The alert says the verse's composing words are its words gathered without
            // repetition, and adds XSTRX_N in parentheses. The discarded task means the command
            // does not wait for the alert to close.
            TouchCommandXSTRXN = new Command(() => { _ = DisplayAlert("تنبيه", "الكلمات المكونة للآية = الكلمات التي تتكون منها الآية مجمعة بدون تكرار" + Environment.NewLine + " ( " + XSTRX_N + " ) ", "موافق"); });

            // The lambda reads MsgX when the command runs, not when it is created, so the current
            // message is passed each time.
            TouchCommandMsgX = new Command(() => { TouchCommand_MsgX(MsgX); });

            // This is assigned after every command exists, so the bindings find non-null commands
            // when they are first applied.
            BindingContext = this;
            xUsrNam.Text = Settings.svSYS_CurAnaStepNam;
            Op43vs1op0vt2 = Settings.svSYS_op43vs1op0vt2;
            Op43vs1op1vt2 = Settings.svSYS_op43vs1op1vt2;
            OpshwLTRsAna = Settings.svSYS_shwLTRsAna;
            ShwCpyB4Cpy = Settings.svSYS_ShwCpyB4Cpy;
            // Both reference counters start at 1, and every show flag below starts false.
            CurRefPub = 1;
            CurRefSp = 1;
            AyaTextShw = false;
            ShwListV = false;
            ShwListWSura = false;
            ShwLtrsFrm = false;
            ShwPgInfo2List = false;
            ShwPgMoreInfo = false;
            ShwPgMoreInfoShose = false;
            datA = Settings.svSYS_DatSlct;
            datB = Settings.svSYS_DatSlct;
            UsrAllowAnimiBegin = Convert.ToBoolean(Settings.svSYS_UsrAllowAnimiBegin);

            // The caller's word index is assigned only after all the Settings-derived state above
            // is in place, and GetWordData is called right after it.
            CurWOxR = wordx;
            GetWordData();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The title is set again on every appearance, not once in the constructor.
            PgShwNam = "تحليل كلمة";
            // The handler is added on every appearance and removed in OnDisappearing.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
            // Picker setup sits inside a try whose catch ignores any exception, so a failure here
            // leaves the picker as it was without stopping the page.
            try
            {
                // The list is rebuilt on each appearance with two choices, surah letters and verse
                // letters. The selection is reset to the first choice and the entry to "0", so an
                // earlier choice does not carry over when the page shows again.
                List<string> _lst = new List<string>();
                _lst.Add("احرف السورة");
                _lst.Add("احرف الآية");
                SlcLtrSurAya.ItemsSource = _lst;
                SlcLtrSurAya.SelectedIndex = 0;
                EntslcSlcLtrSurAya.Text = "0";
            }
            catch (Exception) { }
        }

        protected override void OnDisappearing()
        {
            // Unsubscribing here balances the subscription made in OnAppearing. Without it, each
            // appearance would add another handler to the static event, and the event would keep
            // the page referenced.
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            base.OnDisappearing();
        }
    }
}
