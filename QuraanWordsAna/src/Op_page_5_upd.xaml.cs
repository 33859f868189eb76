/*
 * Shows a popup form for editing a record made of a subject, a body text, a source and a
 * private/public choice, and sends the result or a delete request to the backend. Every value
 * travels as a segment of the request path. The constructor fills the picker and the account, file
 * number and subject fields, and OnAppearing then overwrites them from the first record of a JSON
 * list cached in Settings. OnSizeAllocated recomputes font sizes and spacing from the allocated
 * width; the XAML reads them through change-notifying properties, because BindingContext is the
 * page itself. SendIcn_Clicked confirms the chosen visibility before SavDo sends operation 19, and
 * SendDel_Clicked confirms and sends operation 45 with the same path layout. Each request treats a
 * numeric reply above zero as success, then updates shared Settings and closes the popup.
 */
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_5_upd : PopupPage
    {
        /// <summary>
        /// Operation code placed in the request path: SavDo sets it to 19 and SendDel_Clicked sets
        /// it to 45.
        /// </summary>
        int xOpX;

        /// <summary>
        /// intA to intG fill the integer segments of the request path in this order. intG is not
        /// assigned anywhere on this page, so both requests send its default 0.
        /// </summary>
        int intA;
        int intB;
        int intC;
        int intD;
        int intE;
        int intF;
        int intG;

        /// <summary>
        /// Last size seen by OnSizeAllocated. The orientation flag is only recomputed when the new
        /// size differs from these values. Both start at 0, so the first real allocation always
        /// runs that check.
        /// </summary>
        double SWidth;
        double SHeight;
        double _screenWidth;
        double _screenHeight;
        bool isBusy;
        bool isDescOk;
        bool isUsrPublisher;
        private int opTxtLinkTyp;
        private bool _usrCanRef;

        public string uri { get; set; }


        /// <summary>
        /// A single client is shared by the save and delete requests of this page instance.
        /// </summary>
        readonly HttpClient httpClient = new HttpClient();

       
        /// <summary>
        /// Read from Settings once, when the page is built, and sent as the third path segment of
        /// every request.
        /// </summary>
        int anaStep = Settings.svSYS_CurAnaStep;

        /// <summary>
        /// String segments of the request path. They start as "-" so that a request built before
        /// SavDo has run still has a non-empty segment in each place.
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
        /// Both date segments come from the same Settings value, which the constructor reads.
        /// </summary>
        string datA = "";
        string datB = "";


        // == أحجام الخطوط =============================
        int _fontOpcHeigh = 50;


        /// <summary>
        /// Width-based increment added to each font size. Its initial 50 is replaced on the first
        /// OnSizeAllocated.
        /// </summary>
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

        /// <summary>
        /// Both values come from Settings when the page is created. The constructor reads them
        /// again through the properties so that bindings are notified.
        /// </summary>
        int _op43vs1op5vt1 = Settings.svSYS_op43vs1op5vt1;
        int _usrTypX = Settings.svSYS_UsrTyp;

        /// <summary>
        /// acXno and filNo are shown as text and later parsed back with Convert.ToInt32 in SavDo
        /// and SendDel_Clicked. filNam fills the subject field until OnAppearing replaces it with
        /// the cached record.
        /// </summary>
        public Op_page_5_upd(int acXno, int filNo, string filNam)
        {
            InitializeComponent();

            BindingContext = this;

            // The picker index is the visibility code: 0 for private and 1 for public. EntDescTyp
            // mirrors that index as text, and SavDo reads it back as intC.
            List<string> numAdds = new List<String>();
            numAdds.Add(" خاص - مرجعية خاصة بي");
            numAdds.Add("عام - نشر للجميع");
            slcDescTyp.ItemsSource = numAdds;
            slcDescTyp.SelectedIndex = 0;

            EntDescTyp.Text = "0";

            entAccNo.Text= acXno.ToString();
            TPgNotXBy.Text = filNam.ToString();

            entFilNo.Text = filNo.ToString();


            datA = Settings.svSYS_DatSlct;
            datB = Settings.svSYS_DatSlct;

            Op43vs1op5vt1 = Settings.svSYS_op43vs1op5vt1;
            UsrTypX = Settings.svSYS_UsrTyp;


            // Any non-zero user type may set the reference option. Type 0 may only do so when the
            // op43vs1op5vt1 setting equals 1.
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


            // Only user type 2 is treated as a publisher. SavDo and SendIcn_Clicked use the same
            // test to decide on the publish flag and the extra confirmation.
            if (UsrTypX == 2)
            {
                IsUsrPublisher = true;
            }
            else
            {
                IsUsrPublisher = false;
            }

        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {


                // Only the first element of the cached list is used. If the cache is missing, is
                // malformed or is an empty list, the exception is swallowed and the constructor's
                // values stay on screen.
                var dYPgMsgs = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_21_Streem);


                // INTX_B must convert to 0 or 1 to match the two picker entries. Setting
                // SelectedIndex also fires slcDescTyp_SelectedIndexChanged, which rewrites
                // EntDescTyp.
                slcDescTyp.SelectedIndex= Convert.ToInt32(dYPgMsgs[0].INTX_B);
                EntDescTyp.Text = dYPgMsgs[0].INTX_B.ToString();
                // For example, an INTX_D of 2 sets IsDescOk to true, while 0 or any negative value
                // sets it to false.
                if(Convert.ToInt32(dYPgMsgs[0].INTX_D) >= 1)
                {
                    IsDescOk = true;
                }
                else
                {
                    IsDescOk = false;
                }

                
                // The string fields use "-" to mean no value, so the form shows an empty box
                // instead. This also makes the matching SavDo check for empty fields apply.
                if (dYPgMsgs[0].STRX_A == "-")
                {
                    TPgNotXBy.Text = "";
                }
                else
                {
                    TPgNotXBy.Text = dYPgMsgs[0].STRX_A;
                }


                if (dYPgMsgs[0].STRX_B == "-")
                {
                    TPgNotX.Text = "";
                }
                else
                {
                    TPgNotX.Text = dYPgMsgs[0].STRX_B;
                }

                if (dYPgMsgs[0].STRX_C == "-")
                {
                    entFilBy.Text = "";
                }
                else
                {
                    entFilBy.Text = dYPgMsgs[0].STRX_C;
                }
            }
            catch (Exception)
            {
            }



        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // The message goes out every time the popup disappears, whether the user saved,
            // cancelled or deleted. After a delete, "OnFileDeleted" is sent first and this message
            // follows.
            Xamarin.Forms.MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "OnFileCreated");

        }


        async void OnClose(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }

        protected override Task OnDisappearingAnimationBeginAsync()
        {
            // Animates Content toward full opacity while the popup's disappearing animation
            // begins.
            return Content.FadeTo(1);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            ScreenWidth = width;
            ScreenHeight = height;

            // The width is also stored as an integer in Settings, so other code reading that
            // setting sees the size of this popup's last layout.
            Settings.svSYS_FontOpcDisplyWidth = (int)width;


            // Example: a width of 560 gives 560 / 70 = 8, and 1000
            // gives 1000 / 50 = 20.
            if (width <= 450)
            {
                // The first band matches width <= 450. Widths just above 450, up to 489, give
                // width / 70 = 6.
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

            // Each size is a base plus the user's font offset plus FontOpcDifBy. For example, a
            // width of 800 gives 800 / 60 = 13, so with a user offset of 1, FontOpcSmall = 14 + 1
            // + 13 = 28.
            FontOpcMicroCapSz = 07 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcUsrNamSiz = 11;
            // Integer division halves the increment, rounding down: a FontOpcDifBy of 13 gives 10
            // + 6 = 16.
            FontOpcMicroCap = 10 + (FontOpcDifBy / 2);


            // Each spacing value is fixed up to a width of 500 and scales with the width above it.
            // At a width of 501 the divisions give 5, 2, 3, 50, 10, 15, 20, 25 and 33, so most
            // values continue smoothly from their fixed ones. FontOpcX30X is the exception,
            // jumping from 30 to 33.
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
                FontOpcX2X = 02;

            }
            else if (width > 500)
            {
                FontOpcX2X = (int)(width / 250);
            }
            else
            {
                FontOpcX2X = 02;
            }


            if (width <= 500)
            {
                FontOpcX3X = 03;

            }
            else if (width > 500)
            {
                FontOpcX3X = (int)(width / 150);
            }
            else
            {
                FontOpcX3X = 03;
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


            // The same rule as before is repeated on ScreenWidth, which was just set to width, so
            // FontOpcX50X ends with the same value.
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
                FontOpcX100X = (int)(ScreenWidth / 5);
            }
            else
            {
                FontOpcX100X = 100;
            }


            // Only a change in size triggers the orientation check. Repeated layout passes at the
            // same size do not raise HidLndScp notifications again.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;

                ScreenWidth = width;
                ScreenHeight = height;

                // A width greater than the height counts as landscape and clears HidLndScp. A
                // square size counts as portrait.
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
        /// Each setter below stores its value and then raises PropertyChanged with the caller's
        /// property name. That notification is how the XAML bound to this page picks up every size
        /// and flag change.
        /// </summary>
        public double ScreenWidth
        {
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



        public bool IsDescOk
        {
            get => isDescOk;
            set
            {
                isDescOk = value;
                OnPropertyChanged();
            }
        }

        public bool IsUsrPublisher
        {
            get => isUsrPublisher;
            set
            {
                isUsrPublisher = value;
                OnPropertyChanged();
            }
        }

        public int OpTxtLinkTyp
        {
            get => opTxtLinkTyp;

            set
            {
                opTxtLinkTyp = value;
                OnPropertyChanged();
            }
        }

        public int Op43vs1op5vt1
        {
            get => _op43vs1op5vt1;
            set
            {
                _op43vs1op5vt1 = value;
                OnPropertyChanged();
            }
        }

        public int UsrTypX
        {
            get => _usrTypX;
            set
            {
                _usrTypX = value;
                OnPropertyChanged();
            }
        }

        public bool UsrCanRef
        {
            get => _usrCanRef;
            set
            {
                _usrCanRef = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Keeps EntDescTyp in step with the picker, since SavDo takes the visibility code from
        /// that text and not from the picker.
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
        /// The method is async void, so its callers cannot await it or see its exceptions. Each
        /// outcome is reported to the user with DisplayAlert, and IsBusy is reset on both the
        /// success and the failure path.
        /// </summary>
        public async void SavDo()
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                // The three required fields are checked in form order. The first empty one stops
                // the save and gets focus.
                if (TPgNotXBy.Text == "" || TPgNotXBy.Text == null)
                {
                    await DisplayAlert("خطأ", "لا يجب ترك الحقل فارغا .. حدد موضوع البحث كي يسهل الرجوع اليه", "موافق");
                    TPgNotXBy.Focus();
                    return;
                }

                if (TPgNotX.Text == "" || TPgNotX.Text == null)
                {
                    await DisplayAlert("خطأ", "لا يجب ترك الحقل فارغا .. اكتب بيان البحث ", "موافق");
                    TPgNotX.Focus();
                    return;
                }


                if (entFilBy.Text == "" || entFilBy.Text == null)
                {
                    await DisplayAlert("خطأ", "لا يجب ترك الحقل فارغا .. حدد مصدر البحث ", "موافق");
                    entFilBy.Focus();
                    return;
                }


                try
                {

                    IsBusy = true;

                    xOpX = 19;


                    // Convert.ToInt32 throws on non-numeric text. The catch below turns that into
                    // the generic save error.
                    intA = Convert.ToInt32(entAccNo.Text);
                    intB = Convert.ToInt32(entFilNo.Text);
                    intC = Convert.ToInt32(EntDescTyp.Text);

                    strA = TPgNotXBy.Text;

                    // Line breaks are replaced with spaces in the visible field itself, so after a
                    // save the user sees the flattened text. The same text is then used as a path
                    // segment.
                    TPgNotX.Text = TPgNotX.Text.Replace(System.Environment.NewLine, " ");


                    strB = TPgNotX.Text;


                    string strC1 = "";
                    // The source text has "/" and "?" swapped for marker strings instead of being
                    // percent-encoded. For example, "a/b?c" is sent as "a_:-:_b-:_:-c".
                    strC1 = entFilBy.Text.Replace("/", "_:-:_");
                    strC = strC1.Replace("?", "-:_:-");

                    intD = 0;
                    intE = 0;

                    // The publish flag 5 is sent only when a publisher (user type 2) has chosen
                    // the public option. All other combinations send 0.
                    if (UsrTypX == 2 && slcDescTyp.SelectedIndex == 1)
                    {
                        intF = 5;
                    }
                    else
                    {
                        intF = 0;
                    }
                    strD = "0";
                    strE = "0";
                    strF = "0";
                    strG = "0";


                    // The server reads every value from its position in this path, so the order of
                    // segments must not change. strA and strB are percent-encoded, while strC has had
                    // "/" and "?" swapped for markers so it cannot split the path or start a query
                    // string.
                    string requestUrl = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString() + "/" + Uri.EscapeDataString(strA) + "/" + Uri.EscapeDataString(strB) + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;


                    // The reply body must be an integer: any value above 0 means the save
                    // succeeded, and 0 or less shows the not-saved notice. A non-numeric reply
                    // throws and reaches the catch.
                    if (Convert.ToInt32(await httpClient.GetStringAsync(requestUrl)) > 0)
                    {
                        // The subject is stored as the current search name in Settings before the
                        // popup closes. OnDisappearing then sends "OnFileCreated".
                        Settings.svDF_SrchFilNam = TPgNotXBy.Text;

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
                    IsBusy = false;

                    await DisplayAlert("خطأ", "لم يتم الحفظ ... ربما أنك أدخلت رموز وعلامات لايقبلها السيرفر .. أو حاول مرة أخرى فربما أن الاتصال لم يتم  ", "موافق");
                }
            }
            else
            {
                await DisplayAlert("خطأ", "لايتوفر اتصال بالانترنت", "موافق");
            }

        }

        private async void SendIcn_Clicked(object sender, EventArgs e)
        {
            try
            {
                
                await SendIcn.ScaleTo(2, 100, Easing.CubicInOut);
                await Task.Delay(500);
                await SendIcn.ScaleTo(1, 100, Easing.CubicIn);
                

                // The private option saves at once. The public option asks for confirmation, and a
                // publisher is asked a second time because SavDo will then send the publish flag.
                if (slcDescTyp.SelectedIndex == 0)
                {
                    // SavDo is not awaited. Its exceptions are raised on the synchronization
                    // context and do not reach this catch.
                    SavDo();
                }
                else
                {
                    if (await DisplayAlert("تنبيه", "هل أنت متأكد من صحة المعلومة وتريد نشر الملاحظة..؟", "نعم", "لا"))
                    {

                        if (UsrTypX == 2)
                        {
                            if (await DisplayAlert("تأكيد", "تم تعيينك كناشر , وقمت بتحديد النشر = عام للجميع ... فهل أنت متأكد من صحة البحث وتريد نشره للجميع بمجرد الموافقة على الحفظ..؟", "نعم", "لا"))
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
        /// Closes the popup after a short press animation. Closing still runs OnDisappearing and
        /// sends its message.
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
        /// Asks for confirmation before doing anything. The network check and the request happen
        /// only when the user agrees.
        /// </summary>
        private async void SendDel_Clicked(object sender, EventArgs e)
        {

            await SendDel.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await SendDel.ScaleTo(1, 100, Easing.CubicIn);

            if(await DisplayAlert("تحذير", "هل تريد حذف البحث ... لا يمكنك التراجع .. فهل تريد فعلا حذف البحث نهائياً..؟", "نعم", "لا"))
            {



                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {

                    try
                    {
                        IsBusy = true;

                        xOpX = 45;


                        // Only the account and file numbers are read again here. Every other
                        // segment reuses whatever the fields hold, which is "-", 0 or "" unless
                        // SavDo ran earlier.
                        intA = Convert.ToInt32(entAccNo.Text);
                        intB = Convert.ToInt32(entFilNo.Text);


                        // The path has the same layout as the save request, but strA and strB are
                        // added without Uri.EscapeDataString.
                        string requestUrl = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;


                        // Success follows the same rule as a save: a numeric reply above 0. A
                        // non-numeric reply throws and shows the connection error.
                        if (Convert.ToInt32(await httpClient.GetStringAsync(requestUrl)) > 0)
                        {
                            // The current search number and name are cleared in Settings so that
                            // no other code keeps pointing at the deleted record.
                            Settings.svDF_SrchFilNo = 0;
                            Settings.svDF_SrchFilNam = "";

                            await DisplayAlert("إشعار", "تم الحذف", "موافق");

                            // "OnFileDeleted" is sent before the popup closes, and closing it then
                            // triggers "OnFileCreated" from OnDisappearing.
                            MessagingCenter.Send((App)Application.Current, "OnFileDeleted");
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

                        await DisplayAlert("خطأ", "لم يتم الاتصال ... حاول مرة أخرى ", "موافق");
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
