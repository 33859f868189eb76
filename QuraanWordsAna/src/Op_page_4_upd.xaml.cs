/*
 * Popup page that edits one saved search entry and saves it to, or deletes it from, a web backend
 * through a single GET endpoint whose arguments are all path segments. The constructor fills the
 * form from its arguments and stored settings, and decides from the user type whether the user may
 * publish. OnAppearing then overwrites the form with the first record of a JSON list cached in
 * Settings. SendIcn_Clicked confirms and calls SavDo, which validates, encodes and sends operation
 * 19; SendDel_Clicked sends operation 45. OnSizeAllocated rescales the font and spacing properties
 * that the XAML binds to, and closing the page broadcasts "OnFileCreated".
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmHelpers;
using Xamarin.Essentials;
using QuraanWordsAna.Helpers;
using System.Net.Http;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Newtonsoft.Json;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_4_upd : Rg.Plugins.Popup.Pages.PopupPage
    {
        public string uri { get; set; }

        /// <summary>
        /// One client per page instance, shared by the save and delete requests.
        /// </summary>
        private readonly System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient();
        /// <summary>
        /// Read from Settings once, when the page is created, and sent as the third path segment of
        /// every request.
        /// </summary>
        private int anaStep = Helpers.Settings.svSYS_CurAnaStep;
        /// <summary>
        /// Request arguments; "-" is the value any string segment carries if nothing overwrites it.
        /// strG and strNotX are sent as part of the URL, and strNotX keeps "-" because nothing here
        /// assigns it.
        /// </summary>
        private string strA = "-", strB = "-", strC = "-", strD = "-", strE = "-", strF = "-";
        private string strG = "-", strNotX = "-";
        /// <summary>
        /// Numeric request arguments. intG is never assigned, so it always goes out as 0.
        /// </summary>
        private int intA, intB, intC, intD, intE, intF, intG;
        /// <summary>
        /// Both are set to the same stored date selection in the constructor and form the last two
        /// URL segments unescaped.
        /// </summary>
        private string datA = "", datB = "";
        /// <summary>
        /// Operation code placed in the request path: 19 for save, 45 for delete.
        /// </summary>
        private int xOpX;
        /// <summary>
        /// Last size seen by OnSizeAllocated, used to detect an actual size change before
        /// recomputing orientation.
        /// </summary>
        private double SWidth, SHeight;
        private double _screenWidth;
        private double _screenHeight;

        private int _fontOpcHeigh = 50;
        /// <summary>
        /// Starting value only; the first OnSizeAllocated replaces it with a value between 1 and
        /// width/50.
        /// </summary>
        private int _fontOpcDifBy = 50;

        /// <summary>
        /// Defaults shown before the first layout pass; OnSizeAllocated overwrites all of these
        /// except FontOpcTitle.
        /// </summary>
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
        /// Spacing values for widths up to 500; wider screens get width-proportional values in
        /// OnSizeAllocated.
        /// </summary>
        private int _fontOpcX2X = 2, _fontOpcX3X = 3, _fontOpcX5X = 5, _fontOpcX10X = 10, _fontOpcX15X = 15;
        private int _fontOpcX20X = 20, _fontOpcX25X = 25, _fontOpcX30X = 30, _fontOpcX50X = 50, _fontOpcX100X = 100;

        #region


        private bool isBusy;
        private bool isDescOk;
        private bool isUsrPublisher;
        private int opTxtLinkTyp;
        private bool _usrCanRef;
        private int fWOxRFGB;
        private int tWOxRTGB;
        private int fWOxRFGA;
        private int tWOxRTGA;
        /// <summary>
        /// Both start from Settings and are read again in the constructor before they decide
        /// UsrCanRef and IsUsrPublisher.
        /// </summary>
        private int _op43vs1op5vt1 = QuraanWordsAna.Helpers.Settings.svSYS_op43vs1op5vt1;
        private int _usrTypX = QuraanWordsAna.Helpers.Settings.svSYS_UsrTyp;


        #endregion


        /// <summary>
        /// GAF/GAT and GBF/GBT are two from-to pairs that are stored unchanged and later sent as
        /// strD to strG of the save request.
        /// </summary>
        public Op_page_4_upd(int acXno, int filNo, string filNam, int GAF, int GAT, int GBF, int GBT)
        {
            InitializeComponent();
            // The page is its own binding source, so the property setters below raise change
            // notifications straight to the XAML.
            BindingContext = this;

            this.FWOxRFGA = GAF;
            this.TWOxRTGA = GAT;

            this.FWOxRFGB = GBF;
            this.TWOxRTGB = GBT;

            // Picker order matters: index 0 is private and index 1 is public, and SavDo and
            // SendIcn_Clicked test those index values.
            List<string> lstDescTyp = new List<string>();
            lstDescTyp.Add(" خاص - مرجعية خاصة بي"); //0
            lstDescTyp.Add("عام - نشر للجميع"); //1

            slcDescTyp.ItemsSource = lstDescTyp;
            slcDescTyp.SelectedIndex = 0;

            // Hidden mirror of the picker index as text; SavDo parses this into intC, so it must
            // always hold an integer.
            EntDescTyp.Text = "0";

            entAccNo.Text = acXno.ToString(); ///intA ...شجرة الألفاظ
            TPgNotXBy.Text = filNam.ToString();

            entFilNo.Text = filNo.ToString();

            // Both dates come from the same setting, so datA equals datB in every request.
            datA = QuraanWordsAna.Helpers.Settings.svSYS_DatSlct;
            datB = QuraanWordsAna.Helpers.Settings.svSYS_DatSlct;

            Op43vs1op5vt1 = QuraanWordsAna.Helpers.Settings.svSYS_op43vs1op5vt1;
            UsrTypX = QuraanWordsAna.Helpers.Settings.svSYS_UsrTyp;

            // Any nonzero user type may reference; type 0 may reference only when Op43vs1op5vt1 is
            // 1, as the Arabic comment below says this means all users.
            if (UsrTypX != 0)
            {
                UsrCanRef = true;
            }
            else
            {
                if (Op43vs1op5vt1 == 1) //جميع المستخدمين
                {
                    UsrCanRef = true;
                }
                else
                {
                    UsrCanRef = false;
                }
            }

            // Only user type 2 is a publisher; SavDo and SendIcn_Clicked use the same value 2 to
            // allow public publishing and to ask for extra confirmation.
            if (UsrTypX == 2)
            {
                IsUsrPublisher = true;
            }
            else
            {
                IsUsrPublisher = false;
            }

        }


        #region

        /// <summary>
        /// Runs after the constructor, so the cached record overrides the file name and the default
        /// private picker choice that were set there.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                // Only the first element of the deserialised list is used. If deserialising or
                // indexing throws, the empty catch keeps the constructor's values.
                var dataArr = JsonConvert.DeserializeObject<List<Models.sp_MobApp_ABC_Get>>(Helpers.Settings.svDF_ABC_21_Streem);

                // Setting SelectedIndex raises slcDescTyp_SelectedIndexChanged, which already
                // writes EntDescTyp, and the next line writes the same value again from the
                // record.
                slcDescTyp.SelectedIndex = Convert.ToInt32(dataArr[0].INTX_B);
                EntDescTyp.Text = dataArr[0].INTX_B.ToString();

                // Any INTX_D of 1 or more sets IsDescOk, for example 3 gives true and 0 gives
                // false.
                if (Convert.ToInt32(dataArr[0].INTX_D) >= 1)
                {
                    IsDescOk = true;
                }
                else
                {
                    IsDescOk = false;
                }

                // "-" is the stored placeholder for an empty field, so it is shown as an empty box
                // instead of a dash.
                if (dataArr[0].STRX_A == "-")
                { TPgNotXBy.Text = ""; }
                else
                { TPgNotXBy.Text = dataArr[0].STRX_A; }

                if (dataArr[0].STRX_B == "-")
                { TPgNotX.Text = ""; }
                else
                { TPgNotX.Text = dataArr[0].STRX_B; }

                if (dataArr[0].STRX_C == "-")
                { entFilBy.Text = ""; }
                else
                { entFilBy.Text = dataArr[0].STRX_C; }
            }
            catch (Exception)
            {
            }


        }


        /// <summary>
        /// The message is sent on every close, after a save, a delete or a plain back, so listeners
        /// refresh whatever happened.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Send<App>((App)Application.Current, "OnFileCreated");
        }


        /// <summary>
        /// Closes the top popup with animation.
        /// </summary>
        async void OnClose(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Animates opacity to 1 rather than 0, so the content stays fully visible while the popup
        /// closes.
        /// </summary>
        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return Content.FadeTo(1); ;
        }


        /// <summary>
        /// Can run many times, on rotation or resize, and recomputes every bound size from the new
        /// width each time.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            ScreenWidth = width;
            ScreenHeight = height;

            // Shares the rounded width through Settings for other pages.
            Helpers.Settings.svSYS_FontOpcDisplyWidth = ((int)(width));

            // Width step: up to 450 gives 1, below 700 gives width/70, below 900 gives width/60,
            // and from 900 width/50. For example, 600 gives 8, 800 gives 13 and 1000 gives 20
            // after integer truncation.
            if (width <= 450) { FontOpcDifBy = 1; }
            else if (width > 450 && width < 700) { FontOpcDifBy = ((int)(width / 70)); }
            else if (width >= 700 && width < 900) { FontOpcDifBy = ((int)(width / 60)); }
            else if (width >= 900) { FontOpcDifBy = ((int)(width / 50)); }

            // Each font size is its base value plus the user's own stored size offset plus the
            // width step. At width 800 with an offset of 0, FontOpcSmall is 14 + 0 + 13 = 27.
            FontOpcMicroCapSz = 7 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcUsrNamSiz = 11;
            // Uses half the step with integer division and no user offset; at width 800 this gives
            // 10 + 6 = 16.
            FontOpcMicroCap = 10 + (FontOpcDifBy / 2);

            // Spacing values keep their defaults up to width 500 and scale above it. At width 800:
            // X5X 8, X2X 3, X3X 5, X10X 16, X15X 24, X20X 32, X25X 40, X30X 53, X50X 80, X100X
            // 160.
            if (width <= 500) { FontOpcX5X = 5; }
            else if (width > 500) { FontOpcX5X = ((int)(width / 100)); }
            else { FontOpcX5X = 5; }

            if (width <= 500) { FontOpcX2X = 2; }
            else if (width > 500) { FontOpcX2X = ((int)(width / 250)); }
            else { FontOpcX2X = 2; }

            if (width <= 500) { FontOpcX3X = 3; }
            else if (width > 500) { FontOpcX3X = ((int)(width / 150)); }
            else { FontOpcX3X = 3; }

            if (width <= 500) { FontOpcX50X = 50; }
            else if (width > 500) { FontOpcX50X = ((int)(width / 10)); }
            else { FontOpcX50X = 50; }

            if (width <= 500) { FontOpcX10X = 10; }
            else if (width > 500) { FontOpcX10X = ((int)(width / 50)); }
            else { FontOpcX10X = 10; }

            if (width <= 500) { FontOpcX15X = 15; }
            else if (width > 500) { FontOpcX15X = ((int)(width / 33)); }
            else { FontOpcX15X = 15; }

            if (width <= 500) { FontOpcX20X = 20; }
            else if (width > 500) { FontOpcX20X = ((int)(width / 25)); }
            else { FontOpcX20X = 20; }

            if (width <= 500) { FontOpcX25X = 25; }
            else if (width > 500) { FontOpcX25X = ((int)(width / 20)); }
            else { FontOpcX25X = 25; }

            if (width <= 500) { FontOpcX30X = 30; }
            else if (width > 500) { FontOpcX30X = ((int)(width / 15)); }
            else { FontOpcX30X = 30; }

            // Repeats the X50X rule with ScreenWidth, which was set from the same width above, so
            // the result does not change.
            if (ScreenWidth <= 500) { FontOpcX50X = 50; }
            else if (ScreenWidth > 500) { FontOpcX50X = ((int)(ScreenWidth / 10)); }
            else { FontOpcX50X = 50; }

            if (ScreenWidth <= 500) { FontOpcX100X = 100; }
            else if (ScreenWidth > 500) { FontOpcX100X = ((int)(ScreenWidth / 5)); }
            else { FontOpcX100X = 100; }

            // Orientation is recomputed only when the size really changed from the last call.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;

                ScreenWidth = width;
                ScreenHeight = height;

                // Landscape, where width is greater than height, sets HidLndScp to false; portrait
                // or square sets it to true.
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
        /// Screen size properties notify bindings on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public double ScreenWidth
        {
            get { return _screenWidth; }
            set { _screenWidth = value; OnPropertyChanged(); }
        }
        public double ScreenHeight
        { get { return _screenHeight; } set { _screenHeight = value; OnPropertyChanged(); } }



        public int FontOpcHeigh
        { get { return _fontOpcHeigh; } set { _fontOpcHeigh = value; OnPropertyChanged(); } }

        /// <summary>
        /// Font and spacing properties below all notify bindings on each set, so the XAML sizes
        /// follow every OnSizeAllocated pass.
        /// </summary>
        public int FontOpcDifBy
        { get { return _fontOpcDifBy; } set { _fontOpcDifBy = value; OnPropertyChanged(); } }

        public int FontOpcUsrNamSiz
        { get { return _fontOpcUsrNamSiz; } set { _fontOpcUsrNamSiz = value; OnPropertyChanged(); } }

        public int FontOpcMicroCapSz
        { get { return _fontOpcMicroCapSz; } set { _fontOpcMicroCapSz = value; OnPropertyChanged(); } }
        public int FontOpcMicroCap
        { get { return _fontOpcMicroCap; } set { _fontOpcMicroCap = value; OnPropertyChanged(); } }
        public int FontOpcMicro
        { get { return _fontOpcMicro; } set { _fontOpcMicro = value; OnPropertyChanged(); } }
        public int FontOpcSmall
        { get { return _fontOpcSmall; } set { _fontOpcSmall = value; OnPropertyChanged(); } }
        public int FontOpcMedium
        { get { return _fontOpcMedium; } set { _fontOpcMedium = value; OnPropertyChanged(); } }
        public int FontOpcLarge
        { get { return _fontOpcLarge; } set { _fontOpcLarge = value; OnPropertyChanged(); } }
        public int FontOpcTitle
        { get { return _fontOpcTitle; } set { _fontOpcTitle = value; OnPropertyChanged(); } }
        public bool HidLndScp { get { return hidLndScp; } set { hidLndScp = value; OnPropertyChanged(); } }



        public int FontOpcX2X
        { get { return _fontOpcX2X; } set { _fontOpcX2X = value; OnPropertyChanged(); } }
        public int FontOpcX3X
        { get { return _fontOpcX3X; } set { _fontOpcX3X = value; OnPropertyChanged(); } }
        public int FontOpcX5X
        { get { return _fontOpcX5X; } set { _fontOpcX5X = value; OnPropertyChanged(); } }
        public int FontOpcX10X
        { get { return _fontOpcX10X; } set { _fontOpcX10X = value; OnPropertyChanged(); } }
        public int FontOpcX15X
        { get { return _fontOpcX15X; } set { _fontOpcX15X = value; OnPropertyChanged(); } }
        public int FontOpcX20X
        { get { return _fontOpcX20X; } set { _fontOpcX20X = value; OnPropertyChanged(); } }
        public int FontOpcX25X
        { get { return _fontOpcX25X; } set { _fontOpcX25X = value; OnPropertyChanged(); } }
        public int FontOpcX30X
        { get { return _fontOpcX30X; } set { _fontOpcX30X = value; OnPropertyChanged(); } }
        public int FontOpcX50X
        { get { return _fontOpcX50X; } set { _fontOpcX50X = value; OnPropertyChanged(); } }
        public int FontOpcX100X
        { get { return _fontOpcX100X; } set { _fontOpcX100X = value; OnPropertyChanged(); } }


        /// <summary>
        /// True only while a save or delete request is running, and reset in both the success and
        /// failure paths.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value; OnPropertyChanged("IsBusy"); }
        }


        /// <summary>
        /// Set only from INTX_D of the cached record in OnAppearing.
        /// </summary>
        public bool IsDescOk
        {
            get { return isDescOk; }
            set { isDescOk = value; OnPropertyChanged("IsDescOk"); }
        }

        /// <summary>
        /// True only for user type 2.
        /// </summary>
        public bool IsUsrPublisher
        {
            get { return isUsrPublisher; }
            set { isUsrPublisher = value; OnPropertyChanged("IsUsrPublisher"); }
        }


        public int OpTxtLinkTyp
        {
            get { return opTxtLinkTyp; }
            set { opTxtLinkTyp = value; OnPropertyChanged("OpTxtLinkTyp"); }
        }

        /// <summary>
        /// Together with UsrTypX, decides UsrCanRef in the constructor.
        /// </summary>
        public int Op43vs1op5vt1
        {
            get { return _op43vs1op5vt1; }
            set { _op43vs1op5vt1 = value; OnPropertyChanged(); }
        }


        public int UsrTypX
        {
            get { return _usrTypX; }
            set { _usrTypX = value; OnPropertyChanged("UsrTypX"); }
        }


        /// <summary>
        /// Computed once in the constructor, so later changes to UsrTypX or Op43vs1op5vt1 do not
        /// update it.
        /// </summary>
        public bool UsrCanRef
        {
            get { return _usrCanRef; }
            set { _usrCanRef = value; OnPropertyChanged("UsrCanRef"); }
        }

        /// <summary>
        /// From GBF and GBT; sent as strF and strG of the save request.
        /// </summary>
        public int FWOxRFGB
        {
            get { return fWOxRFGB; }
            set { fWOxRFGB = value; OnPropertyChanged(); }
        }

        public int TWOxRTGB
        {
            get { return tWOxRTGB; }
            set { tWOxRTGB = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// From GAF and GAT; sent as strD and strE of the save request.
        /// </summary>
        public int FWOxRFGA
        {
            get { return fWOxRFGA; }
            set { fWOxRFGA = value; OnPropertyChanged(); }
        }

        public int TWOxRTGA
        {
            get { return tWOxRTGA; }
            set { tWOxRTGA = value; OnPropertyChanged(); }
        }




        #endregion



        #region

        /// <summary>
        /// Keeps EntDescTyp equal to the picker index, 0 or 1, which SavDo later parses as intC.
        /// </summary>
        private void slcDescTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                EntDescTyp.Text = slcDescTyp.SelectedIndex.ToString();
            }
            catch (Exception)
            { }
        }


        /// <summary>
        /// Save path: needs internet, then three non-empty fields checked in order, then one GET
        /// whose numeric reply above 0 means success. It is async void, so callers cannot await it
        /// or see its exceptions, and only the catch below reports failures.
        /// </summary>
        public async void SavDo()
        {
            // With no internet nothing is validated or sent; an alert is the only outcome.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                // Only the first empty field is reported and focused: subject, then body, then
                // source.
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
                        // Everything from parsing to the request sits inside the try, so a
                        // non-numeric hidden field, a failed request or a non-numeric reply all
                        // end in the same failure alert.
                        IsBusy = true;
                        xOpX = 19;
                        intA = System.Convert.ToInt32(entAccNo.Text);
                        intB = System.Convert.ToInt32(entFilNo.Text);
                        intC = System.Convert.ToInt32(EntDescTyp.Text);

                        // Each user string is escaped so that spaces and reserved characters stay
                        // inside one path segment.
                        strA = Uri.EscapeDataString(TPgNotXBy.Text);

                        // Line breaks in the body are written back into the editor as spaces
                        // before escaping, so the user sees the changed text.
                        TPgNotX.Text = TPgNotX.Text.Replace(System.Environment.NewLine, " ");

                        strB = Uri.EscapeDataString(TPgNotX.Text);

                        // Slash and question mark in the source are replaced by marker sequences
                        // before escaping, so neither character reaches the path even in encoded
                        // form.
                        string stxA = entFilBy.Text.Replace("/", "_:-:_");
                        strC = Uri.EscapeDataString(stxA.Replace("?", "-:_:-"));

                        intD = 0;
                        intE = 1;
                        // Publish flag: intF is 5 only when a publisher (type 2) chose public
                        // (index 1); every other combination sends 0.
                        if (UsrTypX == 2 && slcDescTyp.SelectedIndex == 1)
                        {
                            intF = 5;
                        }
                        else
                        {
                            intF = 0;
                        }

                        // The two from-to pairs go as text segments in the order GA from, GA to,
                        // GB from, GB to.
                        strD = FWOxRFGA.ToString();
                        strE = TWOxRTGA.ToString();
                        strF = FWOxRFGB.ToString();
                        strG = TWOxRTGB.ToString();

                        // Path layout after the endpoint name is 20 segments: SchoXno, operation,
                        // anaStep, intA to intG, strA to strG, strNotX, datA, datB. The server
                        // sees only position, so this order must match between save and delete.
                        string uri = (App.AzureBackendUrl + "/api/SpQuraanABCSET/" +
                            App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/" + intA.ToString() + "/" + intB.ToString()
                       + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString()
                       + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX
                       + "/" + datA + "/" + datB);
                        // The reply body must be an integer; anything else throws into the catch.
                        int intXA = Convert.ToInt32(await httpClient.GetStringAsync(uri));

                        // On success the subject becomes the stored search name before the popup
                        // closes; a reply of 0 or less leaves the form open for another try.
                        if (intXA > 0)
                        {
                            Helpers.Settings.svDF_SrchFilNam = TPgNotXBy.Text;
                            await DisplayAlert("إشعار", "تم الحفظ", "موافق");
                            await PopupNavigation.Instance.PopAsync(true);
                        }
                        else
                        {
                            await DisplayAlert("إشعار", "لم يتم الحفظ ", "موافق");
                        }

                        IsBusy = false;
                    }
                    catch (Exception)
                    {
                        // Reached when parsing, the request or reading the reply fails; the alert
                        // suggests unsupported characters or a failed connection.
                        IsBusy = false;
                        await DisplayAlert("خطأ", "لم يتم الحفظ ... ربما أنك أدخلت رموز وعلامات لايقبلها السيرفر .. أو حاول مرة أخرى فربما أن الاتصال لم يتم  ", "موافق");

                    }
                }
            }
            else
            {
                // Alert that no internet connection is available.
                await DisplayAlert("خطأ", "لايتوفر اتصال بالانترنت", "موافق");

            }

        }


        /// <summary>
        /// Private entries save at once. Public entries need one confirmation, and publishers a
        /// second one, before SavDo runs. SavDo is not awaited, so this handler finishes while the
        /// save continues.
        /// </summary>
        private async void SendIcn_Clicked(object sender, EventArgs e)
        {
            // Grow-and-shrink press animation, with a 500 ms pause; it finishes before any dialog
            // appears.
            await SendIcn.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(500);
            await SendIcn.ScaleTo(1, 100, Easing.CubicIn);

            // Index 0 is the private choice.
            if (slcDescTyp.SelectedIndex == 0)
            {
                SavDo();
            }
            else
            {
                // Declining either confirmation ends the handler without saving.
                bool answer = await DisplayAlert("تنبيه", "هل أنت متأكد من صحة المعلومة وتريد نشر الملاحظة..؟", "نعم", "لا");
                if (answer)
                {
                    // Only publishers get the second warning, because their public save is sent
                    // with intF 5.
                    if (UsrTypX == 2)
                    {
                        bool answers = await DisplayAlert("تأكيد", "تم تعيينك كناشر , وقمت بتحديد النشر = عام للجميع ... فهل أنت متأكد من صحة البحث وتريد نشره للجميع بمجرد الموافقة على الحفظ..؟", "نعم", "لا");
                        if (answers)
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


        /// <summary>
        /// Back button: animates, then closes the popup; any exception from closing is swallowed.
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
        /// Delete path: confirm first, then check internet, then send operation 45 for the current
        /// account and file numbers.
        /// </summary>
        private async void SendDel_Clicked(object sender, EventArgs e)
        {
            await SendDel.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await SendDel.ScaleTo(1, 100, Easing.CubicIn);

            // The warning says the deletion cannot be undone; answering no ends the handler.
            bool answer = await DisplayAlert("تحذير", "هل تريد حذف البحث ... لا يمكنك التراجع .. فهل تريد فعلا حذف البحث نهائياً..؟", "نعم", "لا");
            if (answer)
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    try
                    {
                        IsBusy = true;
                        // Only the operation, account and file numbers are refreshed here. The
                        // other segments carry whatever the fields hold, which are their initial
                        // values unless a save ran earlier on this page.
                        xOpX = 45;
                        intA = System.Convert.ToInt32(entAccNo.Text);
                        intB = System.Convert.ToInt32(entFilNo.Text);

                        // Same 20-segment layout as the save request, so the server can tell the
                        // two apart only by the operation code.
                        string uri = (App.AzureBackendUrl + "/api/SpQuraanABCSET/" +
                            App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/" + intA.ToString() + "/" + intB.ToString()
                       + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString()
                       + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX
                       + "/" + datA + "/" + datB);
                        int intXA = Convert.ToInt32(await httpClient.GetStringAsync(uri));

                        // On success the stored search number and name are cleared, so nothing
                        // still points at the deleted entry.
                        if (intXA > 0)
                        {
                            Helpers.Settings.svDF_SrchFilNo = 0;
                            Helpers.Settings.svDF_SrchFilNam = "";
                            await DisplayAlert("إشعار", "تم الحذف", "موافق");
                            // "OnFileDeleted" is sent before the popup closes, and closing then
                            // also sends "OnFileCreated" from OnDisappearing.
                            MessagingCenter.Send<App>((App)Application.Current, "OnFileDeleted");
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
                        // Any failure while parsing, sending or reading the reply ends here with a
                        // connection alert, and IsBusy is reset.
                        await DisplayAlert("خطأ", "لم يتم الاتصال ... حاول مرة أخرى ", "موافق");

                    }
                }
                else
                {
                    // Alert that no internet connection is available.
                    await DisplayAlert("خطأ", "لايتوفر اتصال بالانترنت", "موافق");

                }
            }
        }



        #endregion


    }
}
