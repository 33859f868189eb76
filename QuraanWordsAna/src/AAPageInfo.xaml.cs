/*
 * Shows a page that lists guide entries parsed from a JSON string in app settings, and lets the
 * user send a note about the current page to a backend web API. The page is its own binding
 * context. OnSizeAllocated recomputes a set of width-scaled font and spacing properties that raise
 * change notifications, and both it and OnAppearing reload the list through Get_R_ABC.
 * SendIcn_Clicked copies values into shared fields, joins them as slash-separated URL segments and
 * issues a GET; a positive integer reply counts as success. When the name entry holds one fixed
 * text, ShwKeyE reveals a key entry, OnItemSelected loads a chosen entry's id and text, and the
 * send goes to a different route.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

using System.Net.Http;
using System.Threading.Tasks;
using System.Linq;
using Newtonsoft.Json;
using System.Collections.Generic;

using QuraanWordsAna.Models;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AAPageInfo : ContentPage
    {

        /// <summary>
        /// One client per page instance, reused by both send paths.
        /// </summary>
        private readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// Operation code and integer URL segments. These are fields, not locals, so a send path
        /// that doesn't assign one reuses whatever the previous send left there, or zero before any
        /// send.
        /// </summary>
        private int xOpX;
        private int xLng = 1;
        private int intA;
        private int intB;
        private int intC;
        private int intD;
        private int intE;
        private int intF;
        private int intG;
        /// <summary>
        /// Last size acted on by OnSizeAllocated. Both start at zero, so the first allocation
        /// always counts as a change.
        /// </summary>
        private double SWidth;
        private double SHeight;

        /// <summary>
        /// Text URL segments, default "0". The edit path never assigns strA to strG, so after a
        /// normal send it resends that send's escaped page name, name and link.
        /// </summary>
        private string strA = "0";
        private string strB = "0";
        private string strC = "0";
        private string strD = "0";
        private string strE = "0";
        private string strF = "0";
        private string strG = "0";
        /// <summary>
        /// Escaped note text, sent as the third-to-last URL segment.
        /// </summary>
        private string strNotX = "0";
        /// <summary>
        /// Both date segments receive the same settings value on each send.
        /// </summary>
        private string datA = "0";
        private string datB = "0";
        public string uri { get; set; }
        public int msGCnt { get; set; }
        public string URL { get; set; }
        public bool ImgUp { get; set; }
        public string ImageUrl { get; set; }
        public string VideoUrl { get; set; }
        public int imgPerOrd {get; set;}
        public int SYSUsrTyp { get; set; }
        /// <summary>
        /// Link type code, sent as both intB and intG on the normal send path.
        /// </summary>
        public int LinkTypX = 998;
        public string LinkPathX { get; set; }


        /// <summary>
        /// Backing fields for the bindable sizes. Most are overwritten by OnSizeAllocated, so these
        /// initial values only hold until the first layout pass.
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
        private double _screenWidth;
        private double _screenHeight;
        private bool isBusy;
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
        private string chatTim ="";
        /// <summary>
        /// Stays "-" until Get_R_ABC finds a guide entry whose link contains "http";
        /// YTubeLnk_Clicked opens whatever it holds.
        /// </summary>
        private string ytubeLnkPath = "-";
        private string itmId = "0";
        private bool shwZoom;
        private bool shwKeyE;


        /// <summary>
        /// pgNam is the page name that the normal send escapes into strA, and pgCap is the caption
        /// shown in lblCurOpXno. Any exception during setup is swallowed, so a failed control
        /// lookup leaves the defaults already assigned.
        /// </summary>
        public AAPageInfo(string pgNam, string pgCap)
        {
            InitializeComponent();
            // Lets XAML bindings resolve directly to this page's properties, such as the font
            // sizes, IsBusy, ShwZoom and ShwKeyE.
            BindingContext = this;


            try
            {
                // Three fixed choices. The selected index, 0 to 2, is later sent as intF and
                // mirrored into EntDescTyp by slcDescTyp_SelectedIndexChanged.
                List<string> pickerList = new List<string>();
                pickerList.Add("إضافة شرح وتوضيح");
                pickerList.Add("رأي وتعليق ");
                pickerList.Add(" طلب تعديل وإضافة");
                slcDescTyp.ItemsSource = pickerList;
                slcDescTyp.SelectedIndex = 0;
                EntDescTyp.Text ="0";
                ImageUrl = "-";
                VideoUrl = "-";
                EntNotX.Text = "";
                ShwKeyE = false;
                LinkPathX = "-";
                EntDescTyp.Text = "0";
                EntCurOpXno.Text = pgNam;
                lblCurOpXno.Text = pgCap;
                SYSUsrTyp = 0;
            }
            catch (Exception d)
            {
            }

        }
        /// <summary>
        /// Reloads the guide list on every appearance, so returning to the page reflects the
        /// current settings stream.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ZoomXDo();
            Get_R_ABC();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            ScreenWidth = width;
            ScreenHeight = height;

            // Publishes the current width through app settings, truncated to an int.
            Helpers.Settings.svSYS_FontOpcDisplyWidth = (int)width;
            // Picks a width-based font increment. For example, width 630 falls in the middle band
            // and gives (int)(630 / 70) = 9, while width 900 gives 900 / 50 = 18.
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







            // Each size is its base value plus the user's font-size setting plus the width
            // increment. With an increment of 9 and a user setting of 0, FontOpcSmall becomes 23
            // and FontOpcLarge becomes 31.
            FontOpcMicroCapSz = 7 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcUsrNamSiz = 11;
            // Integer division halves the increment, so an increment of 9 gives 10 + 4 = 14. The
            // user font setting is not added here.
            FontOpcMicroCap = 10 + FontOpcDifBy / 2;









            // The spacing values stay fixed up to width 500 and then scale with width. At width
            // 630: X5X = 6, X2X = 2, X3X = 4, X10X = 12, X15X = 19, X20X = 25, X25X = 31, X30X =
            // 42, X50X = 63.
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





            // ScreenWidth was set from width at the top of this method, so at width 630 this gives
            // 126.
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






            // Reloading the list and switching orientation only happens when the size actually
            // differs from the last one handled. Repeated allocations of the same size therefore
            // skip the JSON parse.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;
                ScreenWidth = width;
                ScreenHeight = height;
                Get_R_ABC();
                ZoomXDo();

                // Wider than tall is treated as landscape: the stacks change direction, the
                // caption uses the smaller font, and HidLndScp turns false. Portrait does the
                // opposite.
                if (width > height)
                {
                    Stk4ScpNotXa.Orientation = StackOrientation.Horizontal;
                    Stk4ScpNotXb.Orientation = StackOrientation.Vertical;
                    Stk4ScpLplCap.Orientation = StackOrientation.Horizontal;
                    lblCap.FontSize = FontOpcMicroCap;
                    HidLndScp = false;
                }
                else
                {
                    Stk4ScpNotXa.Orientation = StackOrientation.Vertical;
                    Stk4ScpNotXb.Orientation = StackOrientation.Horizontal;
                    Stk4ScpLplCap.Orientation = StackOrientation.Vertical;
                    lblCap.FontSize = FontOpcSmall;
                    HidLndScp = true;

                }





            }

        }





        /// <summary>
        /// Each bindable property stores its value and raises OnPropertyChanged, so bound views
        /// refresh whenever code such as OnSizeAllocated assigns it.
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




        /// <summary>
        /// Bindable but never assigned in this page's code, so it keeps its empty default.
        /// </summary>
        public string ChatTim
        {
            get { return chatTim; }
            set
            {
                chatTim = value;
                OnPropertyChanged(nameof(ChatTim));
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


        public string YTubeLnkPath
        {
            get { return ytubeLnkPath; }
            set
            {
                ytubeLnkPath = value;
                OnPropertyChanged(nameof(YTubeLnkPath));
            }
        }

        public bool ShwZoom
        {
            get { return shwZoom; }
            set
            {
                shwZoom = value;
                OnPropertyChanged(nameof(ShwZoom));
            }
        }


        public string ItmID
        {
            get { return itmId; }
            set
            {
                itmId = value;
                OnPropertyChanged(nameof(ItmID));
            }
        }


        public bool ShwKeyE
        {
            get { return shwKeyE; }
            set
            {
                shwKeyE = value;
                OnPropertyChanged(nameof(ShwKeyE));
            }
        }



        /// <summary>
        /// Parses the guide list from settings and binds it, then picks the link for YTubeLnk. An
        /// empty or bad stream, a null LinkPath, or no entry with an http link throws, and the
        /// empty catch leaves YTubeLnkPath unchanged.
        /// </summary>
        private void Get_R_ABC()
        {
            try
            {
                var sp_appUseGui = JsonConvert.DeserializeObject<List<sp_appUseGuide>>(Helpers.Settings.svDF_AppUseGuideStreem);
                // The list is bound before the link lookup, so a failure in the lookup still
                // leaves the list showing. Entries are ordered by DescBy, then ordX, then Id.
                ItemsListView.ItemsSource =
                    sp_appUseGui.OrderBy(x => x.DescBy)
                                                            .ThenBy(x => x.ordX)
                                                            .ThenBy(x => x.Id);


                // Among entries whose LinkPath contains "http" and whose Id is positive, the
                // smallest Id wins. For example, with matching Ids 7, 3 and 12, entry 3's link is
                // used. Min throws when no entry matches.
                var lst2V2 = sp_appUseGui.Where(c => c.LinkPath.Contains("http"));
                int mxId = Convert.ToInt32(lst2V2.Where(x => x.Id > 0).Min(x => x.Id));

                var lst2V3 = sp_appUseGui.Where(x => x.Id == mxId).ToList();

                YTubeLnkPath = lst2V3[0].LinkPath.ToString();
            }
            catch (Exception d)
            {
            }




        }



        /// <summary>
        /// Pulses the back icon to twice its size and back, then closes this page from the modal
        /// stack. Any failure to pop is swallowed.
        /// </summary>
        async void ImageButton_Clicked(object sender, EventArgs e)
        {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);



            try
            {
                await Navigation.PopModalAsync();
            }
            catch (Exception d)
            {
            }





        }



        /// <summary>
        /// Two paths share this button. If the name entry holds the fixed text, an edit of the
        /// selected item is sent with the key. Otherwise, after confirmation and a network check, a
        /// new note is sent. Both paths report success only when the server replies with an integer
        /// above zero.
        /// </summary>
        async void SendIcn_Clicked(object sender, EventArgs e)
        {
            await SendIcn.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(200);
            await SendIcn.ScaleTo(1, 100, Easing.CubicIn);



            // Edit path. It requires the key entry and sends to the SpMobAppABCSET route without
            // asking for confirmation or checking connectivity.
            if (EntDescByNam.Text == "711311")
            {
                if (EntKeyX.Text == null || EntKeyX.Text=="")
                {
                    await Application.Current.MainPage.DisplayAlert("خطأ", "لايجب ترك الحقل فارغا", "موافق");
                    EntKeyX.Focus();
                    return;
                }
                else
                {

                    try
                    {
                        IsBusy = true;

                        // Newlines become spaces before escaping. A null note throws here and
                        // lands in the catch below.
                        EntNotX.Text = EntNotX.Text.Replace(System.Environment.NewLine, " ");
                        xOpX = 99599;
                        xLng = 1;
                        intA = App.GuideSys;
                        // ItmID is "0" unless OnItemSelected set it from a tapped entry.
                        intB = Convert.ToInt32(ItmID); ;
                        // A non-numeric key throws FormatException, which the catch below absorbs
                        // with no message.
                        intG = Convert.ToInt32(EntKeyX.Text);
                        strNotX = Uri.EscapeDataString(EntNotX.Text); ;
                        datA = Helpers.Settings.svSYS_DatSlct;
                        datB = Helpers.Settings.svSYS_DatSlct;

                        // Segment order is school number, operation, language, intA to intG, strA
                        // to strG, note, then the two dates. Text segments must already be escaped
                        // so that spaces or slashes cannot split them.
                        string uriP_abc = App.AzureBackendUrl + "/api/SpMobAppABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + xLng + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + intF + "/" + intG + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;

                        IsBusy = true;
                        string uriP_response = await httpClient.GetStringAsync(uriP_abc);
                        IsBusy = false;
                        // A reply that isn't an integer throws into the catch, and a reply of zero
                        // or less shows nothing.
                        if (Convert.ToInt32(uriP_response) > 0)
                        {
                            await DisplayAlert("تنبيه", "تم حفظ التعديل", "موافق");
                            EntNotX.Text = "";
                            // After success the note is cleared, shrunk back to the name entry's
                            // height, the zoom view is hidden and the frame is docked at the
                            // bottom.
                            EntNotX.HeightRequest = EntDescByNam.HeightRequest;
                            ShwZoom = false;
                            frmShwScreen.HorizontalOptions = LayoutOptions.FillAndExpand;
                            frmShwScreen.VerticalOptions = LayoutOptions.EndAndExpand;




                        }


                    }
                    catch (Exception d)
                    {
                        // Failures on this path only clear the busy flag; the user gets no
                        // message.
                        IsBusy = false;
                    }

                }




            }
            else
            {










                // Normal path. Nothing is sent unless the user confirms the dialog.
                if (await DisplayAlert("تنبيه", "هل تريد بالتاكيد ارسال المشاركة..؟", "نعم", "لا"))
                {

                    // A blank name becomes "-" so its URL segment is never empty.
                    if (EntDescByNam.Text == null || EntDescByNam.Text == "")
                    {
                        EntDescByNam.Text = "-";
                    }


                    // An empty note is rejected only after the connectivity check, so offline
                    // users see the connection error first.
                    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                    {
                        if (EntNotX.Text == null || EntNotX.Text == "")
                        {
                            await Application.Current.MainPage.DisplayAlert("خطأ", "لايجب ترك الحقل فارغا", "موافق");
                            EntNotX.Focus();
                            return;
                        }
                        else
                        {

                            try
                            {
                                IsBusy = true;

                                EntNotX.Text = EntNotX.Text.Replace(System.Environment.NewLine, " ");
                                xOpX = 50;
                                xLng = 1;
                                intA = App.GuideSys;
                                intB = LinkTypX;
                                intC = 0;
                                intD = 0;
                                // A stored account number of zero is sent as 0, and any other
                                // value is sent as stored.
                                if (Helpers.Settings.svSYS_AccNo == 0)
                                {
                                    intE = 0;
                                }
                                else
                                {
                                    intE = Helpers.Settings.svSYS_AccNo;
                                }

                                // The picker index records which of the three note kinds was
                                // chosen.
                                intF = slcDescTyp.SelectedIndex;
                                intG = LinkTypX;
                                // Page name, name, link and note are percent-escaped so that each
                                // stays a single path segment. Null page name and link fall back
                                // to empty strings.
                                strA = Uri.EscapeDataString(EntCurOpXno.Text ?? "");
                                strB = Uri.EscapeDataString(EntDescByNam.Text);
                                strG = Uri.EscapeDataString(LinkPathX ?? "");
                                strNotX = Uri.EscapeDataString(EntNotX.Text); ;
                                datA = Helpers.Settings.svSYS_DatSlct;
                                datB = Helpers.Settings.svSYS_DatSlct;

                                // Same segment layout as the edit path but on the SpQuraanABCSET
                                // route with operation 50. strC to strF are not assigned here, so
                                // they still hold "0" or earlier values.
                                string uriP_abc = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + xLng + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + intF + "/" + intG + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;

                                IsBusy = true;
                                string uriP_response = await httpClient.GetStringAsync(uriP_abc);
                                IsBusy = false;
                                // Any positive integer reply counts as saved.
                                if (Convert.ToInt32(uriP_response) > 0)
                                {
                                    await DisplayAlert("إشعار", "تم الحفظ", "موافق");
                                    EntNotX.Text = "";
                                    EntNotX.HeightRequest = EntDescByNam.HeightRequest;
                                    ShwZoom = false;
                                    frmShwScreen.HorizontalOptions = LayoutOptions.FillAndExpand;
                                    frmShwScreen.VerticalOptions = LayoutOptions.EndAndExpand;




                                }


                            }
                            catch (Exception d)
                            {
                                IsBusy = false;
                                // Any exception, whether from the request, a server error or a
                                // non-numeric reply, shows the same message that the server did
                                // not accept some characters.
                                await DisplayAlert("خطأ", "قد تكون استخدمت رموز لايقبلها السيرفر ", "موافق");
                            }

                        }

                    }
                    else
                    {
                        await DisplayAlert("خطأ", "لايتوفر اتصال بالانترنت", "موافق");
                        IsBusy = false;
                    }

                }
                else
                {
                    // Declining the confirmation only shows a not-saved notice; no fields are
                    // touched.
                    await DisplayAlert("خطأ", "لم يتم الحفظ", "موافق");
                }




            }


        }



        /// <summary>
        /// Keeps EntDescTyp showing the current picker index as text.
        /// </summary>
        private void slcDescTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                EntDescTyp.Text = slcDescTyp.SelectedIndex.ToString();
            }
            catch (Exception d)
            {
            }

        }

        /// <summary>
        /// Opens the link chosen by Get_R_ABC in the system browser. If none was found it is still
        /// "-", and any failure to open is swallowed.
        /// </summary>
        async void YTubeLnk_Clicked(object sender, EventArgs e)
        {
            await YTubeLnk.ScaleTo(2, 50, Easing.SpringOut);
            await Task.Delay(150);
            await YTubeLnk.ScaleTo(1, 50, Easing.SpringIn);

            try
            {
                await Browser.OpenAsync(YTubeLnkPath, BrowserLaunchMode.SystemPreferred);

            }
            catch (Exception d)
            {
            }

        }


        /// <summary>
        /// Pressing return in the name entry shows the key entry only when it holds the fixed text,
        /// and hides it otherwise.
        /// </summary>
        private void EntDescByNam_Completed(object sender, EventArgs e)
        {
            if (EntDescByNam.Text == "711311")
            {

                ShwKeyE = true;
            }
            else
            {

                ShwKeyE = false;
            }

        }


        [Obsolete]
        private void EntDescByNam_Unfocused(object sender, FocusEventArgs e)
        {
            // On iOS the same toggle also runs when the entry loses focus. Other platforms rely on
            // the Completed handler alone.
            if (Device.OS == TargetPlatform.iOS)
            {
                if (EntDescByNam.Text == "711311")
                {

                    ShwKeyE = true;
                }
                else
                {

                    ShwKeyE = false;
                }
            }
        }

        /// <summary>
        /// A null selection, for example when the list is cleared or deselected, is ignored.
        /// </summary>
        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as sp_appUseGuide;
            if (item == null)
                return;

            // Only in edit mode does tapping an entry load its id and note text for the edit send;
            // otherwise the tap changes nothing here.
            if (EntDescByNam.Text == "711311")
            {
                ItmID = item.Id.ToString();

                EntNotX.Text = item.useNotX;
            }
        }
    }
}
