/*
 * A popup page where the user gives a search a title and a description, picks private or public,
 * and saves it to the backend with one HTTP GET whose path carries every value. The constructor
 * fills the visibility picker, copies values from Settings and decides UsrCanRef once. The page is
 * its own BindingContext. Each property setter announces a change with a null name, so all
 * bindings re-read together. OnSizeAllocated recomputes the font and spacing numbers from the
 * width. A successful save stores the returned number and the title in Settings and closes the
 * popup, and every close sends the "OnFileCreated" message.
 */
using QuraanWordsAna.Helpers; // Full namespace for using the Settings object
using Rg.Plugins.Popup.Pages; // Root namespace for all popup pages
using System; // Namespace for functions that create and manage applications
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials; // Provides interfaces for essential device functionality
using Xamarin.Forms; // Namespace for the Xamarin.Forms functionality
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views // Namespace for the application's classes
{
    [XamlCompilation(XamlCompilationOptions.Compile)] // Compile XAML at compile time

    public partial class Op_page_5_addSrch : PopupPage // Op_page_5_addSrch class inherits from PopupPage
    {
        /// <summary>
        /// acXno is shown in entAccNo and read back from that text as intA when saving. Field
        /// initializers have already run from Settings before this body, and the assignments below
        /// overwrite some of them through their properties.
        /// </summary>
        public Op_page_5_addSrch(int acXno)
        {
            InitializeComponent(); // Initialize the components of the current custom page
            // With the page as its own BindingContext, XAML bindings resolve directly to the
            // properties declared below.
            BindingContext = this;

            // The list order sets the value sent to the server: index 0 is private and index 1 is
            // public. The picker index travels as text through EntDescTyp into intB.
            System.Collections.Generic.List<string> strgs = new System.Collections.Generic.List<string>();
            strgs.Add(" خاص - مرجعية خاصة بي");
            strgs.Add("عام - نشر للجميع");

            slcDescTyp.ItemsSource = strgs;
            slcDescTyp.SelectedIndex = 0;
            // EntDescTyp starts at "0" to match SelectedIndex 0, so a save made before the user
            // touches the picker sends 0.
            EntDescTyp.Text = "0";
            entAccNo.Text = acXno.ToString();

            // Both dates come from the same setting and are appended unescaped as the last two
            // path segments of the save URL.
            datA = Helpers.Settings.svSYS_DatSlct;
            datB = Helpers.Settings.svSYS_DatSlct;

            Op43vs1op5vt1 = Helpers.Settings.svSYS_op43vs1op5vt1;
            UsrTypX = Helpers.Settings.svSYS_UsrTyp;

            // A nonzero user type grants UsrCanRef on its own. Otherwise only Op43vs1op5vt1 == 1
            // grants it. The value is decided once here and is not recomputed if either source
            // property changes later.
            if (UsrTypX != 0)
            {
                UsrCanRef = true;

                return;
            }

            if (Op43vs1op5vt1 == 1)
            {
                UsrCanRef = true;
                return;
            }
            
            UsrCanRef = false;
            return;
        }

        public string uri { get; set; }
        /// <summary>
        /// One HttpClient per page instance, reused for every save request made from this popup.
        /// </summary>
        readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// Read once when the page is created, so a later change to svSYS_CurAnaStep is not seen by
        /// this page's saves.
        /// </summary>
        int anaStep = Settings.svSYS_CurAnaStep;
        /// <summary>
        /// strA and strB are replaced by the title and description in SavDo. strC through strNotX
        /// keep "-" and are put into the URL as they are, one segment each.
        /// </summary>
        string strA = "-";
        string strB = "-";
        string strC = "-";
        string strD = "-";
        string strE = "-";
        string strF = "-";
        string strG = "-";
        string strNotX = "-";
        string datA = "";
        string datB = "";
        /// <summary>
        /// Starting values for the bound sizes, used until OnSizeAllocated runs and replaces them.
        /// </summary>
        int _fontOpcHeigh = 50;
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

        int _op43vs1op5vt1 = Settings.svSYS_op43vs1op5vt1;
        int _usrTypX = Settings.svSYS_UsrTyp;

        /// <summary>
        /// xOpX and intA to intC are set in SavDo before the URL is built. intD to intG are sent
        /// with whatever value they hold, which is 0 by default for an int field.
        /// </summary>
        int xOpX;
        int intA;
        int intB;
        int intC;
        int intD;
        int intE;
        int intF;
        int intG;

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Runs on every close, whether or not a save succeeded, with the App instance as
            // sender, so subscribers to "OnFileCreated" can refresh their data.
            MessagingCenter.Send(App.Current as App, "OnFileCreated");
        }

        // Method for closing the page on click of close button
        private async void OnClose(object sender, EventArgs e)
        {
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }


        protected override Task OnDisappearingAnimationBeginAsync() // Override default animation while closing the page
        {
            // FadeTo moves opacity toward 1, not 0, over 250 ms, so the content does not fade out
            // while the popup closes.
            return Content.FadeTo(1, 250); // Animation for closing the page
        }
        /// <summary>
        /// Last size handled by OnSizeAllocated, used to tell a real size change from a repeated
        /// call with the same size.
        /// </summary>
        double SWidth;
        double SHeight;

        double _screenWidth;
        double _screenHeight;
        /// <summary>
        /// Every call recomputes all size values from the width, and each setter fires its own
        /// change notification. Only the orientation flag at the end is guarded by the size-changed
        /// check.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            ScreenWidth = width;
            ScreenHeight = height;

            // Stored in Settings as a truncated int so other code can read the current display
            // width.
            Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // FontOpcDifBy grows in steps with the width. For example, 600 gives 600/70 = 8 and
            // 1000 gives 1000/50 = 20.
            if (width <= 450)
            {
                FontOpcDifBy = 1;
            }
            else
            {
                if (width > 450 && width < 700)
                {
                    FontOpcDifBy = (int)(width / 70);
                }
                else
                {
                    if (width >= 700 && width < 900)
                    {
                        FontOpcDifBy = (int)(width / 60);
                    }
                    else
                    {
                        if (width >= 900)
                        {
                            FontOpcDifBy = (int)(width / 50);
                        }
                    }
                }
            }

            // Each text size is a fixed base plus the user's size offset from Settings plus
            // FontOpcDifBy. For example, width 600 with a user offset of 2 gives DifBy 8 and
            // FontOpcSmall = 14 + 2 + 8 = 24.
            FontOpcMicroCapSz = 7 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;

            FontOpcUsrNamSiz = 11;

            // Integer division halves DifBy and rounds down. DifBy 8 gives 14, and DifBy 1 gives
            // 10 + 0 = 10.
            FontOpcMicroCap = 10 + (FontOpcDifBy / 2);

            // Each spacing value below keeps its default up to width 500 and above that becomes
            // width divided by a fixed number. At 501 most results stay close to their defaults.
            // At width 1000 the results are X5X 10, X2X 4, X3X 6, X50X 100, X10X 20, X15X 30, X20X
            // 40, X25X 50 and X30X 66.
            if (width <= 500)
            {
                FontOpcX5X = 5;
            }
            else
            {
                if (width > 500)
                {
                    FontOpcX5X = (int)(width / 100);
                }
                else
                {
                    FontOpcX5X = 5;
                }
            }

            if (width <= 500)
            {
                FontOpcX2X = 2;
            }
            else
            {
                if (width > 500)
                {
                    FontOpcX2X = (int)(width / 250);
                }
                else
                {
                    FontOpcX2X = 2;
                }
            }

            if (width <= 500)
            {
                FontOpcX3X = 3;
            }
            else
            {
                if (width > 500)
                {
                    FontOpcX3X = (int)(width / 150);
                }
                else
                {
                    FontOpcX3X = 3;
                }
            }

            if (width <= 500)
            {
                FontOpcX50X = 50;
            }
            else
            {
                if (width > 500)
                {
                    FontOpcX50X = (int)(width / 10);
                }
                else
                {
                    FontOpcX50X = 50;
                }
            }

            if (width <= 500)
            {
                FontOpcX10X = 10;
            }
            else
            {
                if (width > 500)
                {
                    FontOpcX10X = (int)(width / 50);
                }
                else
                {
                    FontOpcX10X = 10;
                }
            }

            if (width <= 500)
            {
                FontOpcX15X = 15;
            }
            else
            {
                if (width > 500)
                {
                    FontOpcX15X = (int)(width / 33);
                }
                else
                {
                    FontOpcX15X = 15;
                }
            }

            if (width <= 500)
            {
                FontOpcX20X = 20;
            }
            else
            {
                if (width > 500)
                {
                    FontOpcX20X = (int)(width / 25);
                }
                else
                {
                    FontOpcX20X = 20;
                }
            }

            if (width <= 500)
            {
                FontOpcX25X = 25;
            }
            else
            {
                if (width > 500)
                {
                    FontOpcX25X = (int)(width / 20);
                }
                else
                {
                    FontOpcX25X = 25;
                }
            }

            if (width <= 500)
            {
                FontOpcX30X = 30;
            }
            else
            {
                if (width > 500)
                {
                    FontOpcX30X = (int)(width / 15);
                }
                else
                {
                    FontOpcX30X = 30;
                }
            }

            // ScreenWidth was set to width at the start of this method, so this gives the same
            // result as the width-based computation above.
            if (ScreenWidth <= 500)
            {
                FontOpcX50X = 50;
            }
            else
            {
                if (ScreenWidth > 500)
                {
                    FontOpcX50X = (int)(ScreenWidth / 10);
                }
                else
                {
                    FontOpcX50X = 50;
                }
            }

            // For example, width 1000 gives 1000 / 5 = 200, and any width of 500 or less keeps
            // 100.
            if (ScreenWidth <= 500)
            {
                FontOpcX100X = 100;
            }
            else
            {
                if (ScreenWidth > 500)
                {
                    FontOpcX100X = (int)(ScreenWidth / 5);
                }
                else
                {
                    FontOpcX100X = 100;
                }
            }

            // Only a width or height different from the last recorded one updates the stored size
            // and the orientation flag.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;

                ScreenWidth = width;
                ScreenHeight = height;

                // Wider than tall counts as landscape and clears HidLndScp. A square or portrait
                // size sets it.
                if (width > height) { HidLndScp = false; } else { HidLndScp = true; }
            }
        }

        /// <summary>
        /// Like every bound property on this page, the setter stores the value and then raises a
        /// change with a null name. By the INotifyPropertyChanged convention this signals that any
        /// property may have changed, so every binding re-reads.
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
            get
            {
                return _fontOpcHeigh;
            }
            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged(null);
            }
        }

        /// <summary>
        /// Set only by OnSizeAllocated. It is the width-dependent step added to every text size.
        /// </summary>
        public int FontOpcDifBy
        {
            get
            {
                return _fontOpcDifBy;
            }
            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged(null);
            }
        }

        public int FontOpcUsrNamSiz
        {
            get
            {
                return _fontOpcUsrNamSiz;
            }
            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged(null);
            }
        }

        #region FontOpcMicroCapSz
        public int FontOpcMicroCapSz
        {
            get
            {
                return _fontOpcMicroCapSz;
            }
            set
            {
                _fontOpcMicroCapSz = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region FontOpcMicroCap
        public int FontOpcMicroCap
        {
            get
            {
                return _fontOpcMicroCap;
            }
            set
            {
                _fontOpcMicroCap = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region FontOpcMicro
        public int FontOpcMicro
        {
            get
            {
                return _fontOpcMicro;
            }
            set
            {
                _fontOpcMicro = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region FontOpcSmall
        public int FontOpcSmall
        {
            get
            {
                return _fontOpcSmall;
            }
            set
            {
                _fontOpcSmall = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region FontOpcMedium
        public int FontOpcMedium
        {
            get
            {
                return _fontOpcMedium;
            }
            set
            {
                _fontOpcMedium = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region FontOpcLarge
        public int FontOpcLarge
        {
            get
            {
                return _fontOpcLarge;
            }
            set
            {
                _fontOpcLarge = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region FontOpcTitle
        public int FontOpcTitle
        {
            get
            {
                return _fontOpcTitle;
            }
            set
            {
                _fontOpcTitle = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region HidLndScp
        /// <summary>
        /// True while the page is portrait or square, false while it is wider than tall. The
        /// default is true before the first size change.
        /// </summary>
        public bool HidLndScp
        {
            get
            {
                return hidLndScp;
            }
            set
            {
                hidLndScp = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region FontOpcX2X
        public int FontOpcX2X
        {
            get
            {
                return _fontOpcX2X;
            }
            set
            {
                _fontOpcX2X = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region FontOpcX3X
        public int FontOpcX3X
        {
            get
            {
                return _fontOpcX3X;
            }
            set
            {
                _fontOpcX3X = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region FontOpcX5X
        public int FontOpcX5X
        {
            get
            {
                return _fontOpcX5X;
            }
            set
            {
                _fontOpcX5X = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region FontOpcX10X
        public int FontOpcX10X
        {
            get
            {
                return _fontOpcX10X;
            }
            set
            {
                _fontOpcX10X = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region FontOpcX15X
        public int FontOpcX15X
        {
            get
            {
                return _fontOpcX15X;
            }
            set
            {
                _fontOpcX15X = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region FontOpcX20X
        public int FontOpcX20X
        {
            get
            {
                return _fontOpcX20X;
            }
            set
            {
                _fontOpcX20X = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region FontOpcX25X
        public int FontOpcX25X
        {
            get
            {
                return _fontOpcX25X;
            }
            set
            {
                _fontOpcX25X = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region FontOpcX30X
        public int FontOpcX30X
        {
            get
            {
                return _fontOpcX30X;
            }
            set
            {
                _fontOpcX30X = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region FontOpcX50X
        public int FontOpcX50X
        {
            get
            {
                return _fontOpcX50X;
            }
            set
            {
                _fontOpcX50X = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region FontOpcX100X
        public int FontOpcX100X
        {
            get
            {
                return _fontOpcX100X;
            }
            set
            {
                _fontOpcX100X = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region IsBusy
        bool isBusy = new bool();
        /// <summary>
        /// Turned on just before the save request starts and turned off after either result branch
        /// or in the catch. On success the popup is closed before the flag is cleared.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                isBusy = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region IsDescOk
        bool isDescOk = new bool();
        public bool IsDescOk
        {
            get
            {
                return isDescOk;
            }
            set
            {
                isDescOk = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region OpTxtLinkTyp
        int opTxtLinkTyp = new int();
        public int OpTxtLinkTyp
        {
            get
            {
                return opTxtLinkTyp;
            }
            set
            {
                opTxtLinkTyp = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region Op43vs1op5vt1
        /// <summary>
        /// Copied from Settings and used only by the constructor's UsrCanRef decision.
        /// </summary>
        public int Op43vs1op5vt1
        {
            get
            {
                return _op43vs1op5vt1;
            }
            set
            {
                _op43vs1op5vt1 = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region UsrTypX
        public int UsrTypX
        {
            get
            {
                return _usrTypX;
            }
            set
            {
                _usrTypX = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        bool _usrCanRef = new bool();
        #region UsrCanRef
        /// <summary>
        /// Result of the constructor's rule: true for any nonzero user type or when Op43vs1op5vt1
        /// is 1, otherwise false.
        /// </summary>
        public bool UsrCanRef
        {
            get
            {
                return _usrCanRef;
            }
            set
            {
                _usrCanRef = value;
                OnPropertyChanged(null);
            }
        }
        #endregion

        /// <summary>
        /// Keeps EntDescTyp equal to the picker index as text, which SavDo converts to intB. With
        /// no selection the index is -1 and "-1" would be sent. Any exception here is ignored.
        /// </summary>
        private void slcDescTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                EntDescTyp.Text = slcDescTyp.SelectedIndex.ToString();
            }
            catch (Exception err)
            {
            }
        }

        /// <summary>
        /// Sends nothing without an internet connection and requires a title. It builds the GET URL
        /// from the fields, reads an integer reply, and treats a positive number as a successful
        /// save. Being async void, its callers cannot await it or see its exceptions.
        /// </summary>
        public async void SavDo()
        {
            if (Xamarin.Essentials.Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                // An empty description becomes "-" so its segment in the URL is never empty. An
                // empty segment would leave two slashes in a row.
                if (TPgNotX.Text == "" || TPgNotX.Text == null)
                {
                    TPgNotX.Text = "-";
                }

                // The title is required. The user is told and the cursor is placed in the title
                // field, and no request is sent.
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

                        // Operation number sent right after SchoXno in the path.
                        xOpX = 12;
                        // Convert.ToInt32 throws on text that is not a whole number, for example
                        // an edited account field. The catch below then reports the save as
                        // failed.
                        intA = Convert.ToInt32(entAccNo.Text);
                        intB = Convert.ToInt32(EntDescTyp.Text);
                        strA = TPgNotXBy.Text;

                        // Only the platform's Environment.NewLine sequence is replaced by a space,
                        // and the cleaned text is also written back into the field.
                        TPgNotX.Text = TPgNotX.Text.Replace(Environment.NewLine, " ");
                        strB = TPgNotX.Text;
                        intC = 0;

                        // The backend takes every value as a path segment in a fixed order, so
                        // reordering, adding or dropping any segment changes what the server
                        // reads. strA and strB are the user's own text and are escaped, so a
                        // "/" typed in the title or description stays inside its own segment.
                        string shBldDat = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString() + "/" + Uri.EscapeDataString(strA) + "/" + Uri.EscapeDataString(strB) + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;

                        // The response body must be a plain integer; any other text makes
                        // Convert.ToInt32 throw, and the catch below clears the busy flag and
                        // tells the user the note was not saved. A network failure ends the same way.
                        var result = Convert.ToInt32(await httpClient.GetStringAsync(shBldDat));
                 
                        // A positive reply is the saved search's number. It is kept in Settings
                        // with the title and the popup closes, which also sends "OnFileCreated".
                        // Zero or a negative reply leaves the popup open so the user can try
                        // again.
                        if (result > 0)
                        {
                            Settings.svDF_SrchFilNo = result;
                            Settings.svDF_SrchFilNam = TPgNotXBy.Text;
                            await DisplayAlert("إشعار", "تم الحفظ", "موافق");
                            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                        }
                        else
                        {
                            await DisplayAlert("إشعار", "لم يتم الحفظ ", "موافق");
                        }

                        IsBusy = false;
                    }
                    catch (Exception err)
                    {
                        IsBusy = false;
                        await DisplayAlert("إشعار", "لم يتم الحفظ ", "موافق");
                    }
                }
            }
            else
            {
                await DisplayAlert("خطأ", "لايتوفر اتصال بالانترنت", "موافق");
            }
        }

        /// <summary>
        /// The icon grows to twice its size, holds for 500 ms and shrinks back before anything is
        /// saved, so each tap waits about 700 ms. A private note (index 0) saves at once. Any other
        /// choice first needs the user to confirm publishing.
        /// </summary>
        private async void SendIcn_Clicked(object sender, EventArgs e)
        {
            await SendIcn.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(500);
            await SendIcn.ScaleTo(1, 100, Easing.CubicIn);

            if (slcDescTyp.SelectedIndex == 0)
            {
                // SavDo is not awaited, so this handler finishes while the request may still be
                // running.
                SavDo();
            }
            else
            {
                if (
                    await DisplayAlert("تنبيه", "هل أنت متأكد من صحة المعلومة وتريد نشر الملاحظة..؟", "نعم", "لا"))
                {
                    SavDo();
                }
            }
        }

        /// <summary>
        /// The back arrow plays a shorter animation, with a 250 ms pause, and then closes the
        /// popup. Any exception from PopAsync is ignored, so a failed close does nothing further.
        /// </summary>
        private async void ImageButton_Clicked(object sender, EventArgs e)
        {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(250);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);

            try
            {
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
            }
            catch (Exception err)
            {
            }
        }
    }
}
