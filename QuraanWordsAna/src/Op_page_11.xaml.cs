/*
 * Shows a page that changes the account type of a user record on the backend and then adds that
 * type's default operations. When the account field is completed, a GET to the SpAdABCGet endpoint
 * loads the record into the name, address, password and type controls, but refuses records whose
 * type is above 1. The send button validates the entries and issues two GETs to SpQuraanABCSET,
 * operation 15 and then 16, each answered by an integer that picks the message shown. Request
 * parameters live in fields shared by these calls. OnSizeAllocated derives font and spacing sizes
 * from the page width and exposes them as change-notifying properties bound from the page itself,
 * while connectivity events fade a label in or out between OnAppearing and OnDisappearing.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Xamarin.Essentials;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using System.Collections.Generic;
using System.Linq;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_11 : ContentPage
    {
        /// <summary>
        /// A single client is kept for the page and reused by every request below.
        /// </summary>
        readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// Page key sent in the guide URL and passed to the info page.
        /// </summary>
        public string PGnAM = "Op_page_11";
        public int UsrTypX = Settings.svSYS_UsrTyp;
        /// <summary>
        /// Read once when the page is built, so a later change to the setting does not reach
        /// requests from this instance; every backend URL below carries it.
        /// </summary>
        readonly int anaStep = Settings.svSYS_CurAnaStep;
        /// <summary>
        /// Operation code placed in the URL: 15 and 16 for the two update calls, 24 for the lookup.
        /// </summary>
        int xOpX;
        /// <summary>
        /// Numeric parameters shared by all request builders. Only intA, intB and intC are written
        /// by the handlers, and the lookup sends whatever intB and intC the last send left behind;
        /// nothing here assigns intD to intG, so they go out as 0.
        /// </summary>
        int intA;
        int intB;
        int intC;
        int intD;
        int intE;
        int intF;
        int intG;
        /// <summary>
        /// Text parameters default to "-"; strA and strB are URL-escaped when sent, while strC to
        /// strG and strNotX are appended as they are.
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
        /// Both dates are filled from the same setting in the constructor and appended to the URLs
        /// unescaped.
        /// </summary>
        string datA = "";
        string datB = "";
        /// <summary>
        /// Last size handled by the orientation block of OnSizeAllocated, so that block reacts only
        /// when the size actually changes.
        /// </summary>
        private double SWidth;
        private double SHeight;
        private double _screenWidth;
        private double _screenHeight;
        /// <summary>
        /// Starting values used until the first OnSizeAllocated replaces most of them; FontOpcHeigh
        /// and FontOpcTitle are never recomputed there and keep these values.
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
        /// <summary>
        /// True while the page is portrait (height at least equal to width), false in landscape.
        /// </summary>
        private bool hidLndScp = true;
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
        private string _pgCurStreem = "";
        private string _pgShwNam = Settings.svDF_OpraTYPNamShW;
        private bool isBusy;
        private bool isTypNotUsr;
        private bool shwPerAc;
        /// <summary>
        /// Binding the page to itself lets XAML bindings read the Font* and flag properties
        /// declared further down.
        /// </summary>
        public Op_page_11()
        {
            InitializeComponent();
            BindingContext = this;
            xUsrNam.Text = QuraanWordsAna.Helpers.Settings.svSYS_CurAnaStepNam;
            PgShwNam = QuraanWordsAna.Helpers.Settings.svDF_OpraTYPNamShW;
            datA = QuraanWordsAna.Helpers.Settings.svSYS_DatSlct;
            datB = QuraanWordsAna.Helpers.Settings.svSYS_DatSlct;
            // Starts with an empty account field, so SendIcn_Clicked stops at its first check
            // until an account is entered.
            entPerAcc.Text = "";
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // The picker's types come from a JSON list cached in Settings; any failure in this
                // block is swallowed, leaving the picker unfilled and the type text untouched.
                List<sp_MobApp_ABC_Get> usInfoLst = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_XTyp10x5_Streem);

                // Only types with INTX_A of at most 1 are offered, in ascending order, which is
                // what lets entPerAcc_Completed select an entry by using the type value as its
                // index.
                slcUsrTypXTrgt.ItemsSource = usInfoLst.Where(x => x.INTX_A <= 1)
                                     .OrderBy(x => x.INTX_A)
                                     .ToList();




                // "0" marks that no type has been picked; SendIcn_Clicked refuses to send while
                // the text is "0", and this runs on every appearance, so returning to the page
                // resets it.
                EntUsrTypXTrgt.Text = "0";
            }
            catch (Exception) { }

            // Subscribing here and unsubscribing in OnDisappearing keeps the handler attached only
            // while the page is shown and avoids duplicate subscriptions across repeated
            // appearances.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        protected override void OnDisappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            base.OnDisappearing();
        }




        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height); //must be called

            ScreenWidth = width;
            ScreenHeight = height;

            // Publishes the width, truncated to int, through Settings.
            Settings.svSYS_FontOpcDisplyWidth = (int)width;

            #region Font Size
            // FontOpcDifBy grows with width in bands: up to 450 it is 1, then width/70, width/60
            // and width/50 truncated; e.g. 600 gives 8, 800 gives 13, 1000 gives 20. A NaN width
            // matches no band and keeps the previous value.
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


            // Each text size is a base plus the user's font offset from Settings plus the width
            // step; with offset 0 and width 600, FontOpcSmall = 14 + 0 + 8 = 22.
            FontOpcMicroCapSz = 7 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcUsrNamSiz = 11;
            // The caption size uses half the width step with integer division and ignores the user
            // offset: width 600 gives 10 + 8/2 = 14, width 450 gives 10 + 1/2 = 10.
            FontOpcMicroCap = 10 + FontOpcDifBy / 2;



            // Each spacing value below keeps a fixed number up to width 500 and then scales with
            // width, truncated to int; the final else is reached only for a NaN width. At width
            // 1000, FontOpcX5X becomes 10.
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


            // width/250 truncated: 600 gives 2, 1000 gives 4, so the value stays continuous just
            // past 500.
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

            // width/150 truncated: 1000 gives 6.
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

            // width/10: 1000 gives 100.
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

            // width/50: 1000 gives 20.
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

            // width/33 truncated: 1000 gives 30.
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

            // width/25: 1000 gives 40.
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

            // width/20: 1000 gives 50.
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

            // width/15 truncated: 1000 gives 66.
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

            // ScreenWidth/5: 1000 gives 200; up to 500 it stays 100.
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

            #endregion


            // The orientation work runs only when the size differs from the last one handled;
            // SWidth and SHeight start at 0, so the first nonzero size always passes.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;
                ScreenWidth = width;
                ScreenHeight = height;

                // Landscape when wider than tall, e.g. 800×400 gives the caption the smaller
                // FontOpcMicroCap and clears HidLndScp; a square size counts as portrait.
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




        /// <summary>
        /// Each property below stores its field and raises PropertyChanged with its own name so
        /// bindings against the page refresh; the string must match the property name exactly or
        /// the bound views will not update.
        /// </summary>
        public double ScreenWidth
        {
            get { return _screenWidth; }
            set
            {
                _screenWidth = value;
                OnPropertyChanged("ScreenWidth");
            }
        }
        public double ScreenHeight
        {
            get { return _screenHeight; }
            set
            {
                _screenHeight = value;
                OnPropertyChanged("ScreenHeight");
            }
        }



        public int FontOpcHeigh
        {
            get { return _fontOpcHeigh; }
            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged("FontOpcHeigh");
            }
        }
        public int FontOpcDifBy
        {
            get { return _fontOpcDifBy; }
            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged("FontOpcDifBy");
            }
        }

        public int FontOpcUsrNamSiz
        {
            get { return _fontOpcUsrNamSiz; }
            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged("FontOpcUsrNamSiz");
            }
        }
        public int FontOpcMicroCapSz
        {
            get { return _fontOpcMicroCapSz; }
            set
            {
                _fontOpcMicroCapSz = value;
                OnPropertyChanged("FontOpcMicroCapSz");
            }
        }
        public int FontOpcMicroCap
        {
            get { return _fontOpcMicroCap; }
            set
            {
                _fontOpcMicroCap = value;
                OnPropertyChanged("FontOpcMicroCap");
            }
        }
        public int FontOpcMicro
        {
            get { return _fontOpcMicro; }
            set
            {
                _fontOpcMicro = value;
                OnPropertyChanged("FontOpcMicro");
            }
        }
        public int FontOpcSmall
        {
            get { return _fontOpcSmall; }
            set
            {
                _fontOpcSmall = value;
                OnPropertyChanged("FontOpcSmall");
            }
        }
        public int FontOpcMedium
        {
            get { return _fontOpcMedium; }
            set
            {
                _fontOpcMedium = value;
                OnPropertyChanged("FontOpcMedium");
            }
        }
        public int FontOpcLarge
        {
            get { return _fontOpcLarge; }
            set
            {
                _fontOpcLarge = value;
                OnPropertyChanged("FontOpcLarge");
            }
        }
        public int FontOpcTitle
        {
            get { return _fontOpcTitle; }
            set
            {
                _fontOpcTitle = value;
                OnPropertyChanged("FontOpcTitle");
            }
        }

        public bool HidLndScp
        {
            get { return hidLndScp; }
            set
            {
                hidLndScp = value;
                OnPropertyChanged("HidLndScp");
            }
        }

        public int FontOpcX2X
        {
            get { return _fontOpcX2X; }
            set
            {
                _fontOpcX2X = value;
                OnPropertyChanged("FontOpcX2X");
            }
        }
        public int FontOpcX3X
        {
            get { return _fontOpcX3X; }
            set
            {
                _fontOpcX3X = value;
                OnPropertyChanged("FontOpcX3X");
            }
        }
        public int FontOpcX5X
        {
            get { return _fontOpcX5X; }
            set
            {
                _fontOpcX5X = value;
                OnPropertyChanged("FontOpcX5X");
            }
        }
        public int FontOpcX10X
        {
            get { return _fontOpcX10X; }
            set
            {
                _fontOpcX10X = value;
                OnPropertyChanged("FontOpcX10X");
            }
        }
        public int FontOpcX15X
        {
            get { return _fontOpcX15X; }
            set
            {
                _fontOpcX15X = value;
                OnPropertyChanged("FontOpcX15X");
            }
        }
        public int FontOpcX20X
        {
            get { return _fontOpcX20X; }
            set
            {
                _fontOpcX20X = value;
                OnPropertyChanged("FontOpcX20X");
            }
        }
        public int FontOpcX25X
        {
            get { return _fontOpcX25X; }
            set
            {
                _fontOpcX25X = value;
                OnPropertyChanged("FontOpcX25X");
            }
        }
        public int FontOpcX30X
        {
            get { return _fontOpcX30X; }
            set
            {
                _fontOpcX30X = value;
                OnPropertyChanged("FontOpcX30X");
            }
        }
        public int FontOpcX50X
        {
            get { return _fontOpcX50X; }
            set
            {
                _fontOpcX50X = value;
                OnPropertyChanged("FontOpcX50X");
            }
        }
        public int FontOpcX100X
        {
            get { return _fontOpcX100X; }
            set
            {
                _fontOpcX100X = value;
                OnPropertyChanged("FontOpcX100X");
            }
        }

        public string PgCurStreem
        {
            get { return _pgCurStreem; }
            set
            {
                _pgCurStreem = value;
                OnPropertyChanged("PgCurStreem");
            }
        }
        public string PgShwNam
        {
            get { return _pgShwNam; }
            set
            {
                _pgShwNam = value;
                OnPropertyChanged("PgShwNam");
            }
        }
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }
        public bool IsTypNotUsr
        {
            get { return isTypNotUsr; }
            set
            {
                isTypNotUsr = value;
                OnPropertyChanged("IsTypNotUsr");
            }
        }
        public bool ShwPerAc
        {
            get { return shwPerAc; }
            set
            {
                shwPerAc = value;
                OnPropertyChanged("ShwPerAc");
            }
        }




        /// <summary>
        /// Fades the label out over 250 ms when internet access is reported and back in otherwise.
        /// The empty ContinueWith adds no work, and exceptions are swallowed because an async void
        /// handler has no caller to receive them.
        /// </summary>
        private async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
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
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Scales the arrow up and back as click feedback before closing this modal page; a failure
        /// to pop is ignored.
        /// </summary>
        private async void arr2back_Clicked(object sender, EventArgs e)
        {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);
            try
            {
                await Navigation.PopModalAsync();
            }
            catch (Exception)
            {
            }
        }






        /// <summary>
        /// Fetches the usage guide for App.GuideSys and this page key, stores the text in
        /// Settings.svDF_AppUseGuideStreem, then opens AAPageInfo modally with the key and display
        /// name; without internet only an alert is shown.
        /// </summary>
        private async void PgInfo_Clicked(object sender, EventArgs e)
        {
            await PgInfo.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await PgInfo.ScaleTo(1, 100, Easing.CubicIn);

            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    IsBusy = true;
                    Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAppUseGuide/" + App.GuideSys.ToString() + "/" + PGnAM);
                    IsBusy = false;
                    await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam));
                }
                catch (Exception)
                {
                    // A failed request or navigation only clears the busy flag; no message is
                    // shown.
                    IsBusy = false;
                }
            }
            else
            {
                IsBusy = false;
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
            }
        }


        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }


        /// <summary>
        /// Validates the form, then sends two updates for the account in order: operation 15
        /// changes its type and operation 16 adds default operations for that type. Each answer is
        /// parsed as an integer and a value above zero counts as success.
        /// </summary>
        private async void SendIcn_Clicked(object sender, EventArgs e)
        {
            await SendIcn.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await SendIcn.ScaleTo(1, 100, Easing.CubicIn);



            // Checks run in order and stop at the first empty field, showing an alert and focusing
            // that field; the type check rejects both "0", set by OnAppearing before any pick, and
            // "".
            if (entPerAcc.Text == "" || entPerAcc.Text == null)
            {
                await DisplayAlert("تنبيه", "لم تقم بتحديد الحساب", "موافق");
                entPerAcc.Focus();
            }
            else if (EntUsrTypXTrgt.Text == "0" || EntUsrTypXTrgt.Text == "")
            {
                await DisplayAlert("تنبيه", "لم تقم بتغيير نوع الحساب .. حيث يتم منح كلمة المرور فقط لنوع باحث", "موافق");
                slcUsrTypXTrgt.Focus();
            }
            else if (entPerNam.Text == "" || entPerNam.Text == null)
            {
                await DisplayAlert("تنبيه", "لم تقم بتعيين اسم الحساب", "موافق");
                entPerNam.Focus();
            }
            else if (entPerAdd.Text == "" || entPerAdd.Text == null)
            {
                await DisplayAlert("تنبيه", "لم تقم بكتابة بيان او عنوان يمكن الرجوع اليه والبحث عنه عند الحاجة", "موافق");
                entPerAdd.Focus();
            }
            else if (entPerPass.Text == "" || entPerPass.Text == null)
            {
                // The alert asks the user to type the account number as the password when no new
                // one is wanted, so an empty password never reaches the request.
                await DisplayAlert("تنبيه", "لايمكن ترك كلمة المرور فارغة .. اكتب نفس رقم الحساب إذا لم تكن تريد تعيين كلمة مرور جديدة", "موافق");
                entPerPass.Focus();
            }
            else
            {
                try
                {
                    xOpX = 15;
                    // Convert.ToInt32 throws on non-numeric account, type or password text, which
                    // jumps to the catch and its generic alert before any request is made.
                    intA = Convert.ToInt32(entPerAcc.Text);
                    intB = Convert.ToInt32(EntUsrTypXTrgt.Text);
                    if (entPerNam.Text == "" || entPerNam.Text == null)
                    {
                        strA = "-";
                    }
                    else
                    {
                        strA = entPerNam.Text;
                    }
                    if (entPerAdd.Text == "" || entPerAdd.Text == null)
                    {
                        strB = "-";
                    }
                    else
                    {
                        strB = entPerAdd.Text;
                    }
                    // intC carries the password as a number; the account-number fallback applies
                    // only if the text were empty.
                    if (entPerPass.Text == "" || entPerPass.Text == null)
                    {
                        intC = Convert.ToInt32(entPerAcc.Text);
                    }
                    else
                    {
                        intC = Convert.ToInt32(entPerPass.Text);
                    }
                    IsBusy = true;
                    // Segment order: SchoXno, operation, anaStep, account, type, password, intD to
                    // intG, escaped name and address, strC to strG, strNotX, datA, datB. Only strA
                    // and strB are escaped, so the other text segments must not contain "/" or
                    // other reserved characters.
                    string serviceUrl =
                        App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/"
                            + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/"
                                    + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() + "/"
                                        + intG.ToString() + "/" + Uri.EscapeDataString(strA) + "/" + Uri.EscapeDataString(strB) + "/"
                                            + strC + "/" + strD + "/" + strE + "/"
                                                + strF + "/" + strG + "/" + strNotX + "/"
                                                    + datA + "/" + datB;
                                                    
                    IsBusy = true;
                    string ansTXT = await httpClient.GetStringAsync(serviceUrl);
                    IsBusy = false;

                    // The backend answers with a bare integer; a non-numeric body throws into the
                    // catch.
                    if (Convert.ToInt32(ansTXT) > 0)
                    {
                        await DisplayAlert("إشعار", "تم تعديل النوع", "موافق");

                    }
                    else
                    {
                        await DisplayAlert("إشعار", "لم يتم تعديل النوع ", "موافق");
                    }

                    // The second call runs whatever the first answered, reusing intC, strA and
                    // strB from the first; only the operation code changes, and account and type
                    // are read again from the controls.
                    xOpX = 16;
                    intA = Convert.ToInt32(entPerAcc.Text);
                    intB = Convert.ToInt32(EntUsrTypXTrgt.Text);
                    IsBusy = true;
                    string serviceUrl2 =
                        App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/"
                            + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/"
                                    + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() + "/"
                                        + intG.ToString() + "/" + Uri.EscapeDataString(strA) + "/" + Uri.EscapeDataString(strB) + "/"
                                            + strC + "/" + strD + "/" + strE + "/"
                                                + strF + "/" + strG + "/" + strNotX + "/"
                                                    + datA + "/" + datB;

                    IsBusy = true;
                    string ansTXT2 = await httpClient.GetStringAsync(serviceUrl2);
                    IsBusy = false;

                    if (Convert.ToInt32(ansTXT2) > 0)
                    {
                        await DisplayAlert("إشعار", "تم اضافة العمليات الافتراضية حسب نوع الحساب", "موافق");

                    }
                    else
                    {
                        await DisplayAlert("إشعار", "لم يتم اضافة العمليات الافتراضية حسب نوع الحساب ", "موافق");
                    }


                }
                catch (Exception)
                {
                    IsBusy = false;
                    await DisplayAlert("تنبيه", "تعذر تنفيذ العملية .. تأكد من البيانات المدخلة والاتصال", "موافق");
                }
            }

        }


        /// <summary>
        /// Copies the chosen type's INTX_A into EntUsrTypXTrgt, which is what SendIcn_Clicked
        /// sends; when the selection is cleared, reading INTX_A throws and the catch leaves the
        /// text as it was. It also fires when entPerAcc_Completed sets SelectedIndex.
        /// </summary>
        private void slcUsrTypXTrgt_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                sp_MobApp_ABC_Get StrD = (sp_MobApp_ABC_Get)this.slcUsrTypXTrgt.SelectedItem;
                EntUsrTypXTrgt.Text = StrD.INTX_A.ToString();
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Looks up the account typed in entPerAcc with operation 24 and fills the form from the
        /// first returned row; non-numeric text, a failed request or an empty list all end in the
        /// silent catch.
        /// </summary>
        private async void entPerAcc_Completed(object sender, EventArgs e)
        {
            try
            {
                xOpX = 24;
                intA = Convert.ToInt32(entPerAcc.Text);
                IsBusy = true;
                // This endpoint uses its own segment order and puts anaStep last; intB and intC
                // carry whatever values earlier sends left in them.
                string serviceUrl =
                        App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/"
                            + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/"
                                    + intD.ToString() + "/" + intE.ToString() + "/"
                                            + Uri.EscapeDataString(strA) + "/" + Uri.EscapeDataString(strB) + "/"
                                            + strC + "/" + strD + "/" + strE + "/"
                                                + datA + "/" + datB + "/" + anaStep.ToString();

                string ansTXT = await httpClient.GetStringAsync(serviceUrl);
                IsBusy = false;
                List<sp_MobApp_ABC_Get> itemABCs = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ansTXT);

                // Rows whose INTX_C is above 1 are refused with an alert and the form is left
                // unchanged.
                if (Convert.ToInt32(itemABCs[0].INTX_C) > 1)
                {
                    await DisplayAlert("تنبيه", " لايمكن عرض او تعديل بيانات مستخدم غير الباحث  في هذه العملية", "ok");

                }
                else
                {

                    // "-" and null are both shown as an empty field.
                    if (itemABCs[0].STRX_A == "-" || itemABCs[0].STRX_A == null)
                    {
                        entPerNam.Text = "";
                    }
                    else
                    {
                        entPerNam.Text = itemABCs[0].STRX_A;
                    }

                    if (itemABCs[0].STRX_B == "-" || itemABCs[0].STRX_B == null)
                    {
                        entPerAdd.Text = "";
                    }
                    else
                    {
                        entPerAdd.Text = itemABCs[0].STRX_B;
                    }
                    // The stored numeric password INTX_D goes into the password field, so sending
                    // without editing it resends the same value.
                    entPerPass.Text = itemABCs[0].INTX_D.ToString();


                    // The type value doubles as the picker index, valid only while the picker list
                    // holds types 0 and 1 in that order; setting it also fires
                    // slcUsrTypXTrgt_SelectedIndexChanged, and the next line writes the same text
                    // again directly.
                    slcUsrTypXTrgt.SelectedIndex = Convert.ToInt32(itemABCs[0].INTX_C);
                    EntUsrTypXTrgt.Text = Convert.ToInt32(itemABCs[0].INTX_C).ToString();
                }




            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs the same lookup as entPerAcc_Completed but only on iOS, so leaving the field there
        /// loads the record as well; on other platforms this handler does nothing.
        /// </summary>
        async void entPerAcc_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                try
                {
                    xOpX = 24;
                    intA = Convert.ToInt32(entPerAcc.Text);
                    IsBusy = true;
                    string serviceUrl =
                        App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/"
                            + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/"
                                    + intD.ToString() + "/" + intE.ToString() + "/"
                                            + Uri.EscapeDataString(strA) + "/" + Uri.EscapeDataString(strB) + "/"
                                            + strC + "/" + strD + "/" + strE + "/"
                                                + datA + "/" + datB + "/" + anaStep.ToString();

                    string ansTXT = await httpClient.GetStringAsync(serviceUrl);
                    IsBusy = false;
                    List<sp_MobApp_ABC_Get> itemABCs = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ansTXT);

                    if (Convert.ToInt32(itemABCs[0].INTX_C) > 1)
                    {
                        await DisplayAlert("تنبيه", " لايمكن عرض او تعديل بيانات مستخدم غير الباحث  في هذه العملية", "ok");

                    }
                    else
                    {

                        if (itemABCs[0].STRX_A == "-" || itemABCs[0].STRX_A == null)
                        {
                            entPerNam.Text = "";
                        }
                        else
                        {
                            entPerNam.Text = itemABCs[0].STRX_A;
                        }

                        if (itemABCs[0].STRX_B == "-" || itemABCs[0].STRX_B == null)
                        {
                            entPerAdd.Text = "";
                        }
                        else
                        {
                            entPerAdd.Text = itemABCs[0].STRX_B;
                        }
                        entPerPass.Text = itemABCs[0].INTX_D.ToString();


                        slcUsrTypXTrgt.SelectedIndex = Convert.ToInt32(itemABCs[0].INTX_C);
                        EntUsrTypXTrgt.Text = Convert.ToInt32(itemABCs[0].INTX_C).ToString();
                    }




                }
                catch (Exception)
                {
                }
            }
        }


    }
}
