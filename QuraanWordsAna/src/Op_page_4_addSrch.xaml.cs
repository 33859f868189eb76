/*
 * A popup page that lets the user save a search under a title and an optional note, either
 * privately or published. The constructor fills the private/public picker, puts the account number
 * it is given in entAccNo, and works out UsrCanRef from stored settings. OnSizeAllocated turns the
 * page width into font sizes and spacings and exposes them through change-notifying properties;
 * BindingContext is the page itself, so bindings in its markup can read them. Tapping the send
 * icon runs SavDo, which packs every field into one GET path for the backend. A positive reply is
 * stored in Settings and closes the popup, and closing always broadcasts "OnFileCreated".
 */
using System;
using System.Threading.Tasks;
using QuraanWordsAna.Helpers;
using Xamarin.Forms;
using Xamarin.Essentials;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Services;
using System.Net.Http;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_4_addSrch : Rg.Plugins.Popup.Pages.PopupPage
    {
        public string uri { get; set; }
        /// <summary>
        /// One client per page instance, reused by every save attempt made from this popup.
        /// </summary>
        private readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Operation code placed in the request path; SavDo sets it to 12 just before building the
        /// URI.
        /// </summary>
        private int xOpX;
        /// <summary>
        /// Integer path segments. SavDo fills intA with the account number, intB with the picker
        /// index and intC with a fixed 4; intD to intG keep their default 0, so they are sent as
        /// "0".
        /// </summary>
        private int intA; private int intB; private int intC; private int intD; private int intE; private int intF; private int intG;

        /// <summary>
        /// Read once, when the page object is created; a later change to the setting is not seen by
        /// this popup.
        /// </summary>
        int anaStep = Settings.svSYS_CurAnaStep;
        /// <summary>
        /// strC to strG and strNotX keep "-" and go into the path unescaped, so each of those
        /// segments holds a non-empty placeholder.
        /// </summary>
        string strA = "-"; string strB = "-"; string strC = "-"; string strD = "-"; string strE = "-"; string strF = "-"; string strG = "-"; string strNotX = "-";
        /// <summary>
        /// The constructor gives both the same value from svSYS_DatSlct; they form the last two
        /// path segments.
        /// </summary>
        string datA = ""; string datB = "";

        /// <summary>
        /// Last size handled by OnSizeAllocated. Both start at 0, so the first real allocation
        /// always recomputes the orientation flag.
        /// </summary>
        private double SWidth;
        private double SHeight;

        private double _screenWidth; private double _screenHeight;

        /// <summary>
        /// Starting values, used only until OnSizeAllocated first runs and overwrites most of them.
        /// </summary>
        private int _fontOpcHeigh = 50;
        private int _fontOpcDifBy = 50; private int _fontOpcUsrNamSiz = 11; private int _fontOpcMicroCapSz = 7; private int _fontOpcMicroCap = 9, _fontOpcMicro = 11, _fontOpcSmall = 14, _fontOpcMedium = 17, _fontOpcLarge = 22, _fontOpcTitle = 25; private bool hidLndScp = true;
        private int _fontOpcX2X = 2; private int _fontOpcX3X = 3; private int _fontOpcX5X = 5; private int _fontOpcX10X = 10; private int _fontOpcX15X = 15; private int _fontOpcX20X = 20; private int _fontOpcX25X = 25; private int _fontOpcX30X = 30; private int _fontOpcX50X = 50; private int _fontOpcX100X = 100;


        /// <summary>
        /// Set while a save request is in flight; SavDo returns at once while it is true.
        /// </summary>
        private bool isBusy = false; 

        private bool isDescOk = false; private int opTxtLinkTyp = 0;

        /// <summary>
        /// Both are also re-read through their properties in the constructor, which raises change
        /// notifications for bindings.
        /// </summary>
        private int _op43vs1op5vt1 = Settings.svSYS_op43vs1op5vt1;
        private int _usrTypX = Settings.svSYS_UsrTyp;



        /// <summary>
        /// acXno is shown as text in entAccNo, and SavDo later parses it back into intA.
        /// </summary>
        public Op_page_4_addSrch(int acXno)
        {
            InitializeComponent();

            BindingContext = this;

            var slcDescTypIr = new System.Collections.Generic.List<string>();
            // Index 0 is the private entry and index 1 the published one; SendIcn_Clicked asks for
            // confirmation only when the index is not 0.
            slcDescTypIr.Add(" خاص - مرجعية خاصة بي"); slcDescTypIr.Add("عام - نشر للجميع");

            slcDescTyp.ItemsSource = slcDescTypIr;
            slcDescTyp.SelectedIndex = 0;

            // Set to match SelectedIndex 0, so intB parses as 0 even if the change handler has not
            // run.
            EntDescTyp.Text = "0";
            entAccNo.Text = acXno.ToString(); 
            datA = Helpers.Settings.svSYS_DatSlct;
            datB = Helpers.Settings.svSYS_DatSlct;


            Op43vs1op5vt1 = Settings.svSYS_op43vs1op5vt1;
            UsrTypX = Settings.svSYS_UsrTyp;

            // UsrCanRef ends up true when the user type is non-zero, or when it is 0 and
            // Op43vs1op5vt1 is 1. For example, UsrTypX 0 with Op43vs1op5vt1 2 gives false; UsrTypX
            // 3 gives true whatever the other value is.
            if (UsrTypX != 0)
            {
                UsrCanRef = true;
            }
            else
            {
                if (Op43vs1op5vt1 == 1)
                {
                    UsrCanRef = true;
                }
                else
                {
                    UsrCanRef = false;
                }
            }

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }


        /// <summary>
        /// Runs however the popup closes: after a successful save, the back button or OnClose.
        /// Listeners therefore get "OnFileCreated" even when nothing was saved. The cast needs
        /// Application.Current to be an App.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Send<App>((App)Xamarin.Forms.Application.Current, "OnFileCreated");
        }


        /// <summary>
        /// Removes the topmost popup from the popup stack.
        /// </summary>
        private async void OnClose(object sender, System.EventArgs e)
        {
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }

        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return Content.FadeTo(1, 250);
        }

        /// <summary>
        /// Called on every layout pass that gives the page a size, including rotation, so all
        /// derived sizes are recomputed each time.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Assigned first, so the ScreenWidth tests further down see this same width.
            this.ScreenWidth = width;
            this.ScreenHeight = height;


            /* مقاييس الخطوط ومواقع الشاشات المفتوحة */

            Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // The step grows with width: 600 gives 600/70 = 8, 800 gives 800/60 = 13, 1000 gives
            // 1000/50 = 20.
            if (width <= 450)
            {               
                FontOpcDifBy = 1;
            }
            else if (width > 450 && width < 700)
            {               
                FontOpcDifBy = (int)width / 70;
            }
            else if (width >= 700 && width < 900)
            {               
                FontOpcDifBy = (int)width / 60;
            }
            else if (width >= 900)
            {               
                FontOpcDifBy = (int)width / 50;
            }

            /*   مقاييس الخطوط  حسب رغبة المستخدم لعرض النصوص بخطوط مختلفة الاحجام  */

            FontOpcMicroCapSz = 7 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            // Each text size is its base plus the user's chosen offset plus the width step. With
            // width 800 and an offset of 2, the step is 13, so FontOpcMicro = 10+2+13 = 25 and
            // FontOpcLarge = 22+2+13 = 37. FontOpcTitle is not recomputed here and keeps its
            // starting 25.
            FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;            
                        
            // Fixed at 11 whatever the width or the user's offset.
            FontOpcUsrNamSiz = 11;

            // Ignores the user offset and uses half the step with integer division: a step of 13
            // gives 10 + 6 = 16.
            FontOpcMicroCap = 10 + FontOpcDifBy / 2;


            // Each spacing below keeps a fixed value up to width 500 and then scales with width.
            // The divisors are chosen so that width 501 gives almost the same numbers: 501/100 =
            // 5, /250 = 2, /150 = 3, /50 = 10, /33 = 15, /25 = 20, /20 = 25, /15 = 33, /10 = 50,
            // /5 = 100. The final else is reached only if width is NaN.
            if (width <= 500)
            {
                FontOpcX5X = 5;
            }
            else if (width > 500)
            {
                // Worked at width 800: X5X 8, X2X 3, X3X 5, X10X 16, X15X 24, X20X 32, X25X 40,
                // X30X 53, X50X 80, X100X 160.
                FontOpcX5X = (int)width / 100;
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
                FontOpcX2X = (int)width / 250;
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
                FontOpcX3X = (int)width / 150;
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
                FontOpcX50X = (int)width / 10;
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
                FontOpcX10X = (int)width / 50;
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
                FontOpcX15X = (int)width / 33;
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
                FontOpcX20X = (int)width / 25;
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
                FontOpcX25X = (int)width / 20;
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
                FontOpcX30X = (int)width / 15;
            }
            else
            {
                FontOpcX30X = 30;
            }



            // ScreenWidth was set to width at the top of this method, so this gives the same
            // result as the width-based block above.
            if (ScreenWidth <= 500)
            {
                FontOpcX50X = 50;
            }
            else if (ScreenWidth > 500)
            {
                FontOpcX50X = (int)ScreenWidth / 10;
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
                FontOpcX100X = (int)ScreenWidth / 5;
            }
            else
            {
                FontOpcX100X = 100;
            }


            /* تخطيط الشاشات المفتوحة افقي وعمودي */
            if (width != SWidth || height != SHeight)
            {
                // Reached only when the size differs from the last one handled, so repeated
                // layouts at the same size leave HidLndScp alone.
                SWidth = width;
                SHeight = height;
                
                ScreenWidth = width;
                ScreenHeight = height;

                // Wider than tall counts as landscape and clears HidLndScp; a square size counts
                // as portrait.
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
        /// Every setter below stores the value and raises PropertyChanged even when the value is
        /// unchanged, so each OnSizeAllocated call notifies all bindings again.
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

        /// <summary>
        /// True in portrait and false in landscape; OnSizeAllocated sets it when the size changes.
        /// </summary>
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
        /// Guards SavDo against a second save while a request is pending; it is cleared on both the
        /// success path and the failure path.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged();
            }
        }

        public bool IsDescOk
        {
            get { return isDescOk; }
            set
            {
                isDescOk = value;
                OnPropertyChanged();
            }
        }

        public int OpTxtLinkTyp
        {
            get { return opTxtLinkTyp; }
            set
            {
                opTxtLinkTyp = value;
                OnPropertyChanged();
            }
        }


        public int Op43vs1op5vt1
        {
            get { return _op43vs1op5vt1; }
            set
            {
                _op43vs1op5vt1 = value;
                OnPropertyChanged();
            }
        }

        public int UsrTypX
        {
            get { return _usrTypX; }
            set
            {
                _usrTypX = value;
                OnPropertyChanged();
            }
        }

        private bool _usrCanRef = false;
        /// <summary>
        /// Worked out once in the constructor and not updated afterwards.
        /// </summary>
        public bool UsrCanRef
        {
            get { return _usrCanRef; }
            set
            {
                _usrCanRef = value;
                OnPropertyChanged();
            }
        }

        //===================================================================== دوال الشاشات

        

        private void slcDescTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The picker index is mirrored as text, so SavDo reads it back with
                // Convert.ToInt32: 0 is private and 1 is published. Any exception here is
                // swallowed.
                EntDescTyp.Text = slcDescTyp.SelectedIndex.ToString();
            }
            catch (Exception)
            {

            }
        }

                
        /// <summary>
        /// This is async void, so callers cannot await it or see its errors. A call made while
        /// IsBusy is set returns at once, so two quick taps start only one save.
        /// </summary>
        public async void SavDo()
        {
            if (IsBusy) return;
            // The connectivity check comes before any field is touched; without internet the user
            // gets only an alert and the fields stay as they were.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                // An empty note becomes "-", so its escaped path segment is not empty.
                if (TPgNotX.Text == "" || TPgNotX.Text == null)
                {
                    TPgNotX.Text = "-";
                }

                // The title is required. On an empty title the alert is shown, focus goes back to
                // the title field, and IsBusy is never set.
                if (TPgNotXBy.Text == "" || TPgNotXBy.Text == null)
                {
                    await DisplayAlert("خطأ", "لا يجب ترك الحقل فارغا .. حدد موضوع البحث كي يسهل الرجوع اليه", "موافق");
                    TPgNotXBy.Focus();
                }
                else
                {
                    try
                    {
                        // Set before the first await in this branch, so a call that arrives after
                        // this point sees IsBusy and returns.
                        IsBusy = true;

                        xOpX = 12;
                        // Convert.ToInt32 throws on non-numeric text; the catch below stops the
                        // spinner and tells the user the save failed.
                        // entAccNo holds the constructor's acXno and EntDescTyp the picker index,
                        // so both are normally numeric.
                        intA = Convert.ToInt32(entAccNo.Text); intB = Convert.ToInt32(EntDescTyp.Text);
                        strA = TPgNotXBy.Text;
                        // Only Environment.NewLine sequences are replaced, and the cleaned text is
                        // written back to the entry, so the user sees what was sent.
                        TPgNotX.Text = TPgNotX.Text.Replace(Environment.NewLine," ") ;                                              
                        strB = TPgNotX.Text;


                        // A fixed value sent in the third integer slot of the path.
                        intC = 4;

                        // The request is a single GET whose path carries every field in a fixed
                        // order: school number, op code 12, analysis step, the four-to-seven ints,
                        // the seven strings, the note, then two date values. The title and note
                        // are escaped so each stays within its own segment; the server reads by
                        // position, so the order here must match
                        // it exactly.
                        var uri = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString()
                    + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString()
                    + "/" + Uri.EscapeDataString(strA) + "/" + Uri.EscapeDataString(strB) + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;

                        // GetStringAsync throws on a non-success HTTP status, which sends control
                        // to the catch below.
                        var respStr = await httpClient.GetStringAsync(uri);
                        // The server answers with a bare integer; a positive value is the new
                        // search number. Zero or less means not saved. A non-numeric body throws
                        // and lands in the catch below.
                        int opXxA = Convert.ToInt32(respStr);

                        if (opXxA > 0)
                        {

                            // The new number and the title are stored in Settings, where other
                            // code can read the last saved search.
                            Helpers.Settings.svDF_SrchFilNo = opXxA;
                            Helpers.Settings.svDF_SrchFilNam = TPgNotXBy.Text;

                            // Popping the popup here triggers OnDisappearing, which sends the
                            // "OnFileCreated" broadcast.
                            await DisplayAlert("إشعار", "تم الحفظ", "موافق"); await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                        }
                        else
                        {
                            await DisplayAlert("إشعار", "لم يتم الحفظ ", "موافق");
                        }
                        // Runs after the popup has already closed on success; on a non-positive
                        // reply it re-enables saving so the user can try again.
                        IsBusy = false;
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                        await DisplayAlert("خطأ", "لم يتم الحفظ ", "موافق");
                    }
                }
            }
            else
            {
                await DisplayAlert("خطأ", "لايتوفر اتصال بالانترنت", "موافق");
            }
        }


        /// <summary>
        /// The icon grows and shrinks for about 700 ms before anything is saved. SavDo is async
        /// void, so this handler does not wait for the save to finish.
        /// </summary>
        private async void SendIcn_Clicked(object sender, EventArgs e)
        {
            await SendIcn.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(500);
            await SendIcn.ScaleTo(1, 100, Easing.CubicIn);


            // Private saves (index 0) go straight to SavDo; a published save asks for a yes/no
            // confirmation first, and "no" saves nothing.
            if (slcDescTyp.SelectedIndex == 0)
            {
                SavDo();
            }
            else
            {
                var answerX = await DisplayAlert("تنبيه", "هل أنت متأكد من صحة المعلومة وتريد نشر الملاحظة..؟", "نعم", "لا");
                if (answerX == true)
                {
                    SavDo();
                }
            }
        }

        /// <summary>
        /// Plays a shorter pulse than the send icon and then closes the popup. An exception from
        /// PopAsync is swallowed, so a tap with nothing left to pop does nothing.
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
            catch (Exception)
            {

            }
        }
    }

}
