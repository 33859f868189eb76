/*
 * A Xamarin.Forms page that lists operation rows for a selected target type, with pickers for the
 * target and the operation, all drawn from JSON streams kept in Settings. The constructor binds
 * the page to itself and starts GetOpByUsrTyp. That method downloads a fresh stream, stores it in
 * Settings.svDF_ABC_30_Streem and refills the list from it. OnAppearing fills the pickers and the
 * list from the cached streams, and subscribes to connectivity changes until OnDisappearing, so a
 * label fades with the network state. OnSizeAllocated recomputes the bindable font and spacing
 * sizes from the page width and adjusts the caption for orientation.
 */
using Newtonsoft.Json;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_10 : ContentPage
    {

        /// <summary>
        /// Page key sent to the guide endpoint in PgInfo_Clicked and passed to AAPageInfo.
        /// </summary>
        public string PGnAM = "Op_page_10";
        /// <summary>
        /// One client per page instance, shared by the guide request and the operation request.
        /// </summary>
        readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// Both values are read from Settings once, when the page is built; later changes to those
        /// settings do not reach this instance.
        /// </summary>
        public int UsrTypX = Settings.svSYS_UsrTyp;
        readonly int anaStep = Settings.svSYS_CurAnaStep;

        /// <summary>
        /// Set to 30 just before each request in GetOpByUsrTyp and sent as the segment after the
        /// school number.
        /// </summary>
        private int xOpX;
        /// <summary>
        /// These ints and the strings below are sent unchanged as URL segments by GetOpByUsrTyp;
        /// nothing in this page reassigns them.
        /// </summary>
        private int intA = 0;
        private int intB = 0;
        private int intC = 0;
        private int intD = 0;
        private int intE = 0;
        private int intF = 0;
        private int intG = 0;
        private string strA = "-";
        private string strB = "-";
        private string strC = "-";
        private string strD = "-";
        private string strE = "-";
        private string strF = "-";
        private string strG = "-";
        private string strNotX = "-";
        /// <summary>
        /// Both are overwritten in the constructor with the same selected date and go into two
        /// consecutive URL segments.
        /// </summary>
        private string datA = "";
        private string datB = "";

        /// <summary>
        /// These defaults apply only until the first OnSizeAllocated call replaces them.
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
        private double _screenWidth = 0d;
        private double _screenHeight = 0d;
        private bool hidLndScp = true;
        /// <summary>
        /// Last size handled by the orientation block in OnSizeAllocated; starting at 0 lets the
        /// first real allocation pass its change check.
        /// </summary>
        private double SWidth = 0.0;
        private double SHeight = 0.0;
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

        private bool isBusy = false;
        private bool isTypNotUsr;
        private bool shwPerAc;

        public Op_page_10()
        {
            // The item template is built in code, and BindingContext = this makes bindings resolve
            // against this page's properties, whose setters raise OnPropertyChanged.
            InitializeComponent();
            ItemsListView.ItemTemplate = CreateItemTemplate();
            this.BindingContext = this;

            xUsrNam.Text = Settings.svSYS_CurAnaStepNam;
            PgShwNam = Settings.svDF_OpraTYPNamShW;
            datA = Settings.svSYS_DatSlct;
            datB = Settings.svSYS_DatSlct;
            entPerAcc.Text = "";
            EntslcOpraSP.Text = "";
            // A constructor cannot await this async void call, so it returns at the first HTTP
            // await. OnAppearing normally runs before the response arrives, and the response then
            // replaces the list that OnAppearing built from the cache.
            GetOpByUsrTyp();
        }

        #region MyRegion.......................AppearingAPage
        protected override void OnAppearing()
        {

            base.OnAppearing();
            //................. fill picker of Xtrgt
            try
            {
                // Each fill has its own try, because JsonConvert throws on a null or malformed
                // stream. A bad stream leaves only that control unfilled and the others still
                // load.
                var myWps_1 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_XTyp10x5_Streem);
                slcUsrTypXTrgt.ItemsSource = myWps_1.OrderBy(x => x.INTX_A).ToList();
                // This "0" is also the target read below by Convert.ToInt32, so the list starts
                // with the rows whose INTX_D is 0 and INTX_C is 0.
                EntUsrTypXTrgt.Text = "0";
            }
            catch (Exception) { }
            //................. fill picker for opra slect
            try
            {
                var myWps_1 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_30_Streem);
                // The picker shows only rows with INTX_C == 0, ordered by INTX_B then INTX_A.
                slcOpraSP.ItemsSource = myWps_1.Where(x => x.INTX_C == 0).OrderBy(x => x.INTX_B).ThenBy(x => x.INTX_A).ToList();
                EntslcOpraSP.Text = "0";
            }
            catch (Exception) { }
            //................. fill List of opras
            try
            {
                var myWps_1 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_30_Streem);
                // The list holds the rows of the target above, as GetOpByUsrTyp builds it.
                ItemsListView.ItemsSource = myWps_1.Where(x => x.INTX_D == Convert.ToInt32(EntUsrTypXTrgt.Text) && x.INTX_C == 0).OrderBy(x => x.INTX_B).ThenBy(x => x.INTX_A).ToList();
            }
            catch (Exception) { }


            // Subscribed on every appearance and removed in OnDisappearing.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        protected override void OnDisappearing()
        {
            // Removing the handler pairs with the += in OnAppearing, so repeated appearances do
            // not stack subscriptions and the label is not animated while the page is hidden.
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            base.OnDisappearing();
        }
        #endregion


        #region MyRegion.......................OnSizeAllocated

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            ScreenWidth = width;
            ScreenHeight = height;
            // The allocated width is also shared through Settings as an int, truncated, e.g. 412.7
            // becomes 412.
            Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // Scaling step grows with width, e.g. 630 gives 630/70 = 9, 800 gives 800/60 = 13,
            // 1000 gives 1000/50 = 20.
            if (width <= 450) { FontOpcDifBy = 1; }
            else if (width > 450 && width < 700) { FontOpcDifBy = (int)(width / 70); }
            else if (width >= 700 && width < 900) { FontOpcDifBy = (int)(width / 60); }
            else if (width >= 900) { FontOpcDifBy = (int)(width / 50); }

            // Each size adds the user's font offset and the width step, e.g. width 800 with a user
            // offset of 2 gives a step of 13, so MicroCapSz 22, Micro 25, Small 29, Medium 32 and
            // Large 37.
            FontOpcMicroCapSz = 7 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;

            FontOpcUsrNamSiz = 11;

            // Integer division halves the step and leaves out the user offset, e.g. a step of 13
            // gives 10 + 6 = 16.
            FontOpcMicroCap = 10 + FontOpcDifBy / 2;

            // Each spacing value stays fixed up to width 500 and scales with width above it,
            // truncated, e.g. width 800 gives X5X 8, X2X 3, X10X 16, X30X 53 and X100X 160.
            if (width <= 500) { FontOpcX5X = 5; } else if (width > 500) { FontOpcX5X = (int)(width / 100); } else { FontOpcX5X = 5; }
            if (width <= 500) { FontOpcX2X = 2; } else if (width > 500) { FontOpcX2X = (int)(width / 250); } else { FontOpcX2X = 2; }
            if (width <= 500) { FontOpcX3X = 3; } else if (width > 500) { FontOpcX3X = (int)(width / 150); } else { FontOpcX3X = 3; }
            if (width <= 500) { FontOpcX50X = 50; } else if (width > 500) { FontOpcX50X = (int)(width / 10); } else { FontOpcX50X = 50; }
            if (width <= 500) { FontOpcX10X = 10; } else if (width > 500) { FontOpcX10X = (int)(width / 50); } else { FontOpcX10X = 10; }
            if (width <= 500) { FontOpcX15X = 15; } else if (width > 500) { FontOpcX15X = (int)(width / 33); } else { FontOpcX15X = 15; }
            if (width <= 500) { FontOpcX20X = 20; } else if (width > 500) { FontOpcX20X = (int)(width / 25); } else { FontOpcX20X = 20; }
            if (width <= 500) { FontOpcX25X = 25; } else if (width > 500) { FontOpcX25X = (int)(width / 20); } else { FontOpcX25X = 25; }
            if (width <= 500) { FontOpcX30X = 30; } else if (width > 500) { FontOpcX30X = (int)(width / 15); } else { FontOpcX30X = 30; }
            if (ScreenWidth <= 500) { FontOpcX50X = 50; } else if (ScreenWidth > 500) { FontOpcX50X = (int)(ScreenWidth / 10); } else { FontOpcX50X = 50; }
            if (ScreenWidth <= 500) { FontOpcX100X = 100; } else if (ScreenWidth > 500) { FontOpcX100X = (int)(ScreenWidth / 5); } else { FontOpcX100X = 100; }

            // The font values above are recomputed on every call, but the caption and HidLndScp
            // change only when the size differs from the last one handled.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;
                ScreenWidth = width;
                ScreenHeight = height;

                // Landscape gets the smaller MicroCap caption; equal width and height counts as
                // portrait and uses FontOpcMedium.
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

        #endregion

        #region MyRegion.......................Prop

        /// <summary>
        /// Every property in this region follows one pattern: store the value, then raise
        /// OnPropertyChanged so that any binding on this page picks up the change.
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
        /// True in portrait and false in landscape, as set by OnSizeAllocated.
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


        public string PgCurStreem
        {
            get { return _pgCurStreem; }
            set
            {
                _pgCurStreem = value;
                OnPropertyChanged(nameof(PgCurStreem));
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


        /// <summary>
        /// Set true around both network calls and reset on every exit path, including the catches.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }
        public bool IsTypNotUsr
        {
            get { return isTypNotUsr; }
            set
            {
                isTypNotUsr = value;
                OnPropertyChanged(nameof(IsTypNotUsr));
            }
        }

        public bool ShwPerAc
        {
            get { return shwPerAc; }
            set
            {
                shwPerAc = value;
                OnPropertyChanged(nameof(ShwPerAc));
            }
        }
        #endregion

        /// <summary>
        /// Fades lblConnct out over 250 ms when internet access returns and back in when it is
        /// lost. The handler is async void, so its own catch keeps animation errors from escaping.
        /// </summary>
        private async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            try
            {
                if (e.NetworkAccess == NetworkAccess.Internet)
                {
                    await lblConnct.FadeTo(0, 250).ContinueWith((result) =>
                    {
                    });
                }
                else
                {
                    await lblConnct.FadeTo(1, 250).ContinueWith((result) =>
                    {
                    });
                }
            }
            catch (Exception) { }
        }

        private async void arr2back_Clicked(object sender, EventArgs e)
        {
            // The bounce runs to completion, about 350 ms in all, before the modal page is popped.
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);

            try
            {
                // The page is popped as a modal; any exception from the pop is swallowed and the
                // page stays.
                await Navigation.PopModalAsync();
            }
            catch (Exception) { }
        }

        private async void PgInfo_Clicked(object sender, EventArgs e)
        {
            await PgInfo.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await PgInfo.ScaleTo(1, 100, Easing.CubicIn);

            // Network access is checked once, here; when offline, no request is made and an alert
            // is shown instead.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    IsBusy = true;   //start indicator

                    // The guide is requested by guide system and page key, and the text is stored
                    // in Settings before the info page is opened.
                    Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync($"{App.AzureBackendUrl}/api/SpAppUseGuide/{App.GuideSys}/{PGnAM}");

                    IsBusy = false;

                    // The info page opens only after the download succeeds; on failure the catch
                    // just clears IsBusy, with no page and no message.
                    await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam));
                }
                catch (Exception)
                {
                    IsBusy = false;
                }
            }
            else
            {
                IsBusy = false;
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
            }
        }

        /// <summary>
        /// Downloads the operation rows for the current parameters, caches the JSON in Settings and
        /// refills the list from it. Errors of any kind end in the catch, which clears IsBusy and
        /// leaves the controls as they were at that point.
        /// </summary>
        public async void GetOpByUsrTyp()
        {
            try
            {
                xOpX = 30;
                IsBusy = true;
                // Segments go in a fixed order: school number, op code, the five ints, the five
                // strings, the two dates and the analysis step. Only strA and strB pass through
                // EscapePathSegment.
                string x10 = $"{App.AzureBackendUrl}/api/SpAdABCGet/{App.SchoXno}/{xOpX}/{intA}/{intB}/{intC}/{intD}/{intE}/{EscapePathSegment(strA)}/{EscapePathSegment(strB)}/{strC}/{strD}/{strE}/{datA}/{datB}/{anaStep}";
                // This overwrites the cache that OnAppearing reads, so later appearances show
                // these rows.
                Settings.svDF_ABC_30_Streem = await httpClient.GetStringAsync(x10);
                // On a failed request this line is skipped and the catch below resets IsBusy.
                IsBusy = false;
                //................. refill List of by usr typ opras
                ItemsListView.ItemsSource = null;
                // The list is emptied and given a short pause before new rows are assigned. If the
                // parsing or the filter below throws, for example on a non-numeric
                // EntUsrTypXTrgt.Text, the list stays empty.
                await Task.Delay(150);
                var myWps_1 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_30_Streem);
                // On the first opening OnAppearing had no cached stream for the operation picker,
                // so it is filled here, as OnAppearing does, from the fresh one.
                if (slcOpraSP.ItemsSource == null) slcOpraSP.ItemsSource = myWps_1.Where(x => x.INTX_C == 0).OrderBy(x => x.INTX_B).ThenBy(x => x.INTX_A).ToList();
                // The filter matches OnAppearing: rows for the numeric target in EntUsrTypXTrgt
                // with INTX_C 0, ordered by INTX_B then INTX_A.
                ItemsListView.ItemsSource = myWps_1.Where(x => x.INTX_D == Convert.ToInt32(EntUsrTypXTrgt.Text) && x.INTX_C == 0).OrderBy(x => x.INTX_B).ThenBy(x => x.INTX_A).ToList();

            }
            catch (Exception) { IsBusy = false; }

        }

        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }


    }
}
