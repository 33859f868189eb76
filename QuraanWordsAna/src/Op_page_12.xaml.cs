/*
 * Provides a page where a signed-in user changes their password, plus a back button, a help button
 * and an offline indicator. When the page is laid out, its width drives a set of bindable font and
 * spacing values. The send button checks the three password entries, then packs the account, old
 * and new passwords and fixed filler values into one backend GET URL. A positive number in the
 * reply means the save succeeded, and the new password is then copied into local settings.
 * Connectivity events are subscribed only while the page is on screen.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_12 : ContentPage
    {
        //Sys && UI Variables------------------------------
        public string PGnAM = "Op_page_12";
        /// <summary>
        /// One client per page instance, reused by the help request and the save request.
        /// </summary>
        readonly HttpClient httpClient = new HttpClient();
        int xOpX = 0;
        /// <summary>
        /// Field initializers read these settings once, when the page object is built, so later
        /// changes to settings are not seen by this instance.
        /// </summary>
        public int UsrTypX = Helpers.Settings.svSYS_UsrTyp;
        public int UsrAccX = Helpers.Settings.svSYS_AccNo;
        readonly int anaStep = Helpers.Settings.svSYS_CurAnaStep;
        /// <summary>
        /// These are slots in the save URL. Only intA, intB and intC are assigned, in
        /// SendIcn_Clicked, so the others go out as 0.
        /// </summary>
        int intA, intB, intC, intD, intE, intF, intG; 
        /// <summary>
        /// The "-" defaults keep every string segment of the save URL non-empty, so the
        /// slash-separated positions stay in place.
        /// </summary>
        string strA = "-", strB = "-", strC = "-"; 
        string strD = "-", strE = "-", strF = "-"; 
        string strG = "-", strNotX = "-";
        string datA = "", datB = "";

        /// <summary>
        /// These hold the last size that the orientation branch in OnSizeAllocated acted on. The
        /// starting value of 0 makes the first real size count as a change.
        /// </summary>
        double SWidth = 0; double SHeight = 0;
        double _screenWidth, _screenHeight; bool isBusy, isTypNotUsr, shwPerAc;
        int _fontOpcHeigh = 50, _fontOpcDifBy = 50, _fontOpcUsrNamSiz = 11;
        int _fontOpcMicroCapSz = 7, _fontOpcMicroCap = 9, _fontOpcMicro = 11;
        int _fontOpcSmall = 14, _fontOpcMedium = 17;
        int _fontOpcLarge = 22, _fontOpcTitle = 25; bool hidLndScp = true;
        int _fontOpcX2X = 2, _fontOpcX3X = 3, _fontOpcX5X = 5, _fontOpcX10X = 10;
        int _fontOpcX15X = 15, _fontOpcX20X = 20, _fontOpcX25X = 25, _fontOpcX30X = 30;
        int _fontOpcX50X = 50, _fontOpcX100X = 100;
        string _pgCurStreem = ""; string _pgShwNam = Helpers.Settings.svDF_OpraTYPNamShW; 

        public Op_page_12()
		{
			InitializeComponent();
            // Setting the page as its own binding context lets the XAML bind directly to the
            // properties below.
            BindingContext = this;
            xUsrNam.Text = Helpers.Settings.svSYS_CurAnaStepNam;
            PgShwNam = Helpers.Settings.svDF_OpraTYPNamShW;
            // Both date slots take the same selected date, and both are later sent as the last two
            // URL segments.
            datA = Helpers.Settings.svSYS_DatSlct; datB = Helpers.Settings.svSYS_DatSlct;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The handler is attached here and removed in OnDisappearing, so the offline label
            // only reacts while the page is visible.
            Xamarin.Essentials.Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        protected override void OnDisappearing()
        {
            Xamarin.Essentials.Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            base.OnDisappearing();
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            ScreenWidth = width; ScreenHeight = height;
            // The width is also saved to settings as an int, with the fraction dropped.
            Helpers.Settings.svSYS_FontOpcDisplyWidth = (int)width;
            //--------
            if (width <= 450) FontOpcDifBy = 1;
            else if (width > 450 && width < 700) FontOpcDifBy = (int)width / 70;
            else if (width >= 700 && width < 900) FontOpcDifBy = (int)width / 60;
            else if (width >= 900) FontOpcDifBy = (int)width / 50;

            // Each text size is a base, plus the user's size setting, plus the width step. With
            // width 800 and a user setting of 2, FontOpcSmall = 14 + 2 + 13 = 29.
            FontOpcMicroCapSz = 7 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcUsrNamSiz = 11; FontOpcMicroCap = 10 + (FontOpcDifBy / 2);
            //--------
            if (width <= 500) FontOpcX5X = 5;
            else if (width > 500) FontOpcX5X = (int)width / 100;
            else FontOpcX5X = 5;
            //---------
            if (width <= 500) FontOpcX2X = 2;
            else if (width > 500) FontOpcX2X = (int)width / 250;
            else FontOpcX2X = 2;
            //-------
            if (width <= 500) FontOpcX3X = 3;
            else if (width > 500) FontOpcX3X = (int)width / 150;
            else FontOpcX3X = 3;
            //-------
            if (width <= 500) FontOpcX50X = 50;
            else if (width > 500) FontOpcX50X = (int)width / 10;
            else FontOpcX50X = 50;
            //---------
            if (width <= 500) FontOpcX10X = 10;
            else if (width > 500) FontOpcX10X = (int)width / 50;
            else FontOpcX10X = 10;
            //---------
            if (width <= 500) FontOpcX15X = 15;
            else if (width > 500) FontOpcX15X = (int)width / 33;
            else FontOpcX15X = 15;
            //---------
            if (width <= 500) FontOpcX20X = 20;
            else if (width > 500) FontOpcX20X = (int)width / 25;
            else FontOpcX20X = 20;
            //---------
            if (width <= 500) FontOpcX25X = 25;
            else if (width > 500) FontOpcX25X = (int)width / 20;
            else FontOpcX25X = 25;
            //---------
            if (width <= 500) FontOpcX30X = 30;
            else if (width > 500) FontOpcX30X = (int)width / 15;
            else FontOpcX30X = 30;
            
            if (ScreenWidth <= 500) FontOpcX50X = 50;
            else if (ScreenWidth > 500) FontOpcX50X = (int)ScreenWidth / 10;
            else FontOpcX50X = 50;

            // FontOpcX100X is a fifth of the width above 500, so width 1000 gives 200.
            if (ScreenWidth <= 500) FontOpcX100X = 100;
            else if (ScreenWidth > 500) FontOpcX100X = (int)ScreenWidth / 5;
            else FontOpcX100X = 100;
            //---------------------------------------------------------------
            if (width != SWidth || height != SHeight)
            {
                // The new size is recorded before branching, so a repeated call with the same size
                // skips the label and layout flag updates.
                SWidth = width; SHeight = height;
                ScreenWidth = width; ScreenHeight = height;
                // Wider than tall is treated as landscape. The caption gets the small cap size and
                // HidLndScp turns false, which bound views can use to show or hide landscape-only
                // parts.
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
        //------------------------Properties--------------------------//
        public double ScreenWidth
        {
            get { return _screenWidth; }
            set { _screenWidth = value; OnPropertyChanged("ScreenWidth"); }
        }
        public double ScreenHeight
        {
            get { return _screenHeight; }
            set { _screenHeight = value; OnPropertyChanged("ScreenHeight"); }
        }
        /// <summary>
        /// Each setter stores the value and raises PropertyChanged with its own name, without
        /// comparing against the old value, so every assignment notifies the bindings.
        /// </summary>
        public int FontOpcHeigh
        {
            get { return _fontOpcHeigh; }
            set { _fontOpcHeigh = value; OnPropertyChanged("FontOpcHeigh"); }
        }
        public int FontOpcDifBy
        {
            get { return _fontOpcDifBy; }
            set { _fontOpcDifBy = value; OnPropertyChanged("FontOpcDifBy"); }
        }
        public int FontOpcUsrNamSiz
        {
            get { return _fontOpcUsrNamSiz; }
            set { _fontOpcUsrNamSiz = value; OnPropertyChanged("FontOpcUsrNamSiz"); }
        }
        public int FontOpcMicroCapSz
        {
            get { return _fontOpcMicroCapSz; }
            set { _fontOpcMicroCapSz = value; OnPropertyChanged("FontOpcMicroCapSz"); }
        }
        public int FontOpcMicroCap
        {
            get { return _fontOpcMicroCap; }
            set { _fontOpcMicroCap = value; OnPropertyChanged("FontOpcMicroCap"); }
        }
        public int FontOpcMicro
        {
            get { return _fontOpcMicro; }
            set { _fontOpcMicro = value; OnPropertyChanged("FontOpcMicro"); }
        }
        public int FontOpcSmall
        {
            get { return _fontOpcSmall; }
            set { _fontOpcSmall = value; OnPropertyChanged("FontOpcSmall"); }
        }
        public int FontOpcMedium
        {
            get { return _fontOpcMedium; }
            set { _fontOpcMedium = value; OnPropertyChanged("FontOpcMedium"); }
        }
        public int FontOpcLarge
        {
            get { return _fontOpcLarge; }
            set { _fontOpcLarge = value; OnPropertyChanged("FontOpcLarge"); }
        }
        public int FontOpcTitle
        {
            get { return _fontOpcTitle; }
            set { _fontOpcTitle = value; OnPropertyChanged("FontOpcTitle"); }
        }
        public bool HidLndScp
        {
            get { return hidLndScp; }
            set { hidLndScp = value; OnPropertyChanged("HidLndScp"); }
        }
        public int FontOpcX2X
        {
            get { return _fontOpcX2X; }
            set { _fontOpcX2X = value; OnPropertyChanged("FontOpcX2X"); }
        }
        public int FontOpcX3X
        {
            get { return _fontOpcX3X; }
            set { _fontOpcX3X = value; OnPropertyChanged("FontOpcX3X"); }
        }
        public int FontOpcX5X
        {
            get { return _fontOpcX5X; }
            set { _fontOpcX5X = value; OnPropertyChanged("FontOpcX5X"); }
        }
        public int FontOpcX10X
        {
            get { return _fontOpcX10X; }
            set { _fontOpcX10X = value; OnPropertyChanged("FontOpcX10X"); }
        }
        public int FontOpcX15X
        {
            get { return _fontOpcX15X; }
            set { _fontOpcX15X = value; OnPropertyChanged("FontOpcX15X"); }
        }
        public int FontOpcX20X
        {
            get { return _fontOpcX20X; }
            set { _fontOpcX20X = value; OnPropertyChanged("FontOpcX20X"); }
        }
        public int FontOpcX25X
        {
            get { return _fontOpcX25X; }
            set { _fontOpcX25X = value; OnPropertyChanged("FontOpcX25X"); }
        }
        public int FontOpcX30X
        {
            get { return _fontOpcX30X; }
            set { _fontOpcX30X = value; OnPropertyChanged("FontOpcX30X"); }
        }
        public int FontOpcX50X
        {
            get { return _fontOpcX50X; }
            set { _fontOpcX50X = value; OnPropertyChanged("FontOpcX50X"); }
        }
        public int FontOpcX100X
        {
            get { return _fontOpcX100X; }
            set { _fontOpcX100X = value; OnPropertyChanged("FontOpcX100X"); }
        }
        public string PgCurStreem
        {
            get { return _pgCurStreem; }
            set { _pgCurStreem = value; OnPropertyChanged("PgCurStreem"); }
        }
        public string PgShwNam
        {
            get { return _pgShwNam; }
            set { _pgShwNam = value; OnPropertyChanged("PgShwNam"); }
        }
        /// <summary>
        /// Set true around network calls. Every path out of those calls, including the catch
        /// blocks, sets it back to false.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value; OnPropertyChanged("IsBusy"); }
        }
        public bool IsTypNotUsr
        {
            get { return isTypNotUsr; }
            set { isTypNotUsr = value; OnPropertyChanged("IsTypNotUsr"); }
        }
        //----------
        public bool ShwPerAc
        {
            get { return shwPerAc; }
            set { shwPerAc = value; OnPropertyChanged("ShwPerAc"); }
        }
        //------------------------Events----------------------------------//
        async void Connectivity_ConnectivityChanged(object sender, Xamarin.Essentials.ConnectivityChangedEventArgs e)
        {
            try
            {
                // Only full Internet access hides the offline label. Any other access level fades
                // it in. Animation errors are caught and ignored.
                if (e.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
                {
                    await lblConnct.FadeTo(0, 250).ContinueWith(result => { return; });
                }//Connected
                else
                {
                    await lblConnct.FadeTo(1, 250).ContinueWith(result => { return; });
                }//No-Connected
            }
            catch (Exception) { }
        }
        /// <summary>
        /// The button grows to twice its size and back before the modal is popped. Any failure to
        /// pop is ignored.
        /// </summary>
        private async void arr2back_Clicked(object sender, EventArgs e)
        {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);
            try { await Navigation.PopModalAsync(); } catch (Exception) { }
        }
        private async void PgInfo_Clicked(object sender, EventArgs e)
        {
            // The tap animation finishes before the network check, so the button animates even
            // when offline.
            await PgInfo.ScaleTo(2, 100, Easing.CubicInOut); await Task.Delay(300);
            await PgInfo.ScaleTo(1, 100, Easing.CubicIn);
            if (Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
            {
                try
                {
                    // The guide text is fetched by app guide id and this page's name, and stored
                    // in settings before the info page is pushed. A failed request stops the push
                    // and only clears the busy flag.
                    IsBusy = true; Helpers.Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAppUseGuide/" + (App.GuideSys).ToString() + "/" + PGnAM);
                    IsBusy = false; await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam));
                }
                catch (Exception) { IsBusy = false; }
            }
            else { IsBusy = false; await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق"); }
        }
        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e) { }

        private async void SendIcn_Clicked(object sender, EventArgs e)
        {   await SendIcn.ScaleTo(2, 100, Easing.CubicInOut); await Task.Delay(150);
            await SendIcn.ScaleTo(1, 100, Easing.CubicIn);
            // The mismatch check comes first, so an empty new password and a null confirmation
            // count as a mismatch rather than as a missing value. If both are null they match, and
            // the later empty checks catch it.
            if (entPerPassNew.Text != entPerPassNewConf.Text)
            { await DisplayAlert("تنبيه", "كلمة المرور الجديدة لا تطابق تأكيد كلمة المرور", "موافق"); entPerPassNew.Focus(); }
            else if (entPerPassOld.Text == "" || entPerPassOld.Text == null)
            { await DisplayAlert("تنبيه", "لم تقم بتحديد كلمة المرور القديمة", "موافق"); entPerPassOld.Focus(); }
            else if (entPerPassNew.Text == "" || entPerPassNew.Text == null)
            { await DisplayAlert("تنبيه", "لم تقم بتعيين كلمة المرور الجديدة", "موافق"); entPerPassNew.Focus(); }
            else if (entPerPassNewConf.Text == "" || entPerPassNewConf.Text == null)
            { await DisplayAlert("تنبيه", "لم تقم بتأكيد كلمة المرور الجديدة", "موافق"); entPerPassNewConf.Focus(); }
            else
            {   try
                {   xOpX= 17; intA = UsrAccX; intB =Convert.ToInt32(entPerPassOld.Text); intC =Convert.ToInt32(entPerPassNew.Text);
                    //---------------------------------------------------
                    var formContent = App.AzureBackendUrl + "/api/SpQuraanABCSET/"
                    + (App.SchoXno).ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString()
                    + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString()
                    + "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString()+ "/"
                    + intG.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/"
                    + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;
                    // If the request throws, the line that clears IsBusy is skipped, which is why
                    // the catch block below clears it as well.
                    IsBusy = true; string stream = await httpClient.GetStringAsync(formContent); IsBusy = false;
                    // The reply must be an integer. A value above 0 saves the new password text
                    // into settings, while 0 or a negative value only shows the not-saved notice.
                    // A non-integer reply throws and ends in the catch without any message.
                    if (Convert.ToInt32(stream) > 0) { Helpers.Settings.svDF_usrPass = entPerPassNew.Text; await DisplayAlert("إشعار", "تم الحفظ", "موافق");}
                    else { await DisplayAlert("إشعار", "لم يتم الحفظ ", "موافق"); }
                } catch (Exception) { IsBusy = false; }
            }
            
        }
        //--------------------------------------
    }
}
