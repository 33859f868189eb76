/*
 * Backs a popup form where the user enters a search's subject, statement and source, picks private
 * or public, and then saves or deletes that search on the backend. The constructor takes account,
 * file, range and group values from the caller and reads the user's role from Settings;
 * OnAppearing then fills the form from a JSON record stored in Settings. OnSizeAllocated derives
 * font sizes and spacings from the page width and exposes them, with the role flags, as properties
 * bound through BindingContext = this. Save and delete both send a GET to the same API route,
 * differing in the operation code, and count a positive numeric reply as success. The fields that
 * make up that URL are shared by the two requests.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Newtonsoft.Json;
using System.Net.Http;
using Xamarin.Essentials;
using System.Threading.Tasks;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_16_upd : PopupPage
    {
        /// <summary>
        /// Operation code placed in the URL: set to 205 by SavDo and to 45 by SendDel_Clicked.
        /// </summary>
        int xOpX;
        /// <summary>
        /// Integer path segments of the request URL. SavDo fills intA through intG in order. Delete
        /// refills only intA and intB and sends the rest as they stand, which is 0 unless a save on
        /// this page already set them.
        /// </summary>
        int   intA, intB, intC, intD, intE, intF, intG;
        /// <summary>
        /// Group values from the constructor, sent by SavDo as intD (XgrpA) and intG (XgrpB).
        /// </summary>
        int XgrpA,XgrpB;
        /// <summary>
        /// Last width and height handled by OnSizeAllocated. Both start at 0, so the first real
        /// allocation always counts as a change.
        /// </summary>
        double SWidth,SHeight;
        double _screenWidth;
        double _screenHeight;
        bool isBusy;
        bool isDescOk;
        bool isUsrPublisher;
        int opTxtLinkTyp;
        bool _usrCanRef;
        int fWOxRFGB;
        int tWOxRTGB;
        int fWOxRFGA;
        int tWOxRTGA;
        /// <summary>
        /// One client per page instance, shared by the save and delete requests.
        /// </summary>
        readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// Read from Settings once, when the page is created, and sent as the third value after the
        /// route in both requests.
        /// </summary>
        int anaStep = Settings.svSYS_CurAnaStep;
        /// <summary>
        /// Text path segments start as "-", so each one is non-empty even if the delete request
        /// sends them before any save has set them.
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
        /// Both are set from Settings.svSYS_DatSlct in the constructor and sent unescaped as the
        /// last two URL segments.
        /// </summary>
        string datA = "";
        string datB = "";
        public string uri { get; set; }
        int _fontOpcHeigh = 50;
        /// <summary>
        /// Holds 50 only until the first layout pass replaces it with a width-based value.
        /// </summary>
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
        /// These two start from Settings here, and the constructor reads the same settings again
        /// through the properties, which also raises change notifications.
        /// </summary>
        int _op43vs1op5vt1 = Settings.svSYS_op43vs1op5vt1;
        int _usrTypX = Settings.svSYS_UsrTyp;
        string xFNdX = "-";
        /// <summary>
        /// GAF/GAT and GBF/GBT are from/to pairs for groups A and B, and SavDo sends them as strD
        /// through strG. XFX becomes XFndX, sent escaped as strC. The numeric arguments are stored
        /// as text in entries and parsed back at request time.
        /// </summary>
        public Op_page_16_upd(int acXno,int filNo,string filNam,int GAF,int GAT,int GBF,int GBT,string XFX,int GAx,int GBx)
        {
            InitializeComponent();
            BindingContext = this;

            // Assigned through the properties rather than the fields, so bindings see the new
            // values.
            FWOxRFGA = GAF;
            TWOxRTGA = GAT;
            FWOxRFGB = GBF;
            TWOxRTGB = GBT;
            XFndX = XFX;
            XgrpA = GAx;
            XgrpB = GBx;

            // The picker order carries meaning: index 0 is private and index 1 is public. SavDo
            // and SendIcn_Clicked test these indexes directly.
            var frmTypx1 = new List<string> { 
                " خاص - مرجعية خاصة بي", 
                "عام - نشر للجميع" 
            };
            slcDescTyp.ItemsSource = frmTypx1;
            slcDescTyp.SelectedIndex = 0;
            // EntDescTyp mirrors the picker index as text. SavDo reads intC from this text, not
            // from the picker.
            EntDescTyp.Text = "0";
            
            entAccNo.Text = acXno.ToString();
            // Shows the caller's file name as the subject at first. OnAppearing may replace it
            // from the stored record, even with an empty string.
            TPgNotXBy.Text = filNam.ToString();
            entFilNo.Text = filNo.ToString();

            // Both date segments take the same value.
            datA = Settings.svSYS_DatSlct;
            datB = Settings.svSYS_DatSlct;
            // -43 و 1- 5 - صـ15 --- هذا هو مفتاح تحديد المراجع --- Op43vs1op5vt1
            Op43vs1op5vt1 = Settings.svSYS_op43vs1op5vt1;
            // UsrTyp = 0 --- عادي و = 1 مصحح و = 2 مرجع
            UsrTypX = Settings.svSYS_UsrTyp;
            // For Od Version Prog
            if (UsrTypX != 0) { UsrCanRef = true; } 
            else if (Op43vs1op5vt1 == 1) { UsrCanRef = true; } 
            else { UsrCanRef = false; }

            // Taken with the lines above, UsrCanRef is true for any non-zero user type, or when
            // Op43vs1op5vt1 is 1. For example, type 0 with key 1 gives true, and type 0 with key 0
            // gives false. IsUsrPublisher is true only for type 2, the same test SavDo and
            // SendIcn_Clicked use to allow publishing.
            if (UsrTypX == 2) { IsUsrPublisher = true; } else { IsUsrPublisher = false; }
        }

        /// <summary>
        /// Overwrites the constructor's defaults with the first element of the record list stored
        /// in Settings.svDF_ABC_21_Streem. Any failure (bad JSON, an empty list, a value that will
        /// not convert) is swallowed. Whatever was assigned before the failing step stays in place.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try 
            {       
                        var tPrpCls = new List<Models.sp_MobApp_ABC_Get>();
                        tPrpCls = JsonConvert.DeserializeObject<List<Models.sp_MobApp_ABC_Get>>(Settings.svDF_ABC_21_Streem);
                        // The stored INTX_B selects private (0) or public (1), and EntDescTyp is
                        // kept in step with it.
                        slcDescTyp.SelectedIndex = Convert.ToInt32(tPrpCls[0].INTX_B);
                        EntDescTyp.Text = tPrpCls[0].INTX_B.ToString();
                        // IsDescOk becomes true when INTX_D is 1 or more, e.g. 3 gives true and 0
                        // gives false.
                        if (Convert.ToInt32(tPrpCls[0].INTX_D) >= 1) { IsDescOk = true; } else { IsDescOk = false; }
                        // A stored "-" becomes an empty field, so SavDo's checks treat it as not
                        // filled in.
                        if (tPrpCls[0].STRX_A == "-") { TPgNotXBy.Text = ""; } else { TPgNotXBy.Text = tPrpCls[0].STRX_A; }
                        if (tPrpCls[0].STRX_B == "-") { TPgNotX.Text = ""; } else { TPgNotX.Text = tPrpCls[0].STRX_B; }
                        if (tPrpCls[0].STRX_C == "-") { entFilBy.Text = ""; } else { entFilBy.Text = tPrpCls[0].STRX_C; }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// The "OnFileCreated" message goes out every time the page disappears, whatever the
        /// reason. Listeners get it after a close or a delete as well as after a save.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Send((App)App.Current, "OnFileCreated");
        }

        /// <summary>
        /// Removes this popup from the popup stack with animation.
        /// </summary>
        async void OnClose(object sender, EventArgs e)
        {
           await PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// When the closing animation begins, runs a 250 ms linear opacity animation of the content
        /// toward 1.
        /// </summary>
        protected override Task OnDisappearingAnimationBeginAsync() => Content.FadeTo(1, 250, Easing.Linear);

        /// <summary>
        /// Recomputes every size property from the allocated width on each layout pass. Each
        /// assignment raises a change notification for all properties.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
                base.OnSizeAllocated(width, height);
                // Handle sizing for tablets
                ScreenWidth = width;
                ScreenHeight = height;
                // Stores the width truncated to an int, e.g. 411.4 becomes 411.
                Settings.svSYS_FontOpcDisplyWidth = (int)width;

                // The font sizes depend on the size of the device: smaller devices get smaller fonts.

                if (width <= 450)                   // ,= Phone
                {
                    // Widths up to 450 add only 1 to every font size.
                    FontOpcDifBy = 1;
                }
                else if (width > 450 && width < 700)            // = 800-320 Phone 1-2
                {
                    // e.g. width 600 gives 600/70 = 8.57, truncated to 8. Just above 450 the value
                    // jumps, e.g. 451 gives 6.
                    FontOpcDifBy = (int)(width / (70));
                }
                else if (width >= 700 && width < 900)            //       768 = 1024-256 , // = Small tablet
                {
                    // e.g. width 800 gives 800/60 = 13.
                    FontOpcDifBy = (int)(width / 60);
                }
                else if (width >= 900)               //        >  900 = Large tablet
                {
                    // e.g. width 1000 gives 1000/50 = 20.
                    FontOpcDifBy = (int)(width / 50);
                }
                // Each size is a base value plus the user's font setting plus the width step. For
                // width 600 and a user setting of 2, FontOpcSmall is 14 + 2 + 8 = 24 and
                // FontOpcLarge is 22 + 2 + 8 = 32.
                FontOpcMicroCapSz = 7 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
                // This size stays at 11 whatever the width or user setting.
                FontOpcUsrNamSiz = 11;
                // Integer division halves the step without the user setting, e.g. a step of 13
                // gives 10 + 6 = 16.
                FontOpcMicroCap = 10 + FontOpcDifBy / 2;
                if (width <= 500)                   // ,= Phone
                {
                    // The spacing values below keep fixed sizes up to width 500. Above that they
                    // scale with width, e.g. width 800 gives FontOpcX5X 8, FontOpcX2X 3 and
                    // FontOpcX3X 5.
                    FontOpcX5X = 5;
                }
                else if (width > 500)            // = 800-320 Phone 1-2
                {
                    FontOpcX5X = (int)(width / 100);
                }
                else { FontOpcX5X = 5; }

                if (width <= 500)                   // ,= Phone
                {
                    FontOpcX2X = 2;
                }
                else if (width > 500)            // = 800-320 Phone 1-2
                {
                    FontOpcX2X = (int)(width / 250);
                }
                else { FontOpcX2X = 2; }
                if (width <= 500)                   // ,= Phone
                {
                    FontOpcX3X = 3;
                }
                else if (width > 500)            // = 800-320 Phone 1-2
                {
                    FontOpcX3X = (int)(width / 150);
                }
                else { FontOpcX3X = 3; }

                if (width <= 500)                   // ,= Phone
                {
                    FontOpcX50X = 50;
                }
                else if (width > 500)            // = 800-320 Phone 1-2
                {
                    // e.g. width 800 gives 80. At 501 it gives 50, so the scaled value starts near
                    // the fixed one.
                    FontOpcX50X = (int)(width / 10);
                }
                else { FontOpcX50X = 50; }

                if (width <= 500)                   // ,= Phone
                {
                    FontOpcX10X = 10;
                }
                else if (width > 500)            // = 800-320 Phone 1-2
                {
                    FontOpcX10X = (int)(width / 50);
                }
                else { FontOpcX10X = 10; }

                if (width <= 500)                   // ,= Phone
                {
                    FontOpcX15X = 15;
                }
                else if (width > 500)            // = 800-320 Phone 1-2
                {
                    // e.g. width 800 gives 800/33 = 24.
                    FontOpcX15X = (int)(width / 33);
                }
                else { FontOpcX15X = 15; }
                if (width <= 500)                   // ,= Phone
                {
                    FontOpcX20X = 20;
                }
                else if (width > 500)            // = 800-320 Phone 1-2
                {
                    FontOpcX20X = (int)(width / 25);
                }
                else { FontOpcX20X = 20; }
                if (width <= 500)                   // ,= Phone
                {
                    FontOpcX25X = 25;
                }
                else if (width > 500)            // = 800-320 Phone 1-2
                {
                    FontOpcX25X = (int)(width / 20);
                }
                else { FontOpcX25X = 25; }
                if (width <= 500)                   // ,= Phone
                {
                    FontOpcX30X = 30;
                }
                else if (width > 500)            // = 800-320 Phone 1-2
                {
                    // e.g. width 501 gives 33, above the fixed 30 used up to 500.
                    FontOpcX30X = (int)(width / 15);
                }
                else { FontOpcX30X = 30; }
                if (ScreenWidth <= 500)                   // ,= Phone
                {
                    FontOpcX50X = 50;
                }
                else if (ScreenWidth > 500)            // = 800-320 Phone 1-2
                {
                    FontOpcX50X = (int)(ScreenWidth / 10);
                }
                else { FontOpcX50X = 50; }
                if (ScreenWidth <= 500)                   // ,= Phone
                {
                    FontOpcX100X = 100;
                }
                else if (ScreenWidth > 500)            // = 800-320 Phone 1-2
                {
                    // e.g. width 800 gives 160.
                    FontOpcX100X = (int)(ScreenWidth / 5);
                }
                else { FontOpcX100X = 100; }

                // Only update the stored size and orientation when the width or height has changed.
                if (width != SWidth || height != SHeight)
                {
                    // Stores the new size, so the orientation flag below changes only when the
                    // size actually differs from the last pass.
                    SWidth = width;
                    SHeight = height;
                    ScreenWidth = width;
                    ScreenHeight = height;
                    // HidLndScp is false in landscape (width greater than height) and true
                    // otherwise, a square size included.
                    if (width > height) { HidLndScp = false; } else { HidLndScp = true; }
                }
    }

        /// <summary>
        /// Every property setter in this class passes null to OnPropertyChanged, which tells
        /// bindings that all properties changed, so each assignment refreshes every binding on the
        /// page.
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
        public int FontOpcHeigh
        {
            get => _fontOpcHeigh;
            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged(null);
            }
        }
        /// <summary>
        /// The width step added to the font sizes. OnSizeAllocated sets it to 1 up to width 450,
        /// and to width/70, width/60 or width/50 above that.
        /// </summary>
        public int FontOpcDifBy
        {
            get => _fontOpcDifBy;
            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged(null);
            }
        }
        public int FontOpcUsrNamSiz
        {
            get => _fontOpcUsrNamSiz;
            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged(null);
            }
        }
        public int FontOpcMicroCapSz
        {
            get => _fontOpcMicroCapSz;
            set
            {
                _fontOpcMicroCapSz = value;
                OnPropertyChanged(null);
            }
        }
        public int FontOpcMicroCap
        {
            get => _fontOpcMicroCap;
            set
            {
                _fontOpcMicroCap = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcMicro
        {
            get => _fontOpcMicro;
            set
            {
                _fontOpcMicro = value;
                OnPropertyChanged(null);
            }
        }
        public int FontOpcSmall
        {
            get => _fontOpcSmall;
            set
            {
                _fontOpcSmall = value;
                OnPropertyChanged(null);
            }
        }
        public int FontOpcMedium
        {
            get => _fontOpcMedium;
            set
            {
                _fontOpcMedium = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcLarge
        {
            get => _fontOpcLarge;
            set
            {
                _fontOpcLarge = value;
                OnPropertyChanged(null);
            }
        }
        public int FontOpcTitle
        {
            get => _fontOpcTitle;
            set
            {
                _fontOpcTitle = value;
                OnPropertyChanged(null);
            }
        }
        /// <summary>
        /// Bound to show or hide content by orientation. It is recomputed only when the allocated
        /// size changes.
        /// </summary>
        public bool HidLndScp
        {
            get => hidLndScp;
            set
            {
                hidLndScp = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcX2X
        {
            get => _fontOpcX2X;
            set
            {
                _fontOpcX2X = value;
                OnPropertyChanged(null);
            }
        }
        public int FontOpcX3X
        {
            get => _fontOpcX3X;
            set
            {
                _fontOpcX3X = value;
                OnPropertyChanged(null);
            }
        }
        public int FontOpcX5X
        {
            get => _fontOpcX5X;
            set
            {
                _fontOpcX5X = value;
                OnPropertyChanged(null);
            }
        }
        public int FontOpcX10X
        {
            get => _fontOpcX10X;
            set
            {
                _fontOpcX10X = value;
                OnPropertyChanged(null);
            }
        }
        public int FontOpcX15X
        {
            get => _fontOpcX15X;
            set
            {
                _fontOpcX15X = value;
                OnPropertyChanged(null);
            }
        }
        public int FontOpcX20X
        {
            get => _fontOpcX20X;
            set
            {
                _fontOpcX20X = value;
                OnPropertyChanged(null);
            }
        }
        public int FontOpcX25X
        {
            get => _fontOpcX25X;
            set
            {
                _fontOpcX25X = value;
                OnPropertyChanged(null);
            }
        }
        public int FontOpcX30X
        {
            get => _fontOpcX30X;
            set
            {
                _fontOpcX30X = value;
                OnPropertyChanged(null);
            }
        }
        public int FontOpcX50X
        {
            get => _fontOpcX50X;
            set
            {
                _fontOpcX50X = value;
                OnPropertyChanged(null);
            }
        }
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
        /// Set to true while a save or delete request is running, and back to false on both the
        /// success and the error paths.
        /// </summary>
        public bool IsBusy
        {
            get => isBusy;
            set
            {
                isBusy = value;
                OnPropertyChanged(null);
            }
        }
        /// <summary>
        /// Reflects the stored record's INTX_D, read in OnAppearing.
        /// </summary>
        public bool IsDescOk
        {
            get => isDescOk;
            set
            {
                isDescOk = value;
                OnPropertyChanged(null);
            }
        }
        /// <summary>
        /// True only for user type 2. Only such a user gets the publish flag 5 from SavDo and the
        /// second confirmation in SendIcn_Clicked.
        /// </summary>
        public bool IsUsrPublisher
        {
            get => isUsrPublisher;
            set
            {
                isUsrPublisher = value;
                OnPropertyChanged(null);
            }
        }
        public int OpTxtLinkTyp
        {
            get => opTxtLinkTyp;
            set
            {
                opTxtLinkTyp = value;
                OnPropertyChanged(null);
            }
        }
        public int Op43vs1op5vt1
        {
            get => _op43vs1op5vt1;
            set
            {
                _op43vs1op5vt1 = value;
                OnPropertyChanged(null);
            }
        }
        public int UsrTypX
        {
            get => _usrTypX;
            set
            {
                _usrTypX = value;
                OnPropertyChanged(null);
            }
        }
        /// <summary>
        /// Derived once in the constructor from the user type and the Op43vs1op5vt1 key.
        /// </summary>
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
        /// The four from/to values are sent by SavDo as strD (FWOxRFGA), strE (TWOxRTGA), strF
        /// (FWOxRFGB) and strG (TWOxRTGB).
        /// </summary>
        public int FWOxRFGB
        {
            get => fWOxRFGB;
            set
            {
                fWOxRFGB = value;
                OnPropertyChanged(null);
            }
        }
        public int TWOxRTGB
        {
            get => tWOxRTGB;
            set
            {
                tWOxRTGB = value;
                OnPropertyChanged(null);
            }
        }
        public int FWOxRFGA
        {
            get => fWOxRFGA;
            set
            {
                fWOxRFGA = value;
                OnPropertyChanged(null);
            }
        }
        public int TWOxRTGA
        {
            get => tWOxRTGA;
            set
            {
                tWOxRTGA = value;
                OnPropertyChanged(null);
            }
        }
        /// <summary>
        /// Sent by SavDo as path segment strC, escaped like the other text parts.
        /// </summary>
        public string XFndX
        {
            get => xFNdX;
            set
            {
                xFNdX = value;
                OnPropertyChanged(null);
            }
        }

        /// <summary>
        /// Keeps EntDescTyp equal to the picker index, since SavDo reads intC from that text.
        /// </summary>
        private void slcDescTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // This is for the forms - subType of form
                EntDescTyp.Text = slcDescTyp.SelectedIndex.ToString(); 
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Requires Internet access and all three text fields filled, then sends operation 205 with
        /// every form value as a path segment. Empty fields are checked in order: subject,
        /// statement, source. Only the first empty one is reported and focused, and nothing is
        /// sent.
        /// </summary>
        public async void SavDo()
        {
                    // Check for Internet first
                    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                    {
                        if (TPgNotXBy.Text == "" || TPgNotXBy.Text == null)
                        {
                            await DisplayAlert("خطأ", "لا يجب ترك الحقل فارغا .. حدد موضوع البحث كي يسهل الرجوع اليه", "موافق");
                            TPgNotXBy.Focus();
                        }
                        else if (TPgNotX.Text == "" || TPgNotX.Text == null)
                        {
                            await DisplayAlert("خطأ", "لا يجب ترك الحقل فارغا .. اكتب بيان البحث ", "موافق");
                            TPgNotX.Focus();
                        }
                        else if (entFilBy.Text == "" || entFilBy.Text == null)
                        {
                            await DisplayAlert("خطأ", "لا يجب ترك الحقل فارغا .. حدد مصدر البحث ", "موافق");
                            entFilBy.Focus();
                        }
                        else
                        
                        {
                            try
                            {
                                // Marks the page busy until the reply or the error is handled.
                                IsBusy = true;                           // This will activate the disabled fucntion.

                                // 1- Prepare The data -- anything put by string must be checked for special 
                                // 2- Let the item in database 
                                xOpX = 205;

                                // Convert.ToInt32 throws on non-numeric entry text. That lands in
                                // the catch below and shows the general save error.
                                intA = Convert.ToInt32(entAccNo.Text);
                                intB = Convert.ToInt32(entFilNo.Text);
                                intC = Convert.ToInt32(EntDescTyp.Text);
                                strA = Uri.EscapeDataString(TPgNotXBy.Text);

                                // Line breaks in the statement are replaced by spaces before
                                // escaping, and the cleaned text is written back into the field.
                                TPgNotX.Text = TPgNotX.Text.Replace(Environment.NewLine, " ");
                                strB = Uri.EscapeDataString(TPgNotX.Text);

                                string strx = "";
                                // In the source text, "/" and "?" are swapped for fixed tokens
                                // before escaping, so the text sent carries the tokens in their
                                // place. The subject and statement are only escaped.
                                strx = entFilBy.Text.Replace("/", "_:-:_");
                                strNotX = Uri.EscapeDataString(strx.Replace("?", "-:_:-"));
                                intD = XgrpA;
                                intE = 1;
                                // intF is 5 only when a type-2 user picked public. Everyone else,
                                // including a non-publisher who picked public, sends 0, while intC
                                // still carries the picker choice.
                                if (UsrTypX == 2 && slcDescTyp.SelectedIndex == 1) { intF = 5; }                  // If the writer is the publisher and he want to publish
                                else { intF = 0; }
                                intG = XgrpB;
                                strD = FWOxRFGA.ToString();
                                strE = TWOxRTGA.ToString();
                                strF = FWOxRFGB.ToString();
                                strG = TWOxRTGB.ToString();
                                strC = Uri.EscapeDataString(XFndX);

                                // Every value is a fixed position in the path, so the order of
                                // parts must match the server route. strC is escaped like the
                                // other text parts.
                                string uri2 = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno + "/" + xOpX + "/" + anaStep + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/"
                                                                  + intE + "/" + intF + "/" + intG + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/"
                                                                  + strG  + "/" + strNotX  + "/" + datA  + "/" + datB;

                                // The reply must be a whole number. A positive number is the
                                // search's number, kept so that the page saves, publishes or
                                // deletes that same search next. Text that is not a number throws
                                // and is shown as the general save error.
                                int result = Convert.ToInt32(await httpClient.GetStringAsync(uri2));
                                // Zero or a negative reply keeps the popup open and shows a
                                // not-saved notice.
                                if (result > 0)
                                {
                                    // The returned number and the subject are stored in Settings
                                    // before the popup closes.
                                    Settings.svDF_SrchFilNo = result;
                                    Settings.svDF_SrchFilNam = TPgNotXBy.Text;
                                    await DisplayAlert("إشعار", "تم الحفظ", "موافق");
                                    await PopupNavigation.Instance.PopAsync(true);
                                }
                                else
                                {
                                    await DisplayAlert("إشعار", "لم يتم الحفظ ", "موافق");
                                }
                                // Clears the busy flag after either reply case.
                                IsBusy = false;
                            }
                            catch (Exception) 
                            {
                                // Any exception, whether from a network failure, a non-numeric
                                // reply or an entry that will not parse, ends here with one
                                // general error.
                                IsBusy = false;
                                await DisplayAlert("خطأ", "لم يتم الحفظ ... ربما أنك أدخلت رموز وعلامات لايقبلها السيرفر .. أو حاول مرة أخرى فربما أن الاتصال لم يتم  ", "موافق");
                            }
                        }
                    }
                    // Else if no Internet -- no internet
                    else
                    {
                        await DisplayAlert("خطأ", "لايتوفر اتصال بالانترنت", "موافق");
                    }
        }

        /// <summary>
        /// Plays a press animation, then saves. Public saves need one confirmation, and a second
        /// one for a type-2 user.
        /// </summary>
        async void SendIcn_Clicked(System.Object sender, System.EventArgs e)
        {
            await SendIcn.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(500);
            await SendIcn.ScaleTo(1, 100, Easing.CubicIn);
            // Private (index 0) saves without asking.
            if (slcDescTyp.SelectedIndex == 0) 
            {
                        // SavDo is async void, so this handler does not wait for it. The save
                        // carries on after the handler returns.
                        SavDo();
            }
            else if (await DisplayAlert("تنبيه", "هل أنت متأكد من صحة المعلومة وتريد نشر الملاحظة..؟", "نعم", "لا"))
            {
                        // Only a type-2 user gets this second confirmation. Declining either
                        // dialog sends nothing.
                        if (UsrTypX == 2) 
                        {
                            if (await DisplayAlert("تأكيد", "تم تعيينك كناشر , وقمت بتحديد النشر = عام للجميع ... فهل أنت متأكد من صحة البحث وتريد نشره للجميع بمجرد الموافقة على الحفظ..؟", "نعم", "لا"))
                            {
                                SavDo();
                            }
                        }
                        else {
                             SavDo();
                        }
            }
        }

        /// <summary>
        /// Back button: plays the press animation, then closes the popup, ignoring any failure to
        /// pop.
        /// </summary>
        async void ImageButton_Clicked(System.Object sender, System.EventArgs e)
        {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(250);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);
            try { await PopupNavigation.Instance.PopAsync(true); } catch (Exception) { }
        }

        
        /// <summary>
        /// After one warning confirmation and an Internet check, sends operation 45 for this
        /// account and file number. The reply is read as an integer.
        /// </summary>
        async void SendDel_Clicked(System.Object sender, System.EventArgs e)
        {
            await SendDel.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await SendDel.ScaleTo(1, 100, Easing.CubicIn);
            if (await DisplayAlert("تحذير", "هل تريد حذف البحث ... لا يمكنك التراجع .. فهل تريد فعلا حذف البحث نهائياً..؟", "نعم", "لا"))
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    try
                    {
                        IsBusy = true;                           // This will activate the disabled fucntion.

                        // 1- Prepare The data -- anything put by string must be checked for special 
                        // 2- Let the item in database 
                        xOpX = 45;

                        // Only the account and file number are read fresh. The other URL segments
                        // keep the values they held before this request.
                        intA = Convert.ToInt32(entAccNo.Text);
                        intB = Convert.ToInt32(entFilNo.Text);

                        // Same route and segment order as the save request, so the server tells
                        // the two apart by xOpX.
                        string uri2 = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno + "/" + xOpX + "/" + anaStep + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/"
                                                          + intE + "/" + intF + "/" + intG + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/"
                                                          + strG + "/" + strNotX + "/" + datA + "/" + datB;

                        // A positive reply counts as deleted. A non-numeric reply throws and shows
                        // the connection error below.
                        if (Convert.ToInt32(await httpClient.GetStringAsync(uri2)) > 0)
                        {
                            // Clears the current search number and name in Settings, since that
                            // search no longer exists.
                            Settings.svDF_SrchFilNo = 0;
                            Settings.svDF_SrchFilNam = "";
                            await DisplayAlert("إشعار", "تم الحذف", "موافق");
                            // Sends "OnFileDeleted" before the pop. The pop then leads to
                            // OnDisappearing, which sends "OnFileCreated" as well.
                            MessagingCenter.Send((App)Application.Current, "OnFileDeleted");
                            await PopupNavigation.Instance.PopAsync(true);
                        }
                        else
                        {
                            await DisplayAlert("إشعار", "لم يتم استكمال الحذف ", "موافق");
                        }
                        IsBusy = false;
                    }
                    catch (Exception) 
                    {
                        IsBusy = false;
                        // Every failure here, a non-numeric reply included, shows the same
                        // connection message.
                        await DisplayAlert("خطأ", "لم يتم الاتصال ... حاول مرة أخرى ", "موافق");
                    }
                }
                // Else if no Internet -- no internet
                else
                {
                    await DisplayAlert("خطأ", "لايتوفر اتصال بالانترنت", "موافق");
                }
            }
        }
    }
}
