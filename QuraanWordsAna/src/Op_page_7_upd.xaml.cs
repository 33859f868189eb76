/*
 * Shows a popup that edits one stored record, made of a title, a body text and an optional third
 * text, identified by an account number and a record number. On appearing, it fills its fields
 * from the first item of a JSON list cached in settings. It saves (operation 19) or deletes
 * (operation 45) through a GET request to the SpQuraanABCSET endpoint, which carries every value
 * as an ordered path segment. The class-level scratch fields are filled just before each request
 * is built. Size changes recompute bindable font and spacing sizes, and every close sends
 * "OnFileCreated" through MessagingCenter.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Net;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using QuraanWordsAna.Models;
using System.Net.Mail;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_7_upd : PopupPage
    {

        public string uri { get; set; }
        /// <summary>
        /// A single client per popup instance, reused by both the save request and the delete
        /// request.
        /// </summary>
        private readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Read once when the popup is created, so later changes to the setting are not seen; it
        /// goes out as the segment right after the operation code.
        /// </summary>
        int anaStep = Helpers.Settings.svSYS_CurAnaStep;

        /// <summary>
        /// Operation code sent as the second segment after the school number: 19 in SavDo and 45 in
        /// SendDel_Clicked.
        /// </summary>
        int xOpX;
        /// <summary>
        /// Text segments default to "-" so that a segment not assigned before a request still has
        /// content; SavDo overwrites strD to strG with "0".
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
        /// Numeric segments default to 0. Nothing in this class assigns intG, so it is always sent
        /// as 0.
        /// </summary>
        int intA;
        int intB;
        int intC;
        int intD;
        int intE;
        int intF;
        int intG;
        /// <summary>
        /// Both are set from the same svSYS_DatSlct setting in the constructor and are sent as the
        /// last two segments.
        /// </summary>
        string datA = "";
        string datB = "";

        /// <summary>
        /// Last width and height for which orientation was evaluated; both start at 0, so the first
        /// allocation always runs the orientation step.
        /// </summary>
        double SWidth;
        double SHeight;

        /// <summary>
        /// The constructor puts acXno and filNo into entry fields as text, and the requests parse
        /// them back with Convert.ToInt32. filNam shows as the title until OnAppearing replaces it
        /// with cached data.
        /// </summary>
        public Op_page_7_upd(int acXno, int filNo, string filNam)
        {
            InitializeComponent();

            // Lets the XAML bind to the font, size and flag properties declared below on this same
            // object.
            BindingContext = this;
            // Index 0 is private and index 1 is public. EntDescTyp mirrors the selected index as
            // text, and SavDo sends that text as intC.
            List<string> ddBx3 = new List<string>();
            ddBx3.Add(" خاص - مرجعية خاصة بي");
            ddBx3.Add("عام - نشر للجميع");
            slcDescTyp.ItemsSource = ddBx3;
            slcDescTyp.SelectedIndex = 0;
            EntDescTyp.Text = "0";
            entAccNo.Text = acXno.ToString();
            TPgNotXBy.Text = filNam.ToString();
            entFilNo.Text = filNo.ToString();

            datA = Helpers.Settings.svSYS_DatSlct;
            datB = Helpers.Settings.svSYS_DatSlct;

            // Re-reads the same settings used by the property initializers; going through the
            // setters raises change notifications for the bindings.
            Op43vs1op5vt1 = Helpers.Settings.svSYS_op43vs1op5vt1;
            UsrTypX = Helpers.Settings.svSYS_UsrTyp;

            // Reference access is granted to any non-zero user type, or to type 0 when the flag
            // equals 1. For example, type 0 with flag 0 gives false.
            if (UsrTypX != 0)
            {
                UsrCanRef = true;
            }
            else if (Op43vs1op5vt1 == 1)
            {
                UsrCanRef = true;
            }
            else
            {
                UsrCanRef = false;
            }

            // Only user type 2 counts as publisher; SavDo and SendIcn_Clicked check the same value
            // directly.
            if (UsrTypX == 2)
            {
                IsUsrPublisher = true;
            }
            else
            {
                IsUsrPublisher = false;
            }

        }

        /// <summary>
        /// Uses only the first element of the cached list. If the setting does not hold a list with
        /// at least one item, or INTX_B or INTX_D is not numeric, the exception is swallowed.
        /// Values already assigned before the failure stay, and the rest keep their constructor
        /// values.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                var dataFavX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(
                    Helpers.Settings.svDF_ABC_21_Streem);

                // INTX_B drives both the picker index and the EntDescTyp text, so a stored 1
                // reopens the record as public.
                slcDescTyp.SelectedIndex = Convert.ToInt32(dataFavX[0].INTX_B);
                EntDescTyp.Text = dataFavX[0].INTX_B.ToString();

                // Any INTX_D value of 1 or more sets IsDescOk; 0 or a negative value clears it.
                if (Convert.ToInt32(dataFavX[0].INTX_D) >= 1)
                {
                    IsDescOk = true;
                }
                else
                {
                    IsDescOk = false;
                }

                // A stored "-" stands for an empty text and is shown as blank; SavDo turns an
                // empty third text back into "-" before sending.
                if (dataFavX[0].STRX_A == "-")
                {
                    TPgNotXBy.Text = "";
                }
                else
                {
                    TPgNotXBy.Text = dataFavX[0].STRX_A;
                }

                if (dataFavX[0].STRX_B == "-")
                {
                    TPgNotX.Text = "";
                }
                else
                {
                    TPgNotX.Text = dataFavX[0].STRX_B;
                }

                if (dataFavX[0].STRX_C == "-")
                {
                    entFilBy.Text = "";
                }
                else
                {
                    entFilBy.Text = dataFavX[0].STRX_C;
                }

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Runs on every close, whether the record was saved, deleted or the popup was dismissed,
        /// so subscribers are notified in each case.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Send((App)Application.Current, "OnFileCreated");

        }
        async void OnClose(object sender, EventArgs e)
        {
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }

        /// <summary>
        /// Instead of the base disappearing animation, it animates the content's opacity to 1.
        /// </summary>
        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return Content.FadeTo(1);
        }

        /// <summary>
        /// Font sizes add a width-based offset to fixed base sizes plus the user's size setting.
        /// For example, width 600 gives FontOpcDifBy = (int)(600/70) = 8; with a user size of 2,
        /// FontOpcSmall = 14 + 2 + 8 = 24.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            ScreenWidth = width;
            ScreenHeight = height;

            // Stores the width truncated to an integer, e.g. 600.9 becomes 600.
            Helpers.Settings.svSYS_FontOpcDisplyWidth = (int)width;

            //تثبر العرض السكرين على حجم الخط

            if (width <= 450)
            {
                // Widths up to 450 get a fixed offset of 1. Width 451 jumps to (int)(451/70) = 6,
                // width 700 gives 11 and width 900 gives 18.
                FontOpcDifBy = 3 - 2;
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

            FontOpcMicroCapSz = 7 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;

            // The user name size is fixed at 11. FontOpcMicroCap uses integer halving, so an
            // offset of 8 gives 10 + 4 = 14 and an offset of 1 gives 10.
            FontOpcUsrNamSiz = 9 + 2;
            FontOpcMicroCap = 10 + FontOpcDifBy / 2;

            //الاحجام المعتمدة للخانات الفارغة التي تتغير بتحرك المؤشرات
            if (width <= 500)
            {
                // Each spacing value keeps a fixed size up to width 500 and scales with width
                // above it. For width 1000: X5X = 10, X2X = 4, X3X = 6, X10X = 20, X50X = 100.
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
            // ScreenWidth was set to the same width above; for width 1000, FontOpcX100X = 200,
            // while at 500 or less it stays 100.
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




            // Orientation is only re-evaluated when the size actually changes. Width greater than
            // height hides nothing (HidLndScp false); a square or portrait size sets it true.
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

        #region PropertyChanged implementation

        #region Properties

        double _screenWidth;
        double _screenHeight;

        /// <summary>
        /// Every setter below calls OnPropertyChanged(null), which signals that all properties
        /// changed, so each assignment makes every binding re-read its value.
        /// </summary>
        public double ScreenWidth
        {
            get { return _screenWidth; }
            set { _screenWidth = value; OnPropertyChanged(null); }
        }

        public double ScreenHeight
        {
            get { return _screenHeight; }
            set { _screenHeight = value; OnPropertyChanged(null); }
        }

        int _fontOpcHeigh = 50;
        public int FontOpcHeigh
        {
            get { return _fontOpcHeigh; }
            set { _fontOpcHeigh = value; OnPropertyChanged(null); }
        }

        //الفرق عن الاحجام القياسية
        int _fontOpcDifBy = 50;
        /// <summary>
        /// Starts at 50 until the first size allocation replaces it with the width-based offset.
        /// </summary>
        public int FontOpcDifBy
        {
            get { return _fontOpcDifBy; }
            set { _fontOpcDifBy = value; OnPropertyChanged(null); }
        }

        int _fontOpcUsrNamSiz = 11;
        public int FontOpcUsrNamSiz
        {
            get { return _fontOpcUsrNamSiz; }
            set { _fontOpcUsrNamSiz = value; OnPropertyChanged(null); }
        }

        int _fontOpcMicroCapSz = 7;
        public int FontOpcMicroCapSz
        {
            get { return _fontOpcMicroCapSz; }
            set { _fontOpcMicroCapSz = value; OnPropertyChanged(null); }
        }

        int _fontOpcMicroCap = 9;
        public int FontOpcMicroCap
        {
            get { return _fontOpcMicroCap; }
            set { _fontOpcMicroCap = value; OnPropertyChanged(null); }
        }

        int _fontOpcMicro = 11;
        public int FontOpcMicro
        {
            get { return _fontOpcMicro; }
            set { _fontOpcMicro = value; OnPropertyChanged(null); }
        }

        int _fontOpcSmall = 14;
        public int FontOpcSmall
        {
            get { return _fontOpcSmall; }
            set { _fontOpcSmall = value; OnPropertyChanged(null); }
        }

        int _fontOpcMedium = 17;
        public int FontOpcMedium
        {
            get { return _fontOpcMedium; }
            set { _fontOpcMedium = value; OnPropertyChanged(null); }
        }

        int _fontOpcLarge = 22;
        public int FontOpcLarge
        {
            get { return _fontOpcLarge; }
            set { _fontOpcLarge = value; OnPropertyChanged(null); }
        }

        int _fontOpcTitle = 25;
        public int FontOpcTitle
        {
            get { return _fontOpcTitle; }
            set { _fontOpcTitle = value; OnPropertyChanged(null); }
        }

        bool hidLndScp = true;
        public bool HidLndScp
        {
            get { return hidLndScp; }
            set { hidLndScp = value; OnPropertyChanged(null); }
        }

        int _fontOpcX2X = 2;
        public int FontOpcX2X
        {
            get { return _fontOpcX2X; }
            set { _fontOpcX2X = value; OnPropertyChanged(null); }
        }

        int _fontOpcX3X = 3;
        public int FontOpcX3X
        {
            get { return _fontOpcX3X; }
            set { _fontOpcX3X = value; OnPropertyChanged(null); }
        }

        int _fontOpcX5X = 5;
        public int FontOpcX5X
        {
            get { return _fontOpcX5X; }
            set { _fontOpcX5X = value; OnPropertyChanged(null); }
        }

        int _fontOpcX10X = 10;
        public int FontOpcX10X
        {
            get { return _fontOpcX10X; }
            set { _fontOpcX10X = value; OnPropertyChanged(null); }
        }

        int _fontOpcX15X = 15;
        public int FontOpcX15X
        {
            get { return _fontOpcX15X; }
            set { _fontOpcX15X = value; OnPropertyChanged(null); }
        }

        int _fontOpcX20X = 20;
        public int FontOpcX20X
        {
            get { return _fontOpcX20X; }
            set { _fontOpcX20X = value; OnPropertyChanged(null); }
        }

        int _fontOpcX25X = 25;
        public int FontOpcX25X
        {
            get { return _fontOpcX25X; }
            set { _fontOpcX25X = value; OnPropertyChanged(null); }
        }

        int _fontOpcX30X = 30;
        public int FontOpcX30X
        {
            get { return _fontOpcX30X; }
            set { _fontOpcX30X = value; OnPropertyChanged(null); }
        }

        int _fontOpcX50X = 50;
        public int FontOpcX50X
        {
            get { return _fontOpcX50X; }
            set { _fontOpcX50X = value; OnPropertyChanged(null); }
        }

        int _fontOpcX100X = 100;
        public int FontOpcX100X
        {
            get { return _fontOpcX100X; }
            set { _fontOpcX100X = value; OnPropertyChanged(null); }
        }

        //bool - حالة النظام
        bool isBusy;
        /// <summary>
        /// Set true while a save or delete request is in progress and cleared after its outcome
        /// alert.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value; OnPropertyChanged(null); }
        }

        bool isDescOk;
        public bool IsDescOk
        {
            get { return isDescOk; }
            set { isDescOk = value; OnPropertyChanged(null); }
        }

        bool isUsrPublisher;
        public bool IsUsrPublisher
        {
            get { return isUsrPublisher; }
            set { isUsrPublisher = value; OnPropertyChanged(null); }
        }

        int opTxtLinkTyp;
        public int OpTxtLinkTyp
        {
            get { return opTxtLinkTyp; }
            set { opTxtLinkTyp = value; OnPropertyChanged(null); }
        }

        /// <summary>
        /// Initialized from settings and assigned again from the same settings in the constructor.
        /// </summary>
        int _op43vs1op5vt1 = Helpers.Settings.svSYS_op43vs1op5vt1;
        public int Op43vs1op5vt1
        {
            get { return _op43vs1op5vt1; }
            set { _op43vs1op5vt1 = value; OnPropertyChanged(null); }
        }

        int _usrTypX = Helpers.Settings.svSYS_UsrTyp;
        public int UsrTypX
        {
            get { return _usrTypX; }
            set { _usrTypX = value; OnPropertyChanged(null); }
        }

        private bool _usrCanRef;
        public bool UsrCanRef
        {
            get { return _usrCanRef; }
            set { _usrCanRef = value; OnPropertyChanged(null); }
        }
        #endregion

        #endregion

        /// <summary>
        /// Keeps EntDescTyp equal to the picker index, so SavDo sends 0 for private and 1 for
        /// public as intC.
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
        /// Needs internet access first; with no access, only an alert is shown. The title and body
        /// must be non-empty, and focus returns to the first empty one. An empty third text is
        /// replaced rather than rejected. On success the popup closes; on failure it stays open for
        /// another try.
        /// </summary>
        public async void SavDo()
        {

            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                if (TPgNotXBy.Text == "" || TPgNotXBy.Text == null)
                {
                    await DisplayAlert("خطأ", "لا يجب ترك الحقل فارغا .. حدد موضوع البحث كي يسهل الرجوع اليه", "موافق");
                    TPgNotXBy.Focus();
                    return;
                }
                else if (TPgNotX.Text == "" || TPgNotX.Text == null)
                {
                    await DisplayAlert("خطأ", "لا يجب ترك الحقل فارغا .. اكتب بيان البحث ", "موافق");
                    TPgNotX.Focus();
                    return;
                }
                else if (entFilBy.Text == "" || entFilBy.Text == null)
                {
                    // Gives the segment content, and OnAppearing later shows "-" as blank.
                    entFilBy.Text = "-";
                }

                try
                {
                    IsBusy = true;


                    xOpX = 19;
                    // A non-numeric entry makes Convert.ToInt32 throw; the catch below reports it
                    // as a failed save.
                    intA = Convert.ToInt32(entAccNo.Text);
                    intB = Convert.ToInt32(entFilNo.Text);
                    intC = Convert.ToInt32(EntDescTyp.Text);
                    strA = TPgNotXBy.Text;

                    //إزالة فواصل سطور النص نص لدخولها في البarameter لايقبل الخدمة فواصل السطور ولكن يقبل الفراغ
                    TPgNotX.Text = TPgNotX.Text.Replace(Environment.NewLine, " ");
                    strB = TPgNotX.Text;

                    // Replaces "/" and "?" with marker sequences before escaping. For example,
                    // "a/b?" becomes "a_:-:_b-:_:-".
                    string strX3x = "";
                    strX3x = entFilBy.Text;
                    strX3x = strX3x.Replace("/", "_:-:_");
                    strC = strX3x.Replace("?", "-:_:-");

                    intD = 0;
                    intE = 0;
                    // intF is 5 only when a type 2 user picks index 1 (public); every other case
                    // sends 0.
                    if (UsrTypX == 2)
                    {
                        if (slcDescTyp.SelectedIndex == 1)
                        {
                            intF = 5;
                        }
                        else
                        {
                            intF = 0;
                        }
                    }
                    else
                    {
                        intF = 0;
                    }

                    strD = "0";
                    strE = "0";
                    strF = "0";
                    strG = "0";

                    // Every value travels as a path segment of one GET request, in a fixed order
                    // the service reads by position, so no segment may be empty or hold a slash or
                    // question mark; the text fields are replaced above and escaped here for that
                    // reason.
                    string apix = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + intF + "/" + intG + "/" + Uri.EscapeDataString(strA) + "/" + Uri.EscapeDataString(strB) + "/" + Uri.EscapeDataString(strC) + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;
                    // The response body must parse as an integer. A positive value means saved;
                    // "0" or a negative value shows the not-saved alert and keeps the popup open.
                    // A non-numeric body throws into the catch.
                    var responseAddFavX = await httpClient.GetStringAsync(apix);

                    if (Convert.ToInt32(responseAddFavX) > 0)
                    {
                        // Remembers the saved title in settings before the popup closes.
                        Helpers.Settings.svDF_SrchFilNam = TPgNotXBy.Text;
                        await DisplayAlert("إشعار", "تم الحفظ", "موافق");
                        await PopupNavigation.Instance.PopAsync();
                    }
                    else
                    {
                        await DisplayAlert("إشعار", "لم يتم الحفظ ", "موافق");
                    }
                    IsBusy = false;
                }
                catch (Exception)
                {
                    IsBusy = false;
                    // One generic message covers every exception here, whether from the network,
                    // number parsing or the response.
                    await DisplayAlert("خطأ", "لم يتم الحفظ ... ربما أنك أدخلت رموز وعلامات لايقبلها السيرفر .. أو حاول مرة أخرى فربما أن الاتصال لم يتم  ", "موافق");
                    return;
                }
            }
            else
            {
                await DisplayAlert("خطأ", "لايتوفر اتصال بالانترنت", "موافق");
            }

        }
        /// <summary>
        /// Index 0 saves at once. Index 1 asks for one confirmation, and a type 2 user is asked a
        /// second time. Declining at either step sends nothing. SavDo is async void, so the call
        /// returns at its first await and this try only covers the animation and the dialogs.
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
                    SavDo();
                }
                else
                {
                    if (await DisplayAlert("تنبيه", "هل أنت متأكد من صحة المعلومة وتريد نشر الملاحظة..؟", "نعم", "لا") == true)
                    {
                        if (UsrTypX == 2)
                        {
                            //أسئلة أمنية للناشر المساعد قبل النشر للجامعة
                            if (await DisplayAlert("تأكيد", "تم تعيينك كناشر , وقمت بتحديد النشر = عام للجميع ... فهل أنت متأكد من صحة البحث وتريد نشره للجميع بمجرد الموافقة على الحفظ..؟", "نعم", "لا") == true)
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
        /// Animates the back arrow, then closes the popup; any exception from PopAsync is
        /// swallowed.
        /// </summary>
        private async void ImageButton_Clicked(object sender, EventArgs e)
        {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(250);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);
            try
            {
                await PopupNavigation.Instance.PopAsync();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Deletion runs only after the warning is confirmed and internet access is available. Only
        /// intA and intB are refreshed from the entries.
        /// </summary>
        private async void SendDel_Clicked(object sender, EventArgs e)
        {
            await SendDel.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await SendDel.ScaleTo(1, 100, Easing.CubicIn);

            if (await DisplayAlert("تحذير", "هل تريد حذف البحث ... لا يمكنك التراجع .. فهل تريد فعلا حذف البحث نهائياً..؟", "نعم", "لا") == true)
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    try
                    {
                        IsBusy = true;

                        xOpX = 45;

                        intA = Convert.ToInt32(entAccNo.Text);
                        intB = Convert.ToInt32(entFilNo.Text);

                        // Apart from the operation code and intA and intB, each segment carries
                        // whatever an earlier save attempt in this popup left in the shared
                        // fields. If none ran, the defaults "-" and 0 are sent.
                        string apix = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + intF + "/" + intG + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;
                        var responseAddFavX = await httpClient.GetStringAsync(apix);

                        // Uses the same contract as saving: a positive integer body means the
                        // record was deleted.
                        if (Convert.ToInt32(responseAddFavX) > 0)
                        {
                            // Clears the remembered record number and title so nothing still
                            // points at the deleted record.
                            Helpers.Settings.svDF_SrchFilNo = 0;
                            Helpers.Settings.svDF_SrchFilNam = "";

                            await DisplayAlert("إشعار", "تم الحذف", "موافق");
                            // Sent before the popup closes; OnDisappearing then also sends
                            // "OnFileCreated", so subscribers receive both messages in that order.
                            MessagingCenter.Send((App)Application.Current, "OnFileDeleted");
                            await PopupNavigation.Instance.PopAsync();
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
                        // Any exception, including a non-numeric account or record number or
                        // response, gets this retry message and leaves the popup open.
                        await DisplayAlert("خطأ", "لم يتم الاتصال ... حاول مرة أخرى ", "موافق");
                        return;
                    }
                }
                else
                {
                    await DisplayAlert("خطأ", "لايتوفر اتصال بالانترنت", "موافق");
                }
            }
        }
    }
}
