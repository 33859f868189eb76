/*
 * A Xamarin.Forms page that shows a list of operations, tracks connectivity, scales its font and
 * spacing values to the screen width, and checks the backend for pending messages and
 * questionnaires when it is built. The list comes from the JSON string in
 * Settings.svDF_AppUsrOpSStreem, sorted by INTX_A then INTX_B, and it is rebuilt on appearing and
 * after each real size change. OnSizeAllocated writes every size into a bindable property that
 * raises PropertyChanged, so the XAML can read the new values. The constructor starts GetMsgCnt
 * and then GetQuCnt without awaiting them. Both build their request URL from the same shared
 * fields, so each sets xOpX and intA just before building its own URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuraanWordsAna.Helpers;
using System.Net.Http;
using System.Runtime.CompilerServices;
using QuraanWordsAna.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;
using QuraanWordsAna.Views;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Animations;

namespace QuraanWordsAna.Views
{

    public partial class Op_page_0 : ContentPage
    {
        

        /// <summary>
        /// Counts from the backend's first result row, each also copied into Settings (svDF_msgCnt,
        /// svDF_QuCnt).
        /// </summary>
        public int msGCnt { get; set; } = 0;
        public int QuCnt { get; set; } = 0;
        public string PGnAM = "Op_page_0";
        /// <summary>
        /// One client per page instance, reused by every request this page sends.
        /// </summary>
        readonly HttpClient httpClient = new HttpClient();
        public int UsrTypX = Settings.svSYS_UsrTyp;

        /// <summary>
        /// Operation code and account number for the next request, overwritten by GetMsgCnt and
        /// GetQuCnt before each URL is built, because both methods share these fields.
        /// </summary>
        private int xOpX;
        private int intA;
        /// <summary>
        /// These zero and "-" values fill the unused numeric and text path segments of the request
        /// URL, so no segment is ever empty.
        /// </summary>
        private int intB = 0;
        private int intC = 0;
        private int intD = 0;
        private int intE = 0;
        private int intF = 0;
        private int intG = 0;
        /// <summary>
        /// Read once from Settings when the page is created and sent as the last URL path segment.
        /// </summary>
        private int anaStep = Settings.svSYS_CurAnaStep;
        private string strA = "-";
        private string strB = "-";
        private string strC = "-";
        private string strD = "-";
        private string strE = "-";
        private string strF = "-";
        private string strG = "-";
        private string strNotX = "-";
        /// <summary>
        /// Both are filled from Settings.svSYS_DatSlct in the constructor and placed into the URL
        /// as they are, without escaping.
        /// </summary>
        private string datA = "";
        private string datB = "";
        private string FilSpAtxt = "-";
        private string FilSpBtxt = "-";
        double SWidth = 0;
        double SHeight = 0;
        private double _screenWidth = 0;
        private double _screenHeight = 0;
        /// <summary>
        /// These defaults apply only until the first OnSizeAllocated, which overwrites most of them
        /// from the width.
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
        /// Starts as true, which matches portrait; OnSizeAllocated sets it to false whenever width
        /// is greater than height.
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
        private bool _usrAllowAnimiBegin = Convert.ToBoolean(Settings.svSYS_UsrAllowAnimiBegin);
        private string _pgShwNam = "قائمة العمليات";
        private int _op43vs1op0vt2 = Settings.svSYS_op43vs1op0vt2;
        private bool isBusy = false;
        private int fWOxRFGB = 0;
        private int tWOxRTGB = 0;
        private int fWOxRFGA = 0;
        private int tWOxRTGA = 0;
        private int _curWOxR = Settings.svSYS_CurWOxR;
        private int _spSrchCnt = Settings.svSYS_SpSrchNo;
        private int _pubSrchCnt = Settings.svSYS_PubSrchNo;

        private int _pubWOxRefCnt = Settings.svSYS_PubWOxRefNo;
        private int _spWOxRefCnt = Settings.svSYS_SpWOxRefNo;
        private int spSrch3Cnt = Settings.svSYS_SpSrch3Cnt;
        private int pubSrch3Cnt = Settings.svSYS_PubSrch3Cnt;

        /// <summary>
        /// Builds the page, binds it to itself and fills the caption and account entry. It then
        /// reloads shown settings into their properties, copies the selected date into both date
        /// fields, and starts the two backend checks without awaiting them.
        /// </summary>
        [Obsolete]
        public Op_page_0(int accXno, int usrXtyp)
        {
            InitializeComponent();
            BindingContext = this;
            this.xUsrNam.Text = Settings.svSYS_CurAnaStepNam;

            // GetMsgCnt parses this text back into an int. It was written from accXno just above,
            // so it parses to the same number.
            this.EntAccID.Text = accXno.ToString();
            this.CurWOxR = Settings.svSYS_CurWOxR;
            Op43vs1op0vt2 = Settings.svSYS_op43vs1op0vt2;
            UsrAllowAnimiBegin = Convert.ToBoolean(Settings.svSYS_UsrAllowAnimiBegin);
            datA = Settings.svSYS_DatSlct;
            datB = Settings.svSYS_DatSlct;
            ShdAnaRef();
            // Messages are checked first. GetMsgCnt builds its URL before its first await, so
            // GetQuCnt's later change to xOpX and intA does not alter the message request.
            this.GetMsgCnt();
            this.GetQuCnt();

        }

        protected override void OnAppearing()
        {

            base.OnAppearing();
            // Sets the platform status bar colour through DependencyService. Any failure, such as
            // no registered implementation or a missing "Drk17thClr" resource, is caught and
            // ignored.
            try {var product = Xamarin.Forms.DependencyService.Get<QuraanWordsAna.Helpers.IStatusBarPlatformSpecific>();
                product.SetColor((Color)Xamarin.Forms.Application.Current.Resources["Drk17thClr"]);} catch (Exception) { }

            // The handler is added on every appearance and removed in OnDisappearing, so it stays
            // attached only once while the page is visible.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
            try
            {
                // If the stored JSON is missing or malformed, or deserializes to null, the
                // exception is caught and the list keeps its current source.
                var tAgs = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_AppUsrOpSStreem);

                ItemsListView.ItemsSource = tAgs.OrderBy(x => x.INTX_A).ThenBy(x => x.INTX_B).ToList();

            }
            catch (Exception) { }

            // Not awaited, so the animation runs while the page finishes appearing.
            AnimiStartX();
        }

        protected override void OnDisappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            base.OnDisappearing();
        }

        


        /// <summary>
        /// Turns the width into font sizes and spacing values, stores them in the bindable
        /// properties, and rebuilds the list only when the size has really changed.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            ScreenWidth = width;
            ScreenHeight = height;

            
            // The allocated width is stored in Settings as a truncated int, so other code can read
            // the last display width.
            Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // FontOpcDifBy grows with width in tiers. For example, 400 gives 0, 600 gives 600/70 =
            // 8, 800 gives 800/60 = 13, and 1000 gives 1000/50 = 20.
            if (width <= 450)
            {
                FontOpcDifBy = 0;}
            else if (width > 450 && width < 700) 
            { FontOpcDifBy = (int)(width / 70); }
            else if(width >= 700 && width < 900)  
            { FontOpcDifBy = (int)(width / 60); }
            else if (width >= 900) 
            { FontOpcDifBy = (int)(width / 50); }
            
            // Each text size is its base value plus the user's size setting plus the width step.
            // With a user setting of 2 and width 800, FontOpcSmall is 14 + 2 + 13 = 29 and
            // FontOpcLarge is 22 + 2 + 13 = 37.
            FontOpcMicroCapSz = 7  + Settings.svSYS_FontOpcDisplyUsrFSz+ FontOpcDifBy;
            FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14+ Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17+ Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22+ Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            // The user-name size stays at 11, and FontOpcMicroCap ignores the user setting. At
            // width 800 it is 10 + 13/2 = 16, with integer division.
            FontOpcUsrNamSiz = 11;
            FontOpcMicroCap = 10 + FontOpcDifBy / 2;
            // The spacing values keep their defaults up to width 500 and then scale as width
            // divided by a fixed divisor. At width 800 these give X5X 8, X2X 3, X3X 5, X50X 80,
            // X10X 16, X15X 24, X20X 32, X25X 40 and X30X 53.
            if (width <= 500) {FontOpcX5X = 5;} else if (width > 500) {FontOpcX5X = (int)(width / 100);} else {FontOpcX5X = 5;}
            if (width <= 500) {FontOpcX2X = 2;} else if (width > 500) {FontOpcX2X = (int)(width / 250);} else {FontOpcX2X = 2;}
            if (width <= 500) {FontOpcX3X = 3;} else if (width > 500) {FontOpcX3X = (int)(width / 150);} else {FontOpcX3X = 3;}
            if (width <= 500) {FontOpcX50X = 50;} else if (width > 500) {FontOpcX50X = (int)(width / 10);} else {FontOpcX50X = 50;}if (width <= 500) {FontOpcX10X = 10;} else if (width > 500) {FontOpcX10X = (int)(width / 50);} else {FontOpcX10X = 10;}
            if (width <= 500) {FontOpcX15X = 15;} else if (width > 500) {FontOpcX15X = (int)(width / 33);} else {FontOpcX15X = 15;}
            if (width <= 500) {FontOpcX20X = 20;} else if (width > 500) {FontOpcX20X = (int)(width / 25);} else {FontOpcX20X = 20;}
            if (width <= 500) {FontOpcX25X = 25;} else if (width > 500) {FontOpcX25X = (int)(width / 20);} else {FontOpcX25X = 25;}
            if (width <= 500) {FontOpcX30X = 30;} else if (width > 500) {FontOpcX30X = (int)(width / 15);} else {FontOpcX30X = 30;}
            // ScreenWidth was set to width at the top of this method, so X50X gets the same value
            // as above. X100X is width/5, for example 160 at width 800.
            if (ScreenWidth <= 500) {FontOpcX50X = 50;} else if (ScreenWidth > 500) {FontOpcX50X = (int)(ScreenWidth / 10);} else {FontOpcX50X = 50;}
            if (ScreenWidth <= 500) {FontOpcX100X = 100;} else if (ScreenWidth > 500) {FontOpcX100X = (int)(ScreenWidth / 5);} else {FontOpcX100X = 100;}




            // SWidth and SHeight remember the last handled size, because layout can call this
            // method again with the same size. Setting ItemsSource to null before assigning the
            // new sorted list makes the ListView bind its rows again with the new sizes.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;
                ScreenWidth = width;
                ScreenHeight = height;
                try
                {
                    var tAgs = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_AppUsrOpSStreem);
                    this.ItemsListView.ItemsSource = null;
                    this.ItemsListView.ItemsSource = tAgs.OrderBy(x => x.INTX_A).ThenBy(x => x.INTX_B).ToList();
                }
                catch (Exception) 
                { }
                // Landscape gives the caption the smaller micro-cap size and sets HidLndScp to
                // false. Portrait gives it the medium size and sets HidLndScp to true.
                if (width > height)
                {
                    lblCap.FontSize = FontOpcMicroCap;
                HidLndScp = false; 
                }
                else
                {lblCap.FontSize = FontOpcMedium;
                HidLndScp = true;}




            }

        }
        /// <summary>
        /// Fades lblConnct out over 250 ms when Internet access is reported and fades it in for any
        /// other access state. Animation errors are ignored.
        /// </summary>
        async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            try
            {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                    await lblConnct.FadeTo(0, 250).ContinueWith(result => { });

            }
            else
            {
                    await lblConnct.FadeTo(1, 250).ContinueWith(result => { });
            }
            }
            catch (Exception) 
            { }

        }

        /// <summary>
        /// Each property below stores its value in a field and raises PropertyChanged, so XAML
        /// bindings on this page (BindingContext is the page) update when it changes.
        /// </summary>
        public double ScreenWidth
        {
            get { return _screenWidth; }
            set
            {
                _screenWidth = value;
                OnPropertyChanged(nameof(ScreenWidth));
            }
        }
        public double ScreenHeight
        {
            get { return _screenHeight; }
            set
            {
                _screenHeight = value;
                OnPropertyChanged(nameof(ScreenHeight));
            }
        }

        public int FontOpcHeigh
        {
            get { return _fontOpcHeigh; }
            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged(nameof(FontOpcHeigh));
            }
        }
        public int FontOpcDifBy
        {
            get { return _fontOpcDifBy; }
            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged(nameof(FontOpcDifBy));
            }

        }
        public int FontOpcUsrNamSiz
        {
            get { return _fontOpcUsrNamSiz; }
            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged(nameof(FontOpcUsrNamSiz));
            }

        }
        public int FontOpcMicroCapSz
        {
            get { return _fontOpcMicroCapSz; }
            set
            {
                _fontOpcMicroCapSz = value;
                OnPropertyChanged(nameof(FontOpcMicroCapSz));
            }
        }
        public int FontOpcMicroCap
        {
            get { return _fontOpcMicroCap; }
            set
            {
                _fontOpcMicroCap = value;
                OnPropertyChanged(nameof(FontOpcMicroCap));
            }
        }

        public int FontOpcMicro
        {
            get { return _fontOpcMicro; }
            set
            {
                _fontOpcMicro = value;
                OnPropertyChanged(nameof(FontOpcMicro));
            }
        }
        public int FontOpcSmall
        {
            get { return _fontOpcSmall; }
            set
            {
                _fontOpcSmall = value;
                OnPropertyChanged(nameof(FontOpcSmall));
            }
        }
        public int FontOpcMedium
        {
            get { return _fontOpcMedium; }
            set
            {
                _fontOpcMedium = value;
                OnPropertyChanged(nameof(FontOpcMedium));
            }
        }
        public int FontOpcLarge
        {
            get { return _fontOpcLarge; }
            set
            {
                _fontOpcLarge = value;
                OnPropertyChanged(nameof(FontOpcLarge));
            }
        }

        public int FontOpcTitle
        {
            get { return _fontOpcTitle; }
            set
            {
                _fontOpcTitle = value;
                OnPropertyChanged(nameof(FontOpcTitle));
            }
        }
        /// <summary>
        /// Bound visibility flag that OnSizeAllocated sets from the orientation.
        /// </summary>
        public bool HidLndScp
        {
            get { return hidLndScp; }
            set
            {
                hidLndScp = value;
                OnPropertyChanged(nameof(HidLndScp));
            }
        }

        

        public int FontOpcX2X
        {
            get { return _fontOpcX2X; }
            set
            {
                _fontOpcX2X = value;
                OnPropertyChanged(nameof(FontOpcX2X));
            }
        }
        public int FontOpcX3X
        {
            get { return _fontOpcX3X; }
            set
            {
                _fontOpcX3X = value;
                OnPropertyChanged(nameof(FontOpcX3X));
            }
        }
        public int FontOpcX5X
        {
            get { return _fontOpcX5X; }
            set
            {
                _fontOpcX5X = value;
                OnPropertyChanged(nameof(FontOpcX5X));
            }
        }
        public int FontOpcX10X
        {
            get { return _fontOpcX10X; }
            set
            {
                _fontOpcX10X = value;
                OnPropertyChanged(nameof(FontOpcX10X));
            }
        }
        public int FontOpcX15X
        {
            get { return _fontOpcX15X; }
            set
            {
                _fontOpcX15X = value;
                OnPropertyChanged(nameof(FontOpcX15X));
            }
        }
        public int FontOpcX20X
        {
            get { return _fontOpcX20X; }
            set
            {
                _fontOpcX20X = value;
                OnPropertyChanged(nameof(FontOpcX20X));
            }
        }
        public int FontOpcX25X
        {
            get { return _fontOpcX25X; }
            set
            {
                _fontOpcX25X = value;
                OnPropertyChanged(nameof(FontOpcX25X));
            }
        }
        public int FontOpcX30X
        {
            get { return _fontOpcX30X; }
            set
            {
                _fontOpcX30X = value;
                OnPropertyChanged(nameof(FontOpcX30X));
            }
        }
        public int FontOpcX50X
        {
            get { return _fontOpcX50X; }
            set
            {
                _fontOpcX50X = value;
                OnPropertyChanged(nameof(FontOpcX50X));
            }
        }
        public int FontOpcX100X
        {
            get { return _fontOpcX100X; }
            set
            {
                _fontOpcX100X = value;
                OnPropertyChanged(nameof(FontOpcX100X));
            }

        }
        
        


        public bool UsrAllowAnimiBegin
        {
            get { return _usrAllowAnimiBegin; }
            set
            {
                _usrAllowAnimiBegin = value;
                OnPropertyChanged(nameof(UsrAllowAnimiBegin));
            }
        }
        public string PgShwNam
        {
            get { return _pgShwNam; }
            set
            {
                _pgShwNam = value;
                OnPropertyChanged(nameof(PgShwNam));
            }
        }
        public int Op43vs1op0vt2
        {
            get { return _op43vs1op0vt2; }
            set
            {
                _op43vs1op0vt2 = value;
                OnPropertyChanged(nameof(Op43vs1op0vt2));
            }
        }
        
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }




        public int FWOxRFGB
        {
            get { return fWOxRFGB; }
            set
            {
                fWOxRFGB = value;
                OnPropertyChanged(nameof(FWOxRFGB));
            }
        }
        public int TWOxRTGB
        {
            get { return tWOxRTGB; }
            set
            {
                tWOxRTGB = value;
                OnPropertyChanged(nameof(TWOxRTGB));
            }
        }
        public int FWOxRFGA
        {
            get { return fWOxRFGA; }
            set
            {
                fWOxRFGA = value;
                OnPropertyChanged(nameof(FWOxRFGA));
            }
        }
        public int TWOxRTGA
        {
            get { return tWOxRTGA; }
            set
            {
                tWOxRTGA = value;
                OnPropertyChanged(nameof(TWOxRTGA));
            }
        }
        /// <summary>
        /// Seeded from Settings in the field initializer and set again from Settings in the
        /// constructor.
        /// </summary>
        public int CurWOxR
        {
            get { return _curWOxR; }
            set
            {
                _curWOxR = value;
                OnPropertyChanged(nameof(CurWOxR));
            }
        }

        /// <summary>
        /// The search and reference counts start from their Settings values when the page is
        /// created.
        /// </summary>
        public int SpSrchCnt
        {
            get { return _spSrchCnt; }
            set
            {
                _spSrchCnt = value;
                OnPropertyChanged(nameof(SpSrchCnt));
            }
        }
        public int PubSrchCnt
        {
            get { return _pubSrchCnt; }
            set
            {
                _pubSrchCnt = value;
                OnPropertyChanged(nameof(PubSrchCnt));
            }
        }

        public int PubWOxRefCnt
        {
            get { return _pubWOxRefCnt; }
            set
            {
                _pubWOxRefCnt = value;
                OnPropertyChanged(nameof(PubWOxRefCnt));
            }
        }
        public int SpWOxRefCnt
        {
            get { return _spWOxRefCnt; }
            set
            {
                _spWOxRefCnt = value;
                OnPropertyChanged(nameof(SpWOxRefCnt));
            }
        }
        public int SpSrch3Cnt
        {
            get => spSrch3Cnt;
            set
            {
                spSrch3Cnt = value;
                OnPropertyChanged(nameof(SpSrch3Cnt));
            }
        }
        public int PubSrch3Cnt
        {
            get => pubSrch3Cnt;
            set
            {
                pubSrch3Cnt = value;
                OnPropertyChanged(nameof(PubSrch3Cnt));
            }
        }


        /// <summary>
        /// Runs only if the user setting allows it. The caption grows to 2x in 50 ms, returns in 30
        /// ms and spins to 360 degrees, then the details element grows and shrinks over 100 ms
        /// each. Each step waits for the previous one, and any animation error is ignored.
        /// </summary>
        async void AnimiStartX()
        {
            try
            {
        if (UsrAllowAnimiBegin == true)
        {
            await Animi_lblCap.ScaleTo(2, 50, Easing.SinInOut);
            await Animi_lblCap.ScaleTo(1, 30, Easing.SinInOut);
            await Animi_lblCap.RotateTo(360, 200, Easing.SinInOut);
            await Animi_dtl.ScaleTo(2, 100, Easing.SinInOut);
            await Animi_dtl.ScaleTo(1, 100, Easing.SinInOut);
        }
            }
            catch (Exception) 
            { }

        }





        /// <summary>
        /// Asks the backend with operation 202 for the count of pending questionnaires for the
        /// account in Settings. It stores the count and, if it is positive, pushes the
        /// questionnaire popup. Any failure, including an empty result list, lands in the catch,
        /// which only clears IsBusy.
        /// </summary>
        [Obsolete]
        private async void GetQuCnt()
        {
            try
            {
                xOpX = 202;
                intA = Settings.svSYS_AccNo;
                
                

                // Path layout is school number, operation, five ints, five strings, two dates and
                // the analysis step, all taken from the shared fields.
                string URIXmsg = App.AzureBackendUrl +  "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() +"/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD +"/" + strE + "/" + datA + "/" + datB +"/" + anaStep.ToString();
                var tAgsOp = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(await httpClient.GetStringAsync(URIXmsg));
                // The count is read from INTX_A of the first row. An empty list throws there and
                // is caught.
                QuCnt = Convert.ToInt32(tAgsOp[0].INTX_A);
                Settings.svDF_QuCnt = QuCnt;


                if (QuCnt > 0)
                {
                    APopupQuestionnaire po = new APopupQuestionnaire(Settings.svSYS_AccNo);
                    // The popup scales in from the right and out to the left, and PushAsync
                    // animates it.
                    var PopAnimi = new ScaleAnimation
                    {PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Right, PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Left};
                    po.Animation = PopAnimi;
                    await PopupNavigation.PushAsync(po, true);

                }

            }
            catch (Exception) 
            { IsBusy = false; }

        }
        /// <summary>
        /// Asks the backend with operation 132 for the message count of the account in EntAccID and
        /// stores it. If it is positive, a second request with operation 133 fetches the message
        /// data into Settings.svDF_AgMsgStreem before the alarm popup is pushed.
        /// </summary>
        [Obsolete]
        private async void GetMsgCnt()
        {
            xOpX = 132;
            // This parse runs outside the try, so a non-numeric entry would throw out of the
            // method. The constructor always writes an int there first.
            intA = Convert.ToInt32(this.EntAccID.Text);

            try
            {
            string URIXmsg = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() +"/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD +"/" + strE + "/" + datA + "/" + datB +"/" + anaStep.ToString();
            var tAgsOp = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(await httpClient.GetStringAsync(URIXmsg));
            msGCnt = Convert.ToInt32(tAgsOp[0].INTX_A);
            Settings.svDF_msgCnt = msGCnt;

            if (msGCnt > 0)
            {
                    // xOpX and intA are set again here because GetQuCnt may have changed them
                    // while the first request was awaited.
                    xOpX = 133;intA = Convert.ToInt32(this.EntAccID.Text);
                URIXmsg = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() +"/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD +"/" + strE + "/" + datA + "/" + datB +"/" + anaStep.ToString();
                Settings.svDF_AgMsgStreem = await httpClient.GetStringAsync(URIXmsg);

            // The popup gets its account number from Settings.svSYS_AccNo, not from the EntAccID
            // entry used in the requests.
            APopupMsgAlarm popMsg = new APopupMsgAlarm(Convert.ToInt32(Settings.svSYS_AccNo));
            var PopAnimi = new ScaleAnimation
            {PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Right, PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Left};
            popMsg.Animation = PopAnimi;
            await PopupNavigation.PushAsync(popMsg, true);

            }
            }
            catch (Exception) 
            {IsBusy = false;  }

        }

        


    }


}
