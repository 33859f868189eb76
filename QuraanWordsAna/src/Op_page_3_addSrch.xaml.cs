/*
 * Collects a title, heading, notes and a private or public choice for a saved word search, then
 * saves or deletes that search on the backend with a single GET request whose path carries every
 * value. The constructor takes the search range and search numbers from the caller and seeds the
 * pickers and hidden entries. OnAppearing then overlays values stored as JSON in Settings. SavDo
 * sends operation 41 or 42, and SendDel_Clicked sends 45, with the same URL layout built from
 * shared fields. Results go back into Settings. OnSizeAllocated derives the width-based font and
 * spacing values the XAML binds to.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Net.Http;
using System.Threading.Tasks;
using Plugin.Settings;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System.Net.Http.Headers;
using Plugin.Settings.Abstractions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.CommunityToolkit.Extensions;
using QuraanWordsAna.Models;
using QuraanWordsAna.Helpers;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_3_addSrch : Rg.Plugins.Popup.Pages.PopupPage
    {
        public string uri { get; set; }
        /// <summary>
        /// Operation code sent as the URL segment after App.SchoXno: 41 for a new save, 42 for an
        /// update of an existing search, 45 for a delete.
        /// </summary>
        int xOpX;
        /// <summary>
        /// One client per page instance, reused by both the save and the delete request.
        /// </summary>
        readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Read once when the page is constructed, so a later change to Settings.svSYS_CurAnaStep
        /// does not reach requests sent from this instance.
        /// </summary>
        int anaStep = Settings.svSYS_CurAnaStep;
        /// <summary>
        /// These are fields rather than locals because the delete request builds its URL from them
        /// too. A delete therefore sends whatever the last save on this page left here, or 0 if no
        /// save ran.
        /// </summary>
        int intA;
        int intB;
        int intC;
        int intD;
        int intE;
        int intF;
        int intG;
        /// <summary>
        /// The "-" defaults keep each URL segment non-empty when a delete runs before any save has
        /// filled these strings.
        /// </summary>
        string strA = "-";
        string strB = "-";
        string strC = "-";
        string strD = "-";
        string strE = "-";
        string strF = "-";
        string strG = "-";
        string strNotX = "-";
        /// <summary>
        /// Both are set to the same Settings.svSYS_DatSlct value in the constructor and form the
        /// last two URL segments.
        /// </summary>
        string datA = "";
        string datB = "";

        /// <summary>
        /// Last size handled by OnSizeAllocated, so the orientation flag is recomputed only when
        /// the size changes. They start at 0, so the first real layout always updates it.
        /// </summary>
        double SWidth;
        double SHeight;
        double _screenWidth;
        double _screenHeight;

        private bool isBusy;
        /// <summary>
        /// Like every property setter on this page, this raises PropertyChanged with a null name,
        /// which tells bindings that all properties changed. Each assignment therefore refreshes
        /// every binding on the page.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged(null);
            }
        }

        /// <summary>
        /// filNo 0 means the search has not been stored yet, and a nonzero value is the number of
        /// an existing one. The numeric arguments are kept as entry text (entAccNo, EntSrchTyp) and
        /// converted back with Convert.ToInt32 in SavDo.
        /// </summary>
        public Op_page_3_addSrch(int acXno, int srthTyp, int GAF, int GAT, int sxSuraF, int sxAyaF, int sxWrdF, int sxSuraT, int sxAyaT, int sxWrdT, String wWrdX, int filNo)
        {
            InitializeComponent();
            BindingContext = this;

            // Index 0 is the private choice and index 1 is public. EntDescTyp mirrors the selected
            // index as text, and SavDo sends that text as intB.
            List<string> DescTyp = new List<string>();
            DescTyp.Add(" خاص - مرجعية خاصة بي");
            DescTyp.Add("عام - نشر للجميع");
            slcDescTyp.ItemsSource = DescTyp;
            slcDescTyp.SelectedIndex = 0;
            EntDescTyp.Text = "0";
            entFilNo.Text = filNo.ToString();
            CurFilNo = filNo;
            entAccNo.Text = acXno.ToString();
            EntSrchTyp.Text = srthTyp.ToString();
            SrchFWOxR = GAF;
            SrchTWOxR = GAT;
            SpSuraF = sxSuraF;
            SpSuraT = sxSuraT;
            SpAyaF = sxAyaF;
            SpAyaT = sxAyaT;
            SpWrdF = sxWrdF;
            SpWrdT = sxWrdT;
            EntWrdSav.Text = wWrdX;
            CurWrdX = wWrdX;
            datA = Settings.svSYS_DatSlct;
            datB = Settings.svSYS_DatSlct;
            Op43vs1op5vt1 = Settings.svSYS_op43vs1op5vt1;
            UsrTypX = Settings.svSYS_UsrTyp;
            // UsrCanRef is true for any nonzero user type. For user type 0 it is true only when
            // Op43vs1op5vt1 is 1, so type 0 with the setting at 2 gives false.
            if (UsrTypX != 0)
            {
                UsrCanRef = true;
            }
            else
            {
                if (Op43vs1op5vt1 == 1)
                {
                    UsrCanRef = true;
                }
                else
                {
                    UsrCanRef = false;
                }
            }

            // Users of type 2 start with the public choice selected. OnAppearing can still replace
            // this from the stored record.
            if (UsrTypX == 2)
            {
                slcDescTyp.SelectedIndex = 1;
                EntDescTyp.Text = slcDescTyp.SelectedIndex.ToString();
            }

        }

        /// <summary>
        /// Fills the form from the first record of the JSON list in Settings.svDF_ABC_21_Streem.
        /// INTX_B chooses the picker index, INTX_D of 1 or more turns IsDescOk on, and STRX_A,
        /// STRX_B and STRX_C fill the title, notes and heading.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A null, malformed or empty list throws here and the catch leaves the constructor
            // values in place. Any assignments made before the failing line stay applied.
            try
            {
                var rslt = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_21_Streem);
                // For example, INTX_B of 1 selects the public choice and writes "1" into
                // EntDescTyp, so a later save sends intB 1.
                slcDescTyp.SelectedIndex = Convert.ToInt32(rslt[0].INTX_B);
                EntDescTyp.Text = rslt[0].INTX_B.ToString();

                if (Convert.ToInt32(rslt[0].INTX_D) >= 1)
                {
                    IsDescOk = true;
                }
                else
                {
                    IsDescOk = false;
                }

                // A stored "-" is shown as an empty field. This reverses SavDo, which turns blank
                // notes and headings into "-" before sending.
                if (rslt[0].STRX_A == "-")
                {
                    TPgCap.Text = "";
                }
                else
                {
                    TPgCap.Text = rslt[0].STRX_A;
                }

                if (rslt[0].STRX_B == "-")
                {
                    TPgNotX.Text = "";
                }
                else
                {
                    TPgNotX.Text = rslt[0].STRX_B;
                }

                if (rslt[0].STRX_C == "-")
                {
                    TPgNotXBy.Text = "";
                }
                else
                {
                    TPgNotXBy.Text = rslt[0].STRX_C;
                }


            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The "OnFileCreated" message goes to the current App every time the popup disappears,
        /// whether it closed after a save, a delete or a plain close.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            Xamarin.Forms.MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "OnFileCreated");
        }


        /// <summary>
        /// Pops the topmost popup with animation.
        /// </summary>
        private async void OnClose(object sender, EventArgs e)
        {
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
        }



        /// <summary>
        /// Fading the content to opacity 1 keeps it fully visible, so the content is not faded out
        /// as the popup starts to leave.
        /// </summary>
        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return Content.FadeTo(1);
        }

        /// <summary>
        /// Recomputes the bound sizes on every layout pass from the page width. The truncated width
        /// is also stored in Settings.svSYS_FontOpcDisplyWidth.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            ScreenWidth = width;
            ScreenHeight = height;

            Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // FontOpcDifBy grows with width: 450 gives 1, 600 gives 600/70 = 8, 800 gives 800/60 =
            // 13, and 1000 gives 1000/50 = 20. The step is not smooth; at 451 it jumps from 1 to
            // 451/70 = 6.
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

            // Each size is a base value plus the user's font-size setting plus FontOpcDifBy. At
            // width 800 with a user setting of 0, FontOpcSmall is 14 + 0 + 13 = 27.
            // FontOpcMicroCap uses integer halving, so it is 10 + 13/2 = 16.
            FontOpcMicroCapSz = (7 + Settings.svSYS_FontOpcDisplyUsrFSz) + FontOpcDifBy;
            FontOpcMicro = (10 + Settings.svSYS_FontOpcDisplyUsrFSz) + FontOpcDifBy;
            FontOpcSmall = (14 + Settings.svSYS_FontOpcDisplyUsrFSz) + FontOpcDifBy;
            FontOpcMedium = (17 + Settings.svSYS_FontOpcDisplyUsrFSz) + FontOpcDifBy;
            FontOpcLarge = (22 + Settings.svSYS_FontOpcDisplyUsrFSz) + FontOpcDifBy;
            FontOpcUsrNamSiz = 11;
            FontOpcMicroCap = 10 + (FontOpcDifBy / 2);




            // The spacing values keep their named number up to width 500 and scale with width
            // above it. At width 600: X5X 6, X2X 2, X3X 4, X10X 12, X15X 600/33 = 18, X20X 24,
            // X25X 30, X30X 40, X50X 60, X100X 120.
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

            // HidLndScp is true when the page is taller than it is wide, or square, and false in
            // landscape. A size of 0 by 0 matches the initial stored values and skips this,
            // leaving the default true.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;

                ScreenWidth = width;
                ScreenHeight = height;
                if (width > height)
                {
                    HidLndScp = false;
                }
                else
                {
                    HidLndScp = true;
                }
            }
        }

        /// <summary>
        /// Set on every layout pass in OnSizeAllocated, and again inside its size-change branch.
        /// </summary>
        public double ScreenWidth
        {
            get => _screenWidth;
            set
            {
                _screenWidth = value;
                OnPropertyChanged(null);
            }
        }

        public double ScreenHeight
        {
            get => _screenHeight;
            set
            {
                _screenHeight = value;
                OnPropertyChanged(null);
            }
        }

        /// <summary>
        /// These backing values are what the bindings see until the first OnSizeAllocated call
        /// replaces them.
        /// </summary>
        int _fontOpcHeigh = 50;
        public int FontOpcHeigh
        {
            get => _fontOpcHeigh;
            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcDifBy = 50;
        public int FontOpcDifBy
        {
            get => _fontOpcDifBy;
            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged(null);
            }
        }
        int _fontOpcUsrNamSiz = 11;
        public int FontOpcUsrNamSiz
        {
            get => _fontOpcUsrNamSiz;
            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcMicroCapSz = 7;
        public int FontOpcMicroCapSz
        {
            get => _fontOpcMicroCapSz;
            set
            {
                _fontOpcMicroCapSz = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcMicroCap = 9;
        public int FontOpcMicroCap
        {
            get => _fontOpcMicroCap;
            set
            {
                _fontOpcMicroCap = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcMicro = 11;
        public int FontOpcMicro
        {
            get => _fontOpcMicro;
            set
            {
                _fontOpcMicro = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcSmall = 14;
        public int FontOpcSmall
        {
            get => _fontOpcSmall;
            set
            {
                _fontOpcSmall = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcMedium = 17;
        public int FontOpcMedium
        {
            get => _fontOpcMedium;
            set
            {
                _fontOpcMedium = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcLarge = 22;
        public int FontOpcLarge
        {
            get => _fontOpcLarge;
            set
            {
                _fontOpcLarge = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcTitle = 25;
        public int FontOpcTitle
        {
            get => _fontOpcTitle;
            set
            {
                _fontOpcTitle = value;
                OnPropertyChanged(null);
            }
        }

        bool hidLndScp = true;
        public bool HidLndScp
        {
            get => hidLndScp;
            set
            {
                hidLndScp = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcX2X = 2;
        public int FontOpcX2X
        {
            get => _fontOpcX2X;
            set
            {
                _fontOpcX2X = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcX3X = 3;
        public int FontOpcX3X
        {
            get => _fontOpcX3X;
            set
            {
                _fontOpcX3X = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcX5X = 5;
        public int FontOpcX5X
        {
            get => _fontOpcX5X;
            set
            {
                _fontOpcX5X = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcX10X = 10;
        public int FontOpcX10X
        {
            get => _fontOpcX10X;
            set
            {
                _fontOpcX10X = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcX15X = 15;
        public int FontOpcX15X
        {
            get => _fontOpcX15X;
            set
            {
                _fontOpcX15X = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcX20X = 20;
        public int FontOpcX20X
        {
            get => _fontOpcX20X;
            set
            {
                _fontOpcX20X = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcX25X = 25;
        public int FontOpcX25X
        {
            get => _fontOpcX25X;
            set
            {
                _fontOpcX25X = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcX30X = 30;
        public int FontOpcX30X
        {
            get => _fontOpcX30X;
            set
            {
                _fontOpcX30X = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcX50X = 50;
        public int FontOpcX50X
        {
            get => _fontOpcX50X;
            set
            {
                _fontOpcX50X = value;
                OnPropertyChanged(null);
            }
        }

        int _fontOpcX100X = 100;
        public int FontOpcX100X
        {
            get => _fontOpcX100X;
            set
            {
                _fontOpcX100X = value;
                OnPropertyChanged(null);
            }
        }

        /// <summary>
        /// Set from the constructor's sx* arguments. SavDo sends SpSuraF, SpAyaF and SpWrdF as
        /// strC, strE and strG, and SpWrdT as intD.
        /// </summary>
        int _spSuraF = 0;
        public int SpSuraF
        {
            get => _spSuraF;
            set
            {
                _spSuraF = value;
                OnPropertyChanged(null);
            }
        }

        int _spSuraT = 0;
        public int SpSuraT
        {
            get => _spSuraT;
            set
            {
                _spSuraT = value;
                OnPropertyChanged(null);
            }
        }

        int _spAyaF = 0;
        public int SpAyaF
        {
            get => _spAyaF;
            set
            {
                _spAyaF = value;
                OnPropertyChanged(null);
            }
        }

        int _spAyaT = 0;
        public int SpAyaT
        {
            get => _spAyaT;
            set
            {
                _spAyaT = value;
                OnPropertyChanged(null);
            }
        }

        int _spWrdF = 0;
        public int SpWrdF
        {
            get => _spWrdF;
            set
            {
                _spWrdF = value;
                OnPropertyChanged(null);
            }
        }

        int _spWrdT = 0;
        public int SpWrdT
        {
            get => _spWrdT;
            set
            {
                _spWrdT = value;
                OnPropertyChanged(null);
            }
        }

        /// <summary>
        /// Starts from Settings, but the constructor overwrites it with GAF; SrchTWOxR likewise
        /// gets GAT. SavDo sends them as intF and intG.
        /// </summary>
        int srchFWOxR = Settings.svSYS_SrchFWOxR;
        public int SrchFWOxR
        {
            get => srchFWOxR;
            set
            {
                srchFWOxR = value;
                OnPropertyChanged(null);
            }
        }

        int srchTWOxR = Settings.svSYS_SrchTWOxR;
        public int SrchTWOxR
        {
            get => srchTWOxR;
            set
            {
                srchTWOxR = value;
                OnPropertyChanged(null);
            }
        }

        /// <summary>
        /// Set only in OnAppearing, true when the stored record's INTX_D is 1 or more.
        /// </summary>
        bool isDescOk = false;
        public bool IsDescOk
        {
            get => isDescOk;
            set
            {
                isDescOk = value;
                OnPropertyChanged(null);
            }
        }

        int opTxtLinkTyp;
        public int OpTxtLinkTyp
        {
            get => opTxtLinkTyp;
            set
            {
                opTxtLinkTyp = value;
                OnPropertyChanged(null);
            }
        }

        /// <summary>
        /// The field starts from the same setting the constructor reads again, and the constructor
        /// uses it to decide UsrCanRef.
        /// </summary>
        int _op43vs1op5vt1 = Settings.svSYS_op43vs1op5vt1;
        public int Op43vs1op5vt1
        {
            get => _op43vs1op5vt1;
            set
            {
                _op43vs1op5vt1 = value;
                OnPropertyChanged(null);
            }
        }

        int _usrTypX = Settings.svSYS_UsrTyp;
        public int UsrTypX
        {
            get => _usrTypX;
            set
            {
                _usrTypX = value;
                OnPropertyChanged(null);
            }
        }

        bool _usrCanRef = false;
        public bool UsrCanRef
        {
            get => _usrCanRef;
            set
            {
                _usrCanRef = value;
                OnPropertyChanged(null);
            }
        }
        /// <summary>
        /// Holds the constructor's word text. SavDo sends EntWrdSav.Text instead, so the entry's
        /// content at save time is what reaches the server.
        /// </summary>
        string _curWrdX = "";
        public string CurWrdX
        {
            get => _curWrdX;
            set
            {
                _curWrdX = value;
                OnPropertyChanged(null);
            }
        }

        /// <summary>
        /// 0 selects operation 41 in SavDo, and any other value selects 42 and is sent as strD.
        /// SendDel_Clicked sends it as intB.
        /// </summary>
        int _curFilNo = 0;
        public int CurFilNo
        {
            get => _curFilNo;
            set
            {
                _curFilNo = value;
                OnPropertyChanged(null);
            }
        }
        /// <summary>
        /// Keeps EntDescTyp equal to the picker index, since SavDo reads the entry and not the
        /// picker for intB.
        /// </summary>
        private void slcDescTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                EntDescTyp.Text = slcDescTyp.SelectedIndex.ToString();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Declared async void, so SendIcn_Clicked does not wait for it. Errors inside its try
        /// block are handled here by clearing IsBusy.
        /// </summary>
        public async void SavDo()
        {

            // Only NetworkAccess.Internet passes. Any other state, including a constrained
            // connection, shows the no-connection alert and sends nothing.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                await DisplayAlert("خطأ", "لايتوفر اتصال بالانترنت", "موافق");
            }
            else
            {
                // Blank notes and headings become "-" so their URL segments are never empty.
                if (TPgNotX.Text == "" || TPgNotX.Text == null)
                {
                    TPgNotX.Text = "-";
                }

                if (TPgNotXBy.Text == "" || TPgNotXBy.Text == null)
                {
                    TPgNotXBy.Text = "-";
                }

                if (TPgNotXBy.Text == "" || TPgNotXBy.Text == null)
                {
                    await DisplayAlert("خطأ", "لا يجب ترك الحقل فارغا .. حدد موضوع البحث كي يسهل الرجوع اليه", "موافق");
                    TPgNotXBy.Focus();
                }

                else
                {
                    try
                    {
                        IsBusy = true;
                        // A page opened with file number 0 creates a new stored search, and any
                        // other number updates that one.
                        if (CurFilNo == 0)
                        {
                            xOpX = 41;
                        }
                        else
                        {
                            xOpX = 42;
                        }
                        // Convert.ToInt32 throws on non-numeric entry text, which ends the save in
                        // the catch without a message.
                        intA = Convert.ToInt32(entAccNo.Text);
                        intB = Convert.ToInt32(EntDescTyp.Text);
                        // intC is 5 only when a type-2 user has chosen public; every other
                        // combination sends 0.
                        if (UsrTypX == 2 && slcDescTyp.SelectedIndex == 1)
                        {
                            intC = 5;
                        }
                        else
                        {
                            intC = 0; //التثبيت عن طريق ادارة الموقع
                        }
                        intD = SpWrdT;
                        intE = Convert.ToInt32(EntSrchTyp.Text);
                        intF = SrchFWOxR;
                        intG = SrchTWOxR;
                        // EscapeDataString throws if the title text is null, which also ends the
                        // save silently in the catch.
                        strA = Uri.EscapeDataString(TPgCap.Text);

                        // Slashes are replaced before question marks. This order cannot collide,
                        // because neither replacement token contains the other character. The
                        // rest, such as '#' or '%', is escaped.
                        var stA = TPgNotXBy.Text.Replace("/", "_:-:_");
                        strB = Uri.EscapeDataString(stA.Replace("?", "-:_:-"));

                        // Line breaks in the notes become spaces, and the rewritten text is
                        // written back into TPgNotX before it is escaped.
                        TPgNotX.Text = TPgNotX.Text.Replace(System.Environment.NewLine, " ");

                        strNotX = Uri.EscapeDataString(TPgNotX.Text);

                        // These numbers are formatted with ToString and need no escaping, unlike
                        // the free-text segments.
                        strC = SpSuraF.ToString();
                        strD = CurFilNo.ToString();
                        strE = SpAyaF.ToString();
                        strF = Uri.EscapeDataString(EntWrdSav.Text);
                        strG = SpWrdF.ToString();

                        // The whole request travels in the URL path, so every segment must be
                        // non-empty and free of '/' and '?'. That is why empty notes become "-"
                        // above, why the heading text has its slashes and question marks
                        // swapped for placeholder tokens, and why TPgCap, the heading, the notes
                        // text and EntWrdSav are escaped.
                        var uri = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;
                        // GetStringAsync throws on a failed connection or a non-success status,
                        // and the catch only clears IsBusy.
                        var content = await httpClient.GetStringAsync(uri);
                        // The service replies with a bare integer. A positive value counts as
                        // success, and on a new save it is the stored search's number (an update
                        // keeps the number it was opened with). A non-numeric
                        // body throws, and the catch below clears IsBusy without showing any
                        // message.
                        var xx = Convert.ToInt32(content);
                        if (xx > 0)
                        {
                            // Settings keep the saved search's number and title after the popup
                            // closes. Popping the popup also raises OnDisappearing, which sends
                            // the "OnFileCreated" message.
                            Settings.svDF_Srch3No = CurFilNo == 0 ? xx : CurFilNo;
                            Settings.svDF_Srch3Nam = TPgCap.Text;
                            await DisplayAlert("إشعار", "تم الحفظ", "موافق");
                            await PopupNavigation.Instance.PopAsync(true);
                        }
                        else
                        {
                            // A zero or negative reply leaves the popup open with the user's text
                            // unchanged, so the save can be retried.
                            await DisplayAlert("إشعار", "لم يتم الحفظ ", "موافق");
                        }

                        IsBusy = false;
                    }
                    catch (Exception ex)
                    {
                        IsBusy = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs a short scale animation with a 500 ms pause first. The private choice saves at
        /// once. The public choice asks for confirmation, and a type-2 user must confirm a second
        /// time. Declining at either prompt sends nothing.
        /// </summary>
        private async void SendIcn_Clicked(object sender, EventArgs e)
        {
            try
            {
                await SendIcn.ScaleTo(2, 100, Easing.CubicInOut);
                await Task.Delay(500);
                await SendIcn.ScaleTo(1, 100, Easing.CubicIn);

                if (slcDescTyp.SelectedIndex == 0)
                {
                    // SavDo is not awaited and handles its own failures; as an async void method
                    // its exceptions would not reach this catch.
                    SavDo();
                }
                else
                {
                    bool answer = await DisplayAlert("تنبيه", "هل أنت متأكد من صحة المعلومة وتريد نشر الملاحظة..؟", "نعم", "لا");
                    if (answer == true)
                    {
                        if (UsrTypX == 2) //ناشر
                        {
                            bool aswr = await DisplayAlert("تأكيد", "تم تعيينك كناشر , وقمت بتحديد النشر = عام للجميع ... فهل أنت متأكد من صحة البحث وتريد نشره للجميع بمجرد الموافقة على الحفظ..؟", "نعم", "لا");
                            if (aswr == true)
                            {
                                SavDo();
                            }
                        }
                        else
                        {
                            SavDo();
                        }
                    }

                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Back button: a scale animation with a 250 ms pause, then the popup is popped. A failing
        /// pop is ignored.
        /// </summary>
        private async void ImageButton_Clicked(object sender, EventArgs e)
        {

            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(250);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);

            try
            {
                await PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Deletes the stored search after a warning prompt. It reuses the save URL layout with
        /// operation 45 and the file number in the intB position. The remaining segments carry
        /// whatever the shared fields hold.
        /// </summary>
        private async void SendDel_Clicked(object sender, EventArgs e)
        {
            await SendDel.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await SendDel.ScaleTo(1, 100, Easing.CubicIn);

            bool answer = await DisplayAlert("تحذير", "هل تريد حذف البحث ... لا يمكنك التراجع .. فهل تريد فعلا حذف البحث نهائياً..؟", "نعم", "لا");
            if (answer == true)
            {
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    await DisplayAlert("خطأ", "لايتوفر اتصال بالانترنت", "موافق");
                }
                else
                {
                    try
                    {
                        IsBusy = true;
                        xOpX = 45;
                        intA = Convert.ToInt32(entAccNo.Text);
                        // With CurFilNo still 0, as on a page opened for a new search, 0 is sent
                        // as the number to delete.
                        intB = CurFilNo;
                        var uri = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;
                        var content = await httpClient.GetStringAsync(uri);
                        // Uses the same reply rule as a save: a positive integer means success,
                        // and a non-numeric body throws into the catch.
                        var xx = Convert.ToInt32(content);
                        if (xx > 0)
                        {
                            // After a successful delete, the stored search number is reset to 0
                            // and the name to empty, so Settings no longer point at the deleted
                            // search.
                            Settings.svDF_Srch3No = 0;
                            Settings.svDF_Srch3Nam = "";
                            await DisplayAlert("إشعار", "تم الحذف", "موافق");
                            await PopupNavigation.Instance.PopAsync(true);
                        }
                        else
                        {
                            await DisplayAlert("إشعار", "لم يتم استكمال الحذف ", "موافق");
                        }
                        IsBusy = false;
                    }
                    catch (Exception ex)
                    {
                        // Unlike a failed save, a failed delete clears IsBusy and also tells the
                        // user the connection failed.
                        IsBusy = false;
                        await DisplayAlert("خطأ", "لم يتم الاتصال ... حاول مرة أخرى ", "موافق");
                    }
                }
            }

        }
    }
}
