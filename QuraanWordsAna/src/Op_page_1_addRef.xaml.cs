/*
 * Shows a popup for adding or editing a note on one word reference, then saves it through the
 * backend's URL-path API. The constructor fills the hidden entries with the account, reference
 * number and word, and sets permission flags from settings. OnAppearing loads change types from a
 * cached JSON setting, then reads any existing note with operation 3 and fills the form. SavDo
 * encodes the form into path segments and sends operation 2, closing the popup when the reply is a
 * positive integer. OnSizeAllocated scales the bound font and spacing properties to the window
 * width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Plugin.Settings;
using System.Runtime.CompilerServices;

using QuraanWordsAna.Models;
using QuraanWordsAna.Helpers;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_1_addRef : Rg.Plugins.Popup.Pages.PopupPage
    {
        public string uri { get; set; }

        readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Read once when the page is built, so later changes to the setting are not seen by this
        /// instance; it is sent in both the read and the save URL.
        /// </summary>
        int anaStep = Settings.svSYS_CurAnaStep;
  
        /// <summary>
        /// xOpX picks the backend operation: 3 when reading in OnAppearing, 2 when saving in SavDo;
        /// intA and intB carry the reference number and account number parsed from the hidden
        /// entries.
        /// </summary>
        int xOpX, intA, intB, intC, intD, intE, intF, intG;
        /// <summary>
        /// The "-" defaults keep each string path segment non-empty in the request URLs; strA is
        /// overwritten with the note author in SavDo and strNotX with the escaped note text.
        /// </summary>
        string strA = "-", strB = "-", strC = "-", strD = "-", strE = "-", strF = "-", strG = "-", strNotX = "-";
        string datA = "", datB = "";

        double SWidth, SHeight;

        /// <summary>
        /// Starting values only; OnSizeAllocated overwrites most of these through their properties
        /// on the first layout pass, but FontOpcHeigh and FontOpcTitle keep these values.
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


        /// <summary>
        /// The three arguments only reach the server through the hidden entries entAccNo, entwOxR
        /// and entwWord, which OnAppearing and SavDo parse back with Convert.ToInt32.
        /// </summary>
        public Op_page_1_addRef(int acXno, int wOxR, string wWord)
        {
            InitializeComponent();

            // Binding to the page itself lets the XAML read the font, busy and permission
            // properties declared below.
            BindingContext = this;
     
            List<string> lstX = new List<string>();
            lstX.Add(" خاص - مرجعية خاصة بي");
            lstX.Add("عام - نشر للجميع");
            // Two visibility choices; index 0 is the default, and SendIcn_Clicked saves index 0
            // without asking for confirmation.
            slcDescTyp.ItemsSource = lstX;
            slcDescTyp.SelectedIndex = 0;
            // EntDescTyp mirrors the picker index as text because SavDo reads intC from this
            // entry, not from the picker.
            EntDescTyp.Text = "0";

            entAccNo.Text = acXno.ToString();
            entwOxR.Text = wOxR.ToString();
            entwWord.Text = wWord;

            lblwOxR.Text = wOxR.ToString();

            datA = Helpers.Settings.svSYS_DatSlct;
            datB = Helpers.Settings.svSYS_DatSlct;

            // This variable sets who can do this operation
            //IsPublishedDn shows wether the note should be made public , or it should appear amongst other team mates
            // مشرف المنصة
            // Op43vs1op1vt1 =   (  1) المحترين وأكثر لدينا
            // UsrTypX =         (0,1,2) حسب الدرجة
            Op43vs1op1vt1 = Settings.svSYS_op43vs1op1vt1;
            UsrTypX = Settings.svSYS_UsrTyp;

            // Doing checks: Wether this user can do edit,
            if (UsrTypX != 0)
            {
                UsrCanRef = true;
            }
            else if (Op43vs1op1vt1 == 1)
            {
                UsrCanRef = true;
            }
            else
            {
                UsrCanRef = false;
            }

            // Publishing is allowed only for user type 2.
            if (UsrTypX == 2)
            {
                UsrCanPiblish = true;
            }
            else
            {
                UsrCanPiblish = false;
            }

            // Starts visible; OnAppearing may switch it off once the existing note has been read.
            IsPublishedDn = true;

        }

        /// <summary>
        /// async void, so errors after the first await cannot reach the caller; each phase catches
        /// its own errors and resets IsBusy. Without Internet access nothing loads and the
        /// constructor defaults stay.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    IsBusy = true;
                    // Grab ChangeType Records
                    try
                    {
                        List<sp_MobApp_ABC_Get> ntXCmdsSET;
                        // The change-type list comes from a JSON string cached in settings, not
                        // from the network; if it is missing or invalid the inner catch leaves the
                        // picker empty.
                        ntXCmdsSET = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_XTyp10x3_Streem);
                        // Drops the entry whose INTX_A is 1 and sorts by INTX_D, then by INTX_A,
                        // so the picker order is stable within each group.
                        slChngTyp.ItemsSource = ntXCmdsSET.Where(x => x.INTX_A != 1).OrderBy(x => x.INTX_D).ThenBy(x => x.INTX_A).ToList();

                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                    }

                    // Grab Annex Infos
                    try
                    {
                        xOpX = 3;
                        intA = Convert.ToInt32(entwOxR.Text);
                        intB = Convert.ToInt32(entAccNo.Text);
                        IsBusy = true;
                        // On the first appearance intC to intE are still 0 and strA to strE are
                        // "-", so only the reference and account numbers choose the record.
                        string uriRead2 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                        var lstLCarUsrSETx = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(await httpClient.GetStringAsync(uriRead2));

                        // An empty reply makes index 0 throw; the catch below then clears IsBusy
                        // and the form keeps its defaults, so a new note starts blank.
                        TPgNotX.Text = lstLCarUsrSETx[0].STRX_A;
                        // Setting the index raises slcDescTyp_SelectedIndexChanged, which already
                        // writes EntDescTyp; the next line writes the same value directly.
                        slcDescTyp.SelectedIndex = Convert.ToInt32(lstLCarUsrSETx[0].INTX_B); 
                        EntDescTyp.Text = lstLCarUsrSETx[0].INTX_B.ToString();
                        // Matches the record's INTX_D against the INTX_A of the picker items. If
                        // none matches, SelectedItem becomes null, the change handler throws and
                        // swallows a null reference, and the next line still stores INTX_D in
                        // EntChngTyp.
                        slChngTyp.SelectedItem = (slChngTyp.ItemsSource as List<sp_MobApp_ABC_Get>)?.FirstOrDefault(x => x.INTX_A == lstLCarUsrSETx[0].INTX_D);
                        EntChngTyp.Text = lstLCarUsrSETx[0].INTX_D.ToString();

                        // :هل الملاحظة الحالية تعتبر ممكن النشر
                        if (Convert.ToInt32(lstLCarUsrSETx[0].INTX_C) == 1)
                        {
                            //  0: المعلومة تحتاج تأكيد
                            //  1: تم تأكيد هذه المعلومة من قبل آخرين
                            //  2: تم ازالة التأكيد من هذه المعلومة من قبل آخرين
                            IsDescOk    = true;
                        }
                        else
                        {
                            IsDescOk    = false;
                        }

                        // "-" is the server's empty value; SavDo turns an empty author field back
                        // into "-", so the value round-trips unchanged.
                        if (lstLCarUsrSETx[0].STRX_C == "-")
                        {
                            TPgNotXBy.Text = "";
                        }
                        else
                        {
                            TPgNotXBy.Text = lstLCarUsrSETx[0].STRX_C;
                        }

                        // Publishing is hidden only when all three hold: the user type is not 2,
                        // INTX_C was 1, and the Op43vs1op0vt2 setting is 1.
                        if(UsrTypX != 2 && IsDescOk == true &&  Op43vs1op0vt2 == 1) // فقط مشرف المنصة أو من يكون له صلاحية النشر , وفقط في حال تم وضع علامة طبيعية على المرجعية , وكذلك ... الحالة الاختيارية= الثانية
                        {
                            // Hid Publish Button
                            IsPublishedDn = false;
                        }            

                        IsBusy = false;

                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                    }

                    IsBusy = false;
                }

            }
            catch (Exception)
            {
                // catches any error
            }

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        private async void OnClose(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }

        protected override Task OnDisappearingAnimationBeginAsync()
        {
            // Animates the content's opacity to 1 when the popup starts closing.
            return Content.FadeTo(1);
        }

        /// <summary>
        /// Runs on every layout size change and derives all bound size properties from the width.
        /// Example at width 600: FontOpcDifBy = 600 / 70 = 8 (integer division), so FontOpcSmall =
        /// 14 + user size + 8 and FontOpcMicroCap = 10 + 8 / 2 = 14.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            ScreenWidth  = width;
            ScreenHeight = height;

            // Saves the current width to settings as an integer, cutting off any fraction.
            Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // Widths up to 450 use a fixed step of 1; wider windows grow the step with width, e.g.
            // 800 / 60 = 13 and 1000 / 50 = 20.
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

            // Each font is a base size plus the user's chosen size offset from settings plus the
            // width step, so the user offset is added once to every size.
            FontOpcMicroCapSz = 7  + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro      = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall      = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium     = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge      = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;

            FontOpcUsrNamSiz = 11;
  
            FontOpcMicroCap = 10 + (FontOpcDifBy / 2);


            // This is based on the scren dispaly width 
            if (width <= 500)
            {
                FontOpcX5X = 5;
            }
            else if (width > 500)
            {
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
                FontOpcX3X= 3;
            }

            if (width <= 500)
            {
                FontOpcX50X = 50;
            }
            else if (width > 500)
            {
                FontOpcX50X = (int)width/10;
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
            // result as the width-based X50X block above.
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

            // SWidth and SHeight cache the last size, so orientation is recomputed only when the
            // size really changes. A wider-than-tall window is treated as landscape and sets
            // HidLndScp to false.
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
                return;
            }

        }

        double _screenWidth;
        /// <summary>
        /// Every bound property below raises PropertyChanged on each set, even when the value is
        /// the same; OnPropertyChanged takes the property name from the caller, so bindings refresh
        /// by that name.
        /// </summary>
        public double ScreenWidth
        {
            get => _screenWidth;
            set { _screenWidth = value; OnPropertyChanged(); }
        }

        double _screenHeight;
        public double ScreenHeight
        {
            get => _screenHeight;
            set { _screenHeight = value; OnPropertyChanged(); }
        }

        public int FontOpcHeigh
        {
            get => _fontOpcHeigh;
            set { _fontOpcHeigh = value; OnPropertyChanged(); }
        }
        public int FontOpcDifBy
        {
            get => _fontOpcDifBy;
            set { _fontOpcDifBy = value; OnPropertyChanged(); }
        }

        public int FontOpcUsrNamSiz
        {
            get => _fontOpcUsrNamSiz;
            set { _fontOpcUsrNamSiz = value; OnPropertyChanged(); }
        }

        public int FontOpcMicroCapSz
        {
            get => _fontOpcMicroCapSz;
            set { _fontOpcMicroCapSz = value; OnPropertyChanged(); }
        }
        public int FontOpcMicroCap
        {
            get => _fontOpcMicroCap;
            set { _fontOpcMicroCap = value; OnPropertyChanged(); }
        }
        public int FontOpcMicro
        {
            get => _fontOpcMicro;
            set { _fontOpcMicro = value; OnPropertyChanged(); }
        }
        public int FontOpcSmall
        {
            get => _fontOpcSmall;
            set { _fontOpcSmall = value; OnPropertyChanged(); }
        }
        public int FontOpcMedium
        {
            get => _fontOpcMedium;
            set { _fontOpcMedium = value; OnPropertyChanged(); }
        }
        public int FontOpcLarge
        {
            get => _fontOpcLarge;
            set { _fontOpcLarge = value; OnPropertyChanged(); }
        }
        public int FontOpcTitle
        {
            get => _fontOpcTitle;
            set { _fontOpcTitle = value; OnPropertyChanged(); }
        }

        public bool HidLndScp
        {
            get => hidLndScp;
            set { hidLndScp = value; OnPropertyChanged(); }
        }

        public int FontOpcX2X
        {
            get => _fontOpcX2X;
            set { _fontOpcX2X = value; OnPropertyChanged(); }
        }
        public int FontOpcX3X
        {
            get => _fontOpcX3X;
            set { _fontOpcX3X = value; OnPropertyChanged(); }
        }
        public int FontOpcX5X
        {
            get => _fontOpcX5X;
            set { _fontOpcX5X = value; OnPropertyChanged(); }
        }
        public int FontOpcX10X
        {
            get => _fontOpcX10X;
            set { _fontOpcX10X = value; OnPropertyChanged(); }
        }
        public int FontOpcX15X
        {
            get => _fontOpcX15X;
            set { _fontOpcX15X = value; OnPropertyChanged(); }
        }
        public int FontOpcX20X
        {
            get => _fontOpcX20X;
            set { _fontOpcX20X = value; OnPropertyChanged(); }
        }
        public int FontOpcX25X
        {
            get => _fontOpcX25X;
            set { _fontOpcX25X = value; OnPropertyChanged(); }
        }
        public int FontOpcX30X
        {
            get => _fontOpcX30X;
            set { _fontOpcX30X = value; OnPropertyChanged(); }
        }
        public int FontOpcX50X
        {
            get => _fontOpcX50X;
            set { _fontOpcX50X = value; OnPropertyChanged(); }
        }
        public int FontOpcX100X
        {
            get => _fontOpcX100X;
            set { _fontOpcX100X = value; OnPropertyChanged(); }
        }

        bool isBusy;
        /// <summary>
        /// Set true during the read and save requests and set false on success and in every catch
        /// block.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value; OnPropertyChanged(); }
        }

        bool isDescOk;
        /// <summary>
        /// True only when the loaded note's INTX_C equals 1; it feeds the publish-hiding check in
        /// OnAppearing.
        /// </summary>
        public bool IsDescOk
        {
            get => isDescOk;
            set { isDescOk = value; OnPropertyChanged(); }
        }

        bool isPublishedDn = true;
        public bool IsPublishedDn
        {
            get => isPublishedDn;
            set {
                isPublishedDn = value; OnPropertyChanged(); 
                }
        }

        int opTxtLinkTyp;
        public int OpTxtLinkTyp
        {
            get => opTxtLinkTyp;
            set { opTxtLinkTyp = value; OnPropertyChanged(); }
        }

        // مرجعية تلقائية
        int _op43vs1op0vt2 = Settings.svSYS_op43vs1op0vt2;
        public int Op43vs1op0vt2
        {
            get => _op43vs1op0vt2;
            set { _op43vs1op0vt2 = value; OnPropertyChanged(); }
        }


        // مشرف المنصة
        int _op43vs1op1vt1 = Settings.svSYS_op43vs1op1vt1;
        public int Op43vs1op1vt1
        {
            get => _op43vs1op1vt1;
            set { _op43vs1op1vt1 = value; OnPropertyChanged(); }
        }

        // نوع المستخدم
        int _usrTypX = Settings.svSYS_UsrTyp;
        public int UsrTypX
        {
            get => _usrTypX;
            set { _usrTypX = value; OnPropertyChanged(); }
        }

        bool _usrCanRef;
        public bool UsrCanRef
        {
            get => _usrCanRef;
            set { _usrCanRef = value; OnPropertyChanged(); }
        }
        bool _usrCanPublish;
        /// <summary>
        /// Set only by the constructor: true for user type 2.
        /// </summary>
        public bool UsrCanPiblish
        {
            get => _usrCanPublish;
            set { _usrCanPublish = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Keeps EntDescTyp equal to the picker index; if the selection is cleared, the index is -1
        /// and "-1" is what SavDo would send.
        /// </summary>
        private void slcDescTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // حدث تغيرات في السلايد بار الخاص 
            // بإختيار سلايدر مناسب
            try
            {
                EntDescTyp.Text = slcDescTyp.SelectedIndex.ToString();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Called without await from SendIcn_Clicked, so it reports its own outcome through alerts.
        /// Checks connectivity first, then requires a non-empty note, then builds and sends the
        /// save request.
        /// </summary>
        public async void SavDo()
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                // An empty author is replaced with "-" before validation, so the field shows "-"
                // even if the save stops on the empty-note check below.
                if(TPgNotXBy.Text == "" || TPgNotXBy.Text == null)
                {
                    TPgNotXBy.Text = "-";
                }

                if (TPgNotX.Text == "" || TPgNotX.Text == null)
                {
                    await DisplayAlert("خطأ", "لا يجب ترك الحقل فارغا", "موافق");
                    TPgNotX.Focus();
                    return;
                }
                try
                { 
                    IsBusy = true;
                    // Get and Convert webserv result 

                    xOpX = 2;
                    intA = Convert.ToInt32(entwOxR.Text);
                    intB = Convert.ToInt32(entAccNo.Text);
                    intC = Convert.ToInt32(EntDescTyp.Text);

                    string tpgNotUser = "";

                    // The author text becomes a URL path segment, so "/" and "?" are swapped for
                    // marker strings; other reserved characters pass unchanged, and a server
                    // rejection lands in the catch below.
                    tpgNotUser = TPgNotXBy.Text.Replace("/", "_:-:_");
                    strA = tpgNotUser.Replace("?", "-:_:-");
                    // Line breaks become spaces, and the cleaned text is written back into the
                    // editor as well. The note text itself is escaped instead of swapped.
                    strNotX = Uri.EscapeDataString(TPgNotX.Text = TPgNotX.Text.Replace(Environment.NewLine, " "));
   
                    // User type 2 sends 5 in intD; every other user type sends 0.
                    if (UsrTypX == 2)
                        intD = 5;
                    else
                        intD = 0;

                    if (chkIsLnk.IsChecked)
                        intE = 1;
                    else
                    {
                        intE = 0;
                    }

                    // A null or non-numeric EntChngTyp throws here and shows the generic
                    // save-failed alert.
                    intF = Convert.ToInt32(EntChngTyp.Text);

                    // The order of the path segments is the contract with the server: school,
                    // operation 2, analysis step, then intA to intG, strA to strG, the escaped
                    // note, and the two dates. intG is never assigned in this file and stays 0.
                    string url = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/"  + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" +  strNotX + "/" + datA + "/" + datB;

                    // Do save and get result
                    IsBusy = true;
                    string savRes = await httpClient.GetStringAsync(url);
                    IsBusy = false;

                    // Success means the reply parses as an integer above zero; a non-numeric reply
                    // throws FormatException and reaches the catch, which shows the failure alert.
                    if (Convert.ToInt32(savRes) > 0)
                    {
                        await DisplayAlert("إشعار", "تم الحفظ", "موافق");
                        await PopupNavigation.Instance.PopAsync(true);
                        // Incremented only after a successful save, once the popup has been
                        // removed.
                        Settings.svSYS_SpWOxRefNo++;

                    }
                    else
                    {
                        await DisplayAlert("إشعار", "لم يتم الحفظ ", "موافق");
                    }

                }
                catch (Exception)
                {
                    IsBusy = false;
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
        /// The icon grows to twice its size, waits 500 ms and shrinks back before any saving
        /// starts.
        /// </summary>
        private async void SendIcn_Clicked(object sender, EventArgs e)
        {
            try
            {
                await SendIcn.ScaleTo(2, 100, Easing.CubicInOut);
                await Task.Delay(500);
                await SendIcn.ScaleTo(1, 100, Easing.CubicIn);

                // Index 0 saves at once; any other visibility choice first asks for a yes or no
                // confirmation, and answering no does nothing.
                if (slcDescTyp.SelectedIndex == 0) // خاص
                {
                    SavDo();
                }
                else
                {
                    if (await DisplayAlert("تنبيه", "هل أنت متأكد من صحة المعلومة وتريد نشر الملاحظة..؟", "نعم", "لا"))
                    {
                        SavDo();
                    }
                }

            }
            catch (Exception)
            {
            }    
        }
        private async void ImageButton_Clicked(object sender, EventArgs e)
        {

            // Same press animation as the send icon with a shorter pause; any error while removing
            // the popup is swallowed.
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
        /// Copies the chosen item's INTX_A into EntChngTyp, which SavDo sends as intF. With no
        /// selection the cast gives null, and the swallowed exception leaves the entry unchanged.
        /// </summary>
        private void slChngTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedCarChngTyp = slChngTyp.SelectedItem as sp_MobApp_ABC_Get;
                EntChngTyp.Text = selectedCarChngTyp.INTX_A.ToString();


            }
            catch (Exception)
            {

            }

        }

    }
}
