/*
 * Shows a list of messages in a popup, lets the user move through them, view an item's image
 * enlarged, open its link and send a note back to a web backend. The constructor reads the
 * starting state from Settings, and OnAppearing fills ItemsListView by deserializing the JSON in
 * Settings.svDF_AgMsgStreem. OnCurrentItemChanged stores the selected item and its message number,
 * which arrSav_Clicked later sends. arrSav_Clicked builds a slash-separated GET request from the
 * fields below, the current MsgNo and the user's note. OnSizeAllocated recalculates font and
 * spacing values from the page width, and BindingContext = this lets XAML bindings pick them up
 * through the notifying properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class APopupMsgAlarm : PopupPage
    {

        /// <summary>
        /// Operation code sent as the second path segment after the school number. It is 0 until
        /// arrSav_Clicked sets it just before building the request.
        /// </summary>
        private int xOpX = 0;

        /// <summary>
        /// One HttpClient per popup instance, used only by the save request in arrSav_Clicked.
        /// </summary>
        private readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Read once when the popup is created, so later changes to the setting do not reach an
        /// open popup.
        /// </summary>
        private readonly int anaStep = Settings.svSYS_CurAnaStep;

        /// <summary>
        /// Numeric path segments of the save request. Only intA (account number) and intB (message
        /// number) are assigned, so the other five are always sent as "0".
        /// </summary>
        private int intA = 0;
        private int intB = 0;
        private int intC = 0;
        private int intD = 0;
        private int intE = 0;
        private int intF = 0;
        private int intG = 0;

        /// <summary>
        /// Text path segments of the save request. They are never reassigned and are sent
        /// unescaped, so each one appears as "-" in the URL.
        /// </summary>
        private string strA = "-";
        private string strB = "-";
        private string strC = "-";
        private string strD = "-";
        private string strE = "-";
        private string strF = "-";
        private string strG = "-";

        /// <summary>
        /// Holds the user's note at save time. It is the only text segment run through
        /// Uri.EscapeDataString, because a space, '/' or '?' typed by the user would otherwise
        /// break the path.
        /// </summary>
        private string strNotX = "-";

        /// <summary>
        /// Both are set to Settings.svSYS_DatSlct in the constructor and appended to the URL
        /// unescaped as the last two segments.
        /// </summary>
        private string datA = "";
        private string datB = "";




        /// <summary>
        /// Starting values for the bound sizing properties. OnSizeAllocated replaces most of them
        /// on the first layout pass.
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
        /// True means portrait or square, false means landscape. Only the size-change check in
        /// OnSizeAllocated updates it.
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

        /// <summary>
        /// Last size handled by the orientation check. Starting at 0 means the first real
        /// allocation always counts as a change.
        /// </summary>
        private double SWidth = 0;
        private double SHeight = 0;

        /// <summary>
        /// Starts from the stored setting, but the constructor forces it to false, so every popup
        /// opens with zoom off.
        /// </summary>
        private bool _shwImgZoom = Settings.svSYS_shwImgZoom;

        /// <summary>
        /// Both are set only by OnCurrentItemChanged. currentItem stays null until the first
        /// selection, and UpdateLabels and the image handlers read it.
        /// </summary>
        private sp_MobApp_ABC_Get previousItem;
        private sp_MobApp_ABC_Get currentItem;
        private double _screenWidth;
        private double _screenHeight;
        private bool isBusy;

        private int opTxtLinkTyp = 0;
        private int _position;
        private int msgNo;

        public string uri { get; set; }
        private bool imZom = false;

        private string sPkgeNam = Settings.svSYS_StoreAppPkgeNam;

        /// <summary>
        /// Number of queued messages. The constructor uses it to decide whether the multi-message
        /// frame is shown.
        /// </summary>
        private int msgCntX = 0;

        private string msgRepX = "-";

        /// <summary>
        /// acXno is only displayed in entAccNo. The save request takes its account number from
        /// Settings.svSYS_AccNo instead.
        /// </summary>
        public APopupMsgAlarm(int acXno)
        {

            InitializeComponent();

            BindingContext = this;

            entAccNo.Text = acXno.ToString();
            usrXtyP.Text = "0";

            // The multi-message frame appears only when more than one message is queued. A count
            // of 0 or 1 hides it.
            MsgCntX = Settings.svDF_msgCnt;

            if (MsgCntX > 1)
            {
                frmMltyMsg.IsVisible = true;
            }
            else
            {
                frmMltyMsg.IsVisible = false;
            }

            StoreAppPkgeNam = Settings.svSYS_StoreAppPkgeNam;

            // Zoom is reset in the view, the bound flag and the stored setting, so an earlier
            // popup that closed while zoomed does not reopen zoomed.
            ImgXzoom.IsVisible = false;
            ImZom = false;

            shwImgZoom = false;
            Settings.svSYS_shwImgZoom = false;

            this.datA = Settings.svSYS_DatSlct;
            this.datB = Settings.svSYS_DatSlct;

        }

        



        /// <summary>
        /// Reloads the list on every appearance, not only the first.
        /// </summary>
        protected override void OnAppearing()
        {

            base.OnAppearing();

            try
            {
                // If the setting is null or not valid JSON, the exception is swallowed and the
                // list keeps its previous ItemsSource. A JSON text of null returns null, which
                // makes OrderBy throw into the same empty catch.
                IEnumerable<sp_MobApp_ABC_Get> getStreem = JsonConvert.DeserializeObject<IEnumerable<sp_MobApp_ABC_Get>>(Settings.svDF_AgMsgStreem);

                // Items are sorted by INTX_A, and ToList gives the view a fixed list instead of a
                // lazy query.
                ItemsListView.ItemsSource = getStreem.OrderBy(x => x.INTX_A).ToList();

            }
            catch (Exception)
            {

            }


        }

        /// <summary>
        /// Closes this popup by removing the top page of the popup stack.
        /// </summary>
        private async void OnClose(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        // ### ANIMATIONS ###
        protected override Task OnDisappearingAnimationBeginAsync()
        {
            // Animates opacity toward fully visible, which replaces the default fade-out when the
            // popup closes.
            return Content.FadeTo(1);
        }


        /// <summary>
        /// Fires each time the carousel moves to another item, including the first item after the
        /// list is filled.
        /// </summary>
        void OnCurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            try
            {
                previousItem = e.PreviousItem as sp_MobApp_ABC_Get;
                currentItem = e.CurrentItem as sp_MobApp_ABC_Get;


                // When the list is empty, currentItem is null and the NullReferenceException is
                // swallowed, so MsgRepX, MsgNo and the labels keep their old values. Setting
                // MsgShw to 0 changes the item object itself, not a copy.
                MsgRepX = currentItem.STRX_E;
                MsgNo = currentItem.INTX_B;
                currentItem.MsgShw = 0;

                UpdateLabels();

            }
            catch (Exception)
            {
                
            }

        }

        /// <summary>
        /// Every value here comes from the width only; height is used just for the orientation
        /// check at the end. All values are recalculated on each size change, including rotation.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // ### Forms unit point SIZING  FOR RSPONSIVE APP ###

            ScreenWidth = width;
            ScreenHeight = height;

            Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // Width picks the divisor for the font offset. For example, 400 gives 1, 600 gives
            // 600/70 = 8, 800 gives 800/60 = 13 and 1000 gives 1000/50 = 20. Above 450 the offset
            // jumps from 1 to about 6, because 451/70 = 6.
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

            // Each size is a base value plus the user's stored font adjustment plus the width
            // offset. At width 800 with an adjustment of 0, FontOpcSmall is 14 + 0 + 13 = 27.
            // FontOpcTitle is not recalculated and stays 25.
            FontOpcMicroCapSz = 7 + (int)(Settings.svSYS_FontOpcDisplyUsrFSz) + FontOpcDifBy;
            FontOpcMicro = 10 + (int)(Settings.svSYS_FontOpcDisplyUsrFSz) + FontOpcDifBy;
            FontOpcSmall = 14 + (int)(Settings.svSYS_FontOpcDisplyUsrFSz) + FontOpcDifBy;
            FontOpcMedium = 17 + (int)(Settings.svSYS_FontOpcDisplyUsrFSz) + FontOpcDifBy;
            FontOpcLarge = 22 + (int)(Settings.svSYS_FontOpcDisplyUsrFSz) + FontOpcDifBy;
            FontOpcUsrNamSiz = 11;

            // Integer division halves the offset and rounds down, so an offset of 13 gives 10 + 6
            // = 16.
            FontOpcMicroCap = 10 + FontOpcDifBy / 2;

            // This block and the ones after it keep fixed spacing values up to width 500 and scale
            // them with width above that. The first two conditions cover every width except NaN,
            // which is the only case that reaches the final else.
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
                // For example, width 800 gives X2X 3, X3X 5 and X5X 8. Just above 500 the
                // divisions return roughly the fixed values, so there is no jump at the boundary.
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
            else if (width > 500 )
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
                // Width 800 gives X10X 16, X15X 24 (800/33 = 24.2, rounded down), X20X 32, X25X 40
                // and X30X 53.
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

            // ScreenWidth was set to width at the top of the method, so this gives the same X50X
            // as the block above.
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
                // Width 800 gives 160. Up to 500 the value stays 100, which matches the 500/5
                // result at the boundary.
                FontOpcX100X = (int)(ScreenWidth / 5);
            }
            else
            {
                FontOpcX100X = 100;

            }


            // No Move Portrait landscap Hack for Nokia 7 plus 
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

        // ## Navigation Vars ##
        public double ScreenWidth
        {
            // Each bindable property below stores its value and then calls OnPropertyChanged. With
            // no argument, that call passes the property's own name, so XAML bindings that use the
            // name refresh. It raises the event even when the new value equals the old one.
            get => _screenWidth;

            set
            {
                _screenWidth = value;
                OnPropertyChanged();
            }
        }

        public double ScreenHeight
        {
            get => _screenHeight;

            set
            {
                _screenHeight = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcHeigh
        {
            get => _fontOpcHeigh;

            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged();
            }
        }


        public int FontOpcDifBy
        {
            get => _fontOpcDifBy;

            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcUsrNamSiz
        {
            get => _fontOpcUsrNamSiz;

            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged();
            }
        }

        public int FontOpcMicroCapSz
        {
            get => _fontOpcMicroCapSz;

            set
            {
                _fontOpcMicroCapSz = value;

                OnPropertyChanged();
            }
        }

        public int FontOpcMicroCap
        {
            get => _fontOpcMicroCap;

            set
            {
                _fontOpcMicroCap = value;

                OnPropertyChanged();
            }
        }

        public int FontOpcMicro
        {
            get => _fontOpcMicro;

            set
            {
                _fontOpcMicro = value;

                OnPropertyChanged();
            }
        }

        public int FontOpcSmall
        {
            get => _fontOpcSmall;

            set
            {
                _fontOpcSmall = value;

                OnPropertyChanged();
            }
        }

        public int FontOpcMedium
        {
            get => _fontOpcMedium;

            set
            {
                _fontOpcMedium = value;

                OnPropertyChanged();
            }
        }


        public int FontOpcLarge
        {
            get => _fontOpcLarge;

            set
            {
                _fontOpcLarge = value;

                OnPropertyChanged();
            }
        }


        public int FontOpcTitle
        {
            get => _fontOpcTitle;

            set
            {
                _fontOpcTitle = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// XAML can bind visibility to this flag to hide elements in landscape. It is true for
        /// portrait or square sizes.
        /// </summary>
        public bool HidLndScp
        {
            get => hidLndScp;

            set
            {
                hidLndScp = value;

                OnPropertyChanged();
            }
        }

        public int FontOpcX2X
        {
            get => _fontOpcX2X;

            set
            {
                _fontOpcX2X = value;

                OnPropertyChanged();
            }
        }

        public int FontOpcX3X
        {
            get => _fontOpcX3X;

            set
            {
                _fontOpcX3X = value;

                OnPropertyChanged();
            }
        }

        public int FontOpcX5X
        {
            get => _fontOpcX5X;

            set
            {
                _fontOpcX5X = value;

                OnPropertyChanged();
            }
        }

        public int FontOpcX10X
        {
            get => _fontOpcX10X;

            set
            {
                _fontOpcX10X = value;

                OnPropertyChanged();
            }
        }

        public int FontOpcX15X
        {
            get => _fontOpcX15X;

            set
            {
                _fontOpcX15X = value;

                OnPropertyChanged();
            }
        }

        public int FontOpcX20X
        {
            get => _fontOpcX20X;

            set
            {
                _fontOpcX20X = value;

                OnPropertyChanged();
            }
        }

        public int FontOpcX25X
        {
            get => _fontOpcX25X;

            set
            {
                _fontOpcX25X = value;

                OnPropertyChanged();
            }
        }

        public int FontOpcX30X
        {
            get => _fontOpcX30X;

            set
            {
                _fontOpcX30X = value;

                OnPropertyChanged();
            }
        }

        public int FontOpcX50X
        {
            get => _fontOpcX50X;

            set
            {
                _fontOpcX50X = value;

                OnPropertyChanged();
            }
        }

        public int FontOpcX100X
        {
            get => _fontOpcX100X;

            set
            {
                _fontOpcX100X = value;

                OnPropertyChanged();
            }
        }

        public bool IsBusy
        {
            get => isBusy;

            set
            {
                isBusy = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Never assigned in this file outside its setter, so it stays 0 unless a binding writes
        /// it.
        /// </summary>
        public int OpTxtLinkTyp
        {
            get => opTxtLinkTyp;

            set
            {
                opTxtLinkTyp = value;

                OnPropertyChanged();
            }
        }

        public int Position
        {
            get => _position;

            set
            {
                _position = value;

                OnPropertyChanged();
            }
        }

        public int MsgNo
        {
            get => msgNo;

            set
            {
                msgNo = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Bindings must use this exact lowercase name. It mirrors Settings.svSYS_shwImgZoom only
        /// where the handlers write both.
        /// </summary>
        public bool shwImgZoom
        {
            get => _shwImgZoom;

            set
            {
                _shwImgZoom = value;

                OnPropertyChanged();
            }
        }


        public bool ImZom
        {
            get => imZom;

            set
            {
                imZom = value;

                OnPropertyChanged();
            }
        }

        public string StoreAppPkgeNam
        {
            get => sPkgeNam;

            set
            {
                sPkgeNam = value;

                OnPropertyChanged();
            }
        }

        public int MsgCntX
        {
            get => msgCntX;

            set
            {
                msgCntX = value;

                OnPropertyChanged();
            }
        }

        public string MsgRepX
        {
            get => msgRepX;

            set
            {
                msgRepX = value;

                OnPropertyChanged();
            }
        }

        #region Logika Helpers

        /// <summary>
        /// Needs currentItem to be non-null, so it is only called after OnCurrentItemChanged has
        /// set it. The message number and link text shown here are what the save and link handlers
        /// read later.
        /// </summary>
        void UpdateLabels()
        {
            OpTypCap.Text = currentItem.STRX_A;
            entMsgRepX.Text = currentItem.STRX_E;
            entOpXno.Text = currentItem.INTX_B.ToString();

            EntUri.Text = currentItem.STRX_F;

            // Shows whatever Position holds. No code here changes it.
            entCurPosX.Text = Position.ToString();


        }

        #endregion

        /// <summary>
        /// Pulses the back button: it scales up, waits, then scales back before the popup closes.
        /// The close call is wrapped because PopAsync throws when the popup stack is already empty.
        /// </summary>
        private async void ImageButton_Clicked(object sender, EventArgs e)
        {

            await this.arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(250);
            await this.arr2back.ScaleTo(1, 100, Easing.CubicIn);

            try
            {
                await PopupNavigation.Instance.PopAsync();
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Works as a toggle on shwImgZoom. Turning zoom on loads the current item's STRX_D as the
        /// image source. Turning it off only clears the flags; hiding and clearing the image is
        /// done by ImgXzoom_Clicked.
        /// </summary>
        private void ImgX_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (shwImgZoom)
                {

                    shwImgZoom = false;
                    Settings.svSYS_shwImgZoom = false;

                }
                else
                {

                    shwImgZoom = true;
                    Settings.svSYS_shwImgZoom = true;
                    ImgXzoom.IsVisible = true;
                    ImZom = false;

                    ImgXzoom.Source = currentItem.STRX_D;

                }

            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Because this method is marked obsolete, the compiler gives no warning for the obsolete
        /// Device.OpenUri call inside it.
        /// </summary>
        [Obsolete]
        private void ic_lnk_Clicked(object sender, EventArgs e)
        {
            // The link text is opened only when it is an absolute URI.
            if (Uri.TryCreate(EntUri.Text, UriKind.Absolute, out Uri link))
            {
                Device.OpenUri(link);
            }
        }

        /// <summary>
        /// Animations run first. Within the inner try, any failure in the request, in parsing the
        /// reply or in the alerts resets IsBusy and shows the server-character warning.
        /// </summary>
        private async void arrSav_Clicked(object sender, EventArgs e)
        {
            try
            {
                await arrSav.ScaleTo(2, 100, Easing.CubicInOut);
                await Task.Delay(500);
                await arrSav.ScaleTo(1, 100, Easing.CubicIn);

               try
                {


                    IsBusy = true;

                    // Replaces an empty or null note with "-" so the note path segment is never
                    // empty.
                    if ((EntNotX.Text == "") || (EntNotX.Text == null))
                    {
                        EntNotX.Text = "-";
                    }

                    this.xOpX = 48;

                    // The account number comes from settings, and the message number is the one
                    // stored when the carousel last moved.
                    this.intA = Settings.svSYS_AccNo;
                    this.intB = MsgNo;
                    this.strNotX = (this.EntNotX.Text);


                    // The path has 20 segments after the route name: school number, 48, anaStep,
                    // intA to intG, strA to strG, the escaped note, datA and datB. An example is
                    // .../SpQuraanABCSET/{school}/48/{step}/{account}/{message}/0/0/0/0/0/-/-/-/-/-/-/-/{note}/{date}/{date}.
                    string requestUriX = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + 
                         "/" + this.xOpX.ToString() + 
                         "/" + this.anaStep.ToString() +
                         "/" + this.intA.ToString() + "/" + this.intB.ToString() + "/" + this.intC.ToString() + "/" + this.intD.ToString() + "/" + this.intE.ToString() + "/" + this.intF.ToString() + "/" + this.intG.ToString() + 
                         "/" + this.strA + "/" + this.strB + "/" + this.strC + "/" + this.strD + "/" + this.strE + "/" + this.strF + "/" + this.strG +  "/" + Uri.EscapeDataString(this.strNotX) +
                         "/" + this.datA + "/" + this.datB;

                    this.IsBusy = true;

                    // GetStringAsync throws on a non-success HTTP status. That sends control to
                    // the inner catch with IsBusy still true, where it is reset.
                    var result = await this.httpClient.GetStringAsync(requestUriX);

                    this.IsBusy = false;


                    // The reply must be a plain integer; any other text throws FormatException
                    // into the inner catch. A positive value means saved: a notice is shown and
                    // the popup closes. Zero or a negative value shows a not-saved notice and
                    // keeps the popup open so the note can be edited.
                    if (Convert.ToInt32(result) > 0)
                    {

                        await DisplayAlert("إشعار", "تم الحفظ", "موافق");

                        try
                        {
                            await PopupNavigation.Instance.PopAsync();
                        }
                        catch (Exception)
                        {

                        }

                    }
                    else
                    {

                        await DisplayAlert("إشعار", "لم يتم الحفظ", "موافق");

                    }



                }
                catch (Exception)
                {
                   // The message tells the user the server may have rejected some of the
                   // characters they used. Any failure in the inner block shows this same message.
                   IsBusy = false;
                   await DisplayAlert("خطأ", "قد تكون استخدمت رموز لايقبلها السيرفر ", "موافق");
                }






            }
            catch (Exception)
            {

                
            }

        }


        /// <summary>
        /// Closes the enlarged image and clears its source. It does not write
        /// Settings.svSYS_shwImgZoom, so the stored setting stays true until ImgX_Clicked toggles
        /// it again or a new popup resets it.
        /// </summary>
        private void ImgXzoom_Clicked(object sender, EventArgs e)
        {
            try
            {
                ImgXzoom.Source = null;
                ImgXzoom.IsVisible = false;
                ImZom = false;
                shwImgZoom = false;
            }
            catch (Exception)
            {
                
            }
            
        }

        /// <summary>
        /// Checking the box moves focus to the note entry so the user can type straight away.
        /// Unchecking does nothing.
        /// </summary>
        private void MsgShw_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (MsgShw.IsChecked)
            {
                EntNotX.Focus();
            }

        }
    }

}
