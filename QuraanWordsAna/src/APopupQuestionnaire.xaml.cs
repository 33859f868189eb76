/*
 * Shows a questionnaire popup. It fetches the current account's question items from the backend,
 * binds them to ItemsListView, and on Send posts each item back one request at a time. After that
 * it asks the server how many questions are still unanswered. Every request shares the fields
 * xOpX, intA to intG, strA to strNotX, datA and datB, which are rewritten before each URL is
 * built, so the order of those assignments matters. A remaining count above zero shows a notice
 * and reloads the list, and zero shows a confirmation and closes the popup. OnSizeAllocated scales
 * the bound font and spacing values to the page width and flags landscape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms.Xaml;

using Xamarin.Forms;

using QuraanWordsAna.Models;
using QuraanWordsAna.Views;

using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

using System.Runtime.CompilerServices;

using Newtonsoft.Json;
using System.Net.Http;
using System.Net;

using Xamarin.Essentials;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class APopupQuestionnaire : PopupPage
    {
        public string uri
        {
            get;
            set;
        }

        /// <summary>
        /// One client per popup instance, used for the load, every per-item save and the
        /// remaining-count check.
        /// </summary>
        private readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// Read once when the page is built, so a later change to the setting does not reach this
        /// popup's requests.
        /// </summary>
        readonly int anaStep = Helpers.Settings.svSYS_CurAnaStep;

        /// <summary>
        /// Text route segments. They start as "-" so the first load request has a non-empty value
        /// in each one, and Send overwrites them with "0" or "1" for each item.
        /// </summary>
        private string strA = "-";
        private string strB = "-";
        private string strC = "-";
        private string strD = "-";
        private string strE = "-";
        private string strF = "-";
        private string strG = "-";
        private string strNotX = "-";

        /// <summary>
        /// Date segments, copied from svSYS_DatSlct in the constructor and again before every save.
        /// </summary>
        private string datA = "";
        private string datB = "";

        private int? xTxORD = 0;

        /// <summary>
        /// xOpX selects the server operation: 200 for the first load, 203 for each saved item and
        /// 202 for the remaining-count check. intA to intG are the numeric route segments.
        /// </summary>
        int xOpX = 0; int intA = 0; int intB = 0; int intC = 0; int intD = 0; int intE = 0; int intF = 0; int intG = 0;

        /// <summary>
        /// Backing values for the bindable sizes below; most are replaced in OnSizeAllocated as
        /// soon as the page gets a size.
        /// </summary>
        private int _fontOpcHeigh = 50;


        int _fontOpcDifBy = 50;
        int _fontOpcUsrNamSiz = 11;
        int _fontOpcMicroCapSz = 7;
        int _fontOpcMicroCap = 9;
        int _fontOpcMicro = 11;
        int _fontOpcSmall = 14;
        int _fontOpcMedium = 17;
        int _fontOpcLarge = 22;
        int _fontOpcTitle = 25;

        /// <summary>
        /// Last size seen by OnSizeAllocated, used to detect a real change before orientation is
        /// recomputed.
        /// </summary>
        double _screenWidth;
        double _screenHeight;

        double SWidth;
        double SHeight;

        /// <summary>
        /// True in portrait, false when the width is larger than the height.
        /// </summary>
        private bool hidLndScp = true;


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
        /// Each bindable property raises OnPropertyChanged with its own name, so XAML bound through
        /// BindingContext = this refreshes.
        /// </summary>
        public double ScreenWidth
        {
            get { return _screenWidth; }
            set
            {
                _screenWidth = value;
                OnPropertyChanged();
            }
        }

        public double ScreenHeight
        {
            get { return _screenHeight; }
            set
            {
                _screenHeight = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcHeigh
        {
            get { return _fontOpcHeigh; }
            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcDifBy
        {
            get { return _fontOpcDifBy; }
            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcUsrNamSiz
        {
            get { return _fontOpcUsrNamSiz; }
            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcMicroCapSz
        {
            get { return _fontOpcMicroCapSz; }
            set
            {
                _fontOpcMicroCapSz = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcMicroCap
        {
            get { return _fontOpcMicroCap; }
            set
            {
                _fontOpcMicroCap = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcMicro
        {
            get { return _fontOpcMicro; }
            set
            {
                _fontOpcMicro = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcSmall
        {
            get { return _fontOpcSmall; }
            set
            {
                _fontOpcSmall = value;
                OnPropertyChanged();
            }
        }


        public int FontOpcMedium
        {
            get { return _fontOpcMedium; }
            set
            {
                _fontOpcMedium = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcLarge
        {
            get { return _fontOpcLarge; }
            set
            {
                _fontOpcLarge = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcTitle
        {
            get { return _fontOpcTitle; }
            set
            {
                _fontOpcTitle = value;
                OnPropertyChanged();
            }
        }


        public bool HidLndScp
        {
            get { return hidLndScp; }
            set
            {
                hidLndScp = value;
                OnPropertyChanged();
            }
        }


        public int FontOpcX2X
        {
            get { return _fontOpcX2X; }
            set
            {
                _fontOpcX2X = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcX3X
        {
            get { return _fontOpcX3X; }
            set
            {
                _fontOpcX3X = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcX5X
        {
            get { return _fontOpcX5X; }
            set
            {
                _fontOpcX5X = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcX10X
        {
            get { return _fontOpcX10X; }
            set
            {
                _fontOpcX10X = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcX15X
        {
            get { return _fontOpcX15X; }
            set
            {
                _fontOpcX15X = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcX20X
        {
            get { return _fontOpcX20X; }
            set
            {
                _fontOpcX20X = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcX25X
        {
            get { return _fontOpcX25X; }
            set
            {
                _fontOpcX25X = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcX30X
        {
            get { return _fontOpcX30X; }
            set
            {
                _fontOpcX30X = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcX50X
        {
            get { return _fontOpcX50X; }
            set
            {
                _fontOpcX50X = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcX100X
        {
            get { return _fontOpcX100X; }
            set
            {
                _fontOpcX100X = value;
                OnPropertyChanged();
            }
        }



        /// <summary>
        /// Called by the layout system whenever the page gets a size. It recomputes every scaled
        /// value from the width and stores the width in svSYS_FontOpcDisplyWidth. It only
        /// reevaluates orientation when the size differs from the last call.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            ScreenWidth = width;
            ScreenHeight = height;
            Helpers.Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // Extra points added to every font size, growing with width. For example, width 600
            // gives (int)(600 / 70) = 8, width 800 gives 13, width 1000 gives 20, and any width up
            // to 450 gives 1.
            if (width <= 450) { FontOpcDifBy = 1; }
            else if (width > 450 && width < 700) { FontOpcDifBy = (int)(width / 70); }
            else if (width >= 700 && width < 900) { FontOpcDifBy = (int)(width / 60); }
            else if (width >= 900) { FontOpcDifBy = (int)(width / 50); }

            // Each size is a fixed base plus the user's own size setting plus the width step. With
            // a user setting of 2 and width 600, FontOpcSmall becomes 14 + 2 + 8 = 24.
            FontOpcMicroCapSz = 7 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;

            FontOpcMicro = 10 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcUsrNamSiz = 11;
            // Ignores the user size setting and adds only half the width step, so at width 600 it
            // is 10 + 4 = 14.
            FontOpcMicroCap = 10 + (FontOpcDifBy / 2);

            // Spacing values keep their defaults up to width 500 and then scale with width; at
            // width 800 these give 8, 3 and 5. The final else branch is reached only when width is
            // NaN, since every comparison with NaN is false.
            if (width <= 500) { FontOpcX5X = 5; } else if (width > 500) { FontOpcX5X = (int)(width / 100); } else { FontOpcX5X = 5; }
            if (width <= 500) { FontOpcX2X = 2; } else if (width > 500) { FontOpcX2X = (int)(width / 250); } else { FontOpcX2X = 2; }
            if (width <= 500) { FontOpcX3X = 3; } else if (width > 500) { FontOpcX3X = (int)(width / 150); } else { FontOpcX3X = 3; }


            // At width 800 the results are X50X 80, X10X 16, X15X 24, X20X 32, X25X 40 and X30X
            // 53, because the integer cast truncates.
            if (width <= 500) { FontOpcX50X = 50; } else if (width > 500) { FontOpcX50X = (int)(width / 10); } else { FontOpcX50X = 50; }            
            if (width <= 500) { FontOpcX10X = 10; } else if (width > 500) { FontOpcX10X = (int)(width / 50); } else { FontOpcX10X = 10; }
            if (width <= 500) { FontOpcX15X = 15; } else if (width > 500) { FontOpcX15X = (int)(width / 33); } else { FontOpcX15X = 15; }
            if (width <= 500) { FontOpcX20X = 20; } else if (width > 500) { FontOpcX20X = (int)(width / 25); } else { FontOpcX20X = 20; }
            if (width <= 500) { FontOpcX25X = 25; } else if (width > 500) { FontOpcX25X = (int)(width / 20); } else { FontOpcX25X = 25; }
            if (width <= 500) { FontOpcX30X = 30; } else if (width > 500) { FontOpcX30X = (int)(width / 15); } else { FontOpcX30X = 30; }

            if (ScreenWidth <= 500) { FontOpcX50X = 50; } else if (ScreenWidth > 500) { FontOpcX50X = (int)(ScreenWidth / 10); } else { FontOpcX50X = 50; }
            // Uses ScreenWidth, which was set to width above, so it follows the same width rules;
            // at width 800 this gives 160.
            if (ScreenWidth <= 500) { FontOpcX100X = 100; }         else if (ScreenWidth > 500) { FontOpcX100X = (int)(ScreenWidth / 5); }      else { FontOpcX100X = 100; }


            // SWidth and SHeight start at 0, so the first real size always enters this block.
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
        /// acXno is only shown in agNox. The count label starts from the stored svDF_QuCnt. The
        /// load request is started without being awaited, so the constructor returns before the
        /// items arrive.
        /// </summary>
        public APopupQuestionnaire(int acXno)
        {
            InitializeComponent();
            BindingContext = this;

            agNox.Text = acXno.ToString();

            usrXtyP.Text = "0";

            // The label reads, in Arabic, "save after answering the questions", followed by the
            // count in parentheses.
            QuCnt = Helpers.Settings.svDF_QuCnt ;
            QuSaveNotC.Text = "قم بالحفظ بعد الإجابة عن الأسئلة ( " + QuCnt.ToString() + " )";

            datA = Helpers.Settings.svSYS_DatSlct;
            datB = Helpers.Settings.svSYS_DatSlct;

            // LoadItemsCommand is async void: its exceptions are handled inside it, and the caller
            // cannot wait for it to finish.
            LoadItemsCommand();
        }

        bool shwStoreICN = false;
        public bool ShwStoreICN
        {
            get { return shwStoreICN; }
            set
            {
                shwStoreICN = value;
                OnPropertyChanged();
            }
        }

        bool isBusy;
        public bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value; OnPropertyChanged(); }
        }

        bool msgShw = false;
        public bool MsgShw
        {
            get { return msgShw; }
            set { msgShw = value;
                OnPropertyChanged();
            }
        }

        int msgTyp = 0;
        public int MsgTyp
        {
            get { return msgTyp; }
            set { msgTyp = value;
                OnPropertyChanged();
            }
        }

        int opTxtLinkTyp = 0;
        public int OpTxtLinkTyp
        {
            get { return opTxtLinkTyp; }
            set { opTxtLinkTyp = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Count of unanswered questions. After Send it is replaced by the server's answer and
        /// decides whether the popup closes.
        /// </summary>
        int quCnt = 0;
        public int QuCnt
        {
            get { return quCnt; }
            set
            {
                quCnt = value;
                OnPropertyChanged();
            }
        }

        int msgNo = 0;
        public int MsgNo
        {
            get { return msgNo; }
            set{
                msgNo = value;
                OnPropertyChanged();
            }
        }

        string msgRepX = "-";
        public string MsgRepX
        {
            get { return msgRepX; }
            set
            {
                msgRepX = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Bound position of the item display. It is reset to 0 on each load and advanced by
        /// ChkSCla_CheckedChanged.
        /// </summary>
        int _position;
        public int Position
        {
            get { return _position; }
            set
            {
                _position = value;
                OnPropertyChanged();
            }
        }

        object selectedItem;
        public object SelectedItem
        {
            get { return selectedItem; }
            set { selectedItem = value; OnPropertyChanged(); }
        }


		/// <summary>
		/// Loads the question list and binds it. It is also called after a Send that leaves
		/// questions unanswered, which replaces the list with the server's current state.
		/// </summary>
		async void LoadItemsCommand()
        {
            

            try
            {
                // 200 is the initial-load operation. The post-save check uses 202 with the same
                // route shape.
                xOpX = 200;
                intA = Helpers.Settings.svSYS_AccNo;
                IsBusy = true;

                // The route order is school, operation, account, four numbers, five text values,
                // two dates, then the analysis step. On the first load intB to intE are still 0,
                // but on a reload after Send they hold the values of the last item sent.
                string uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB+ "/" + anaStep.ToString();
                string response = await httpClient.GetStringAsync(uri);
                // The raw JSON is kept in settings, and the list is parsed from that stored copy.
                Helpers.Settings.svDF_QuStreem = null;
                Helpers.Settings.svDF_QuStreem = response;

                // The items are bound directly. Send later reads them back from ItemsSource, so
                // this list is the one whose values get saved.
                var List = Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<sp_MobApp_ABC_Get>>(Helpers.Settings.svDF_QuStreem);
                ItemsListView.ItemsSource = List;

                Position = 0;
                IsBusy = false;
            }
            catch (Exception ex)
            {
                // Any failure, network or parse, leaves the previous items in place and only
                // clears the busy flag.
                var res = ex;
                IsBusy = false;
            }
        }


        /// <summary>
        /// Subscribes each time the popup appears. OnDisappearing removes the handler, so
        /// reappearing does not attach it twice and a closed popup stops receiving events.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
            }
            catch (Exception ex) { }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }


        #region OnClose

        async void OnClose(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }
        #endregion OnClose

        #region OnDisappearingAnimationBeginAsync
        /// <summary>
        /// Fades to full opacity, so the content stays visible rather than fading out while the
        /// popup closes.
        /// </summary>
        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return Content.FadeTo(1);
        }
        #endregion OnDisappearingAnimationBeginAsync















        /// <summary>
        /// Hides the connection warning label when internet access is available and shows it
        /// otherwise. Exceptions from the fade are ignored.
        /// </summary>
        private async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            try
            {
                if (e.NetworkAccess == NetworkAccess.Internet)
                {

                    await lblConnct.FadeTo(0).ContinueWith(result => { });
                }
                else
                {
                    await lblConnct.FadeTo(1).ContinueWith(result => { });
                }
            }
            catch (Exception ex) { }
        }









        /// <summary>
        /// Closes the popup the same way as OnClose, but any error from popping is ignored.
        /// </summary>
        async void ImageButton_Clicked(object sender, EventArgs e)
        {
            try { await PopupNavigation.Instance.PopAsync(true); } catch (Exception ex) { }
        }


        private void MsgShw_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
        }



        /// <summary>
        /// Saves every item, then asks the server how many questions remain. The steps run in
        /// order: animate the button, check connectivity, send each item, fetch the remaining
        /// count, then either reload or close.
        /// </summary>
        private async void Send_Clicked(object sender, EventArgs e)
        {
            // Grows the button to twice its size and back, about half a second in total, before
            // any work starts.
            await Send.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await Send.ScaleTo(1, 100, Easing.CubicIn);


            // Connectivity is checked once, before the loop. A connection lost midway shows up as
            // per-item failures, which are caught inside the loop.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                // Serialising ItemsSource and reading it back gives a typed List copy of whatever
                // ItemsSource holds, with each item's current property values.
                var jsonX = JsonConvert.SerializeObject(ItemsListView.ItemsSource);
                var List = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(jsonX);
                var filter = List?.Count();

                #region NULL
                // A null source serialises to JSON null and comes back as null, which triggers
                // this "no data" alert.
                if (List == null)
                {
                    await DisplayAlert("تنبيه", "لاتوجد بيانات", "موافق");
                }
                #endregion

                else
                {
                    IsBusy = true;
                    try
                    {
                        // One save request per item, each awaited in turn, so items are sent
                        // strictly one after another.
                        foreach (var itemX in List)
                        {
                            xTxORD = itemX.INTX_H;

                            // Each answer flag becomes "1" only when it is true; anything else,
                            // including null if the property is nullable, is sent as "0".
                            if (itemX.poll_a_b1 == true) { strA = "1"; }else { strA = "0"; }
                            if (itemX.poll_a_b2 == true) { strB = "1"; } else { strB = "0"; }
                            if (itemX.poll_a_b3 == true) { strC = "1"; } else { strC = "0"; }
                            if (itemX.poll_a_b4 == true) { strD = "1"; } else { strD = "0"; }
                            if (itemX.poll_a_b5 == true) { strE = "1"; } else { strE = "0"; }

                            // The two extra text segments are always "0" in this request.
                            strF = "0";
                            strG = "0";

                            // An empty or null note is sent as "0" so the route keeps a non-empty
                            // segment; any other note is escaped so it stays a single segment.
                            if (itemX.STRX_N == null ||itemX.STRX_N == "") { strNotX = "0"; } else { strNotX = Uri.EscapeDataString(itemX.STRX_N); }

                            datA = Helpers.Settings.svSYS_DatSlct;
                            datB = Helpers.Settings.svSYS_DatSlct;

                            try
                            {

                                // intA here is the user type, not the account number used by the
                                // get requests. intB to intD carry the item's numbers from INTX_A,
                                // INTX_B and INTX_C.
                                xOpX = 203; //Set
                                intA = Convert.ToInt32(Helpers.Settings.svSYS_UsrTyp);
                                intB = itemX.INTX_A;
                                intC = itemX.INTX_B;
                                intD = itemX.INTX_C;
                                intE = 0;
                                intF = 0;
                                intG = 0;

                                // The route order is school, operation, analysis step, seven
                                // numbers, seven flags, the note, then two dates. This differs
                                // from the get route, where the step comes last.
                                string uri = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;

                                IsBusy = true;
                                string response = await httpClient.GetStringAsync(uri);
                                IsBusy = false;

                                // The response body must be an integer, and a positive value
                                // counts as a saved item. A non-numeric body throws and is handled
                                // by the catch below, so the loop continues with the next item.
                                if (Convert.ToInt32(response) > 0)
                                {
                                    // sldrVx is never reset, so the number shown counts all
                                    // successful saves since the popup opened, across repeated
                                    // Sends.
                                    sldrVx = sldrVx + 1;
                                    QuSaveNotC.Text = "تم الحفظ ( " + sldrVx.ToString() + " )";
                                }
                                IsBusy = false;
                            }
                            catch (Exception ex)
                            {
                                var res = ex;
                                IsBusy = false;
                            }


                        }
                        // Restores the label to the prompt with the count held before this Send.
                        // It is updated again below once the server answers.
                        QuSaveNotC.Text = "قم بالحفظ بعد الإجابة عن الأسئلة ( " + quCnt.ToString() + " )";
                        try { 
                        // 202 asks the server for the remaining count. The route reuses intB to
                        // intE and strA to strE as the loop left them for the last item.
                        xOpX = 202; //Get 
                        intA = Helpers.Settings.svSYS_AccNo;
                        IsBusy = true;
                        string uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB+ "/" + anaStep.ToString();
                        string response = await httpClient.GetStringAsync(uri);
                        var jsonX2 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);
                        // The first row's INTX_A is read as the number of unanswered questions. An
                        // empty list throws here and lands in the catch, leaving QuCnt unchanged.
                        QuCnt = jsonX2[0].INTX_A;

                        QuSaveNotC.Text = "قم بالحفظ بعد الإجابة عن الأسئلة ( " + QuCnt.ToString() + " )";

                        IsBusy = false;}
                        catch (Exception ex)
                        {
                            IsBusy = false;
                        }

                        // okAct is true only when the count is zero or less. If the count fetch
                        // failed, the earlier QuCnt decides.
                        var okAct = false;
                        if (QuCnt > 0) { okAct = false; } else { okAct = true; }

                        if (okAct == false)
                        {
                            await DisplayAlert("إشعار", "لم يتم الإجابة عن بعض الأسئلة : " + quCnt.ToString(), "موافق");

                            // Reloads the list so the user sees the server's current state and can
                            // complete the rest; the popup stays open.
                            LoadItemsCommand();
                        }
                        else
                        {
                            // Confirms the save and closes the popup, without reloading the list.
                            await DisplayAlert("إشعار", "تم الحفظ : " + QuCnt.ToString(), "موافق");
                            await PopupNavigation.Instance.PopAsync(true);
                        }
                    }
                    catch (Exception ex)
                    {
                        var res = ex;

                        // Reached when something outside the per-item and count-fetch catches
                        // fails. The message says the server may reject the symbols / + ? in the
                        // input.
                        await DisplayAlert("خطأ", "قد تكون استخدمت رموز ( / + ؟ ) لايقبلها السيرفر   xx", "موافق");
                    }

                    // Clears the busy flag after the whole save cycle, whatever path it took.
                    IsBusy = false;
                }
            }
            else
            {
                await DisplayAlert("خطأ", "لايتوفر اتصال بالانترنت", "موافق");
            }
        }


        /// <summary>
        /// Moves the bound Position forward one step each time the checkbox wired to this handler
        /// changes, whether it becomes checked or unchecked.
        /// </summary>
        private void ChkSCla_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            try
            {
                Position += 1;
            }
            catch (Exception ex) { }
        }


        /// <summary>
        /// Count of successful item saves, shown on the label during Send.
        /// </summary>
        int sldrVx = 0;

    }
}
