/*
 * Code-behind for a Xamarin.Forms page that lets the user build a query from pickers and entry
 * boxes. The constructor attaches item templates and fills the pickers. Some take fixed Arabic
 * option lists; others take records deserialized from a JSON string in Settings, each filtered by
 * an INTX_B range and sorted by INTX_D then INTX_A. It then resets the form's bound properties and
 * starts the opening animation. While the page is shown, a connectivity handler fades lblConnct in
 * or out. Many string fields start as "-" or empty and hold query fragments and captions.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net.Http;

using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Newtonsoft.Json;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using QuraanWordsAna.Models;
using QuraanWordsAna.Helpers;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_6 : ContentPage
    {
        public string PGnAM = "Op_page_6";
        readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// The numeric fields here start at zero because they have no initializers.
        /// </summary>
        int xOpX, intA, intB, intC, intD, intE, intF, intG;
        int StopSlcBox, FLDCapcntSlcd, APIspOrd;
        double SWidth, SHeight, _screenWidth, _screenHeight;
        int sQslcXTypAnm, sQslcXTypBnm, sQslcXTypCnm, sQslcXTypDnm, sQslcXTypEnm, sQslcXTypORDnm, sQslcXTypSUMnm;
        /// <summary>
        /// Field initializers run once per page instance, so a later change to these settings is
        /// not seen by an existing page.
        /// </summary>
        public int UsrTypX = QuraanWordsAna.Helpers.Settings.svSYS_UsrTyp;
        private readonly int anaStep = QuraanWordsAna.Helpers.Settings.svSYS_CurAnaStep;

        /// <summary>
        /// Text fields start as a single dash, while the query fragment fields below start empty.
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

        string SqlWherTMPaUshw = "";
        string SqlWherTMPbUshw = "";

        string SqlWherTMPa = "";
        /// <summary>
        /// Unlike its empty neighbours, this fragment starts as an equals sign padded with spaces.
        /// </summary>
        string SqlWherTMPs = " = ";
        string SqlWherTMPb = "";

        /// <summary>
        /// Starts as a schema-qualified database object name. The other SQL fragment fields start
        /// empty.
        /// </summary>
        string SQLstrA = "dbo.vQ_Quraan_FNL_Words";
        string SQLstrE = "";
        string SQLstrD = "";
        string SqlWherLst4Undo = "";

        string SqlWher1 = ""; string SqlWher2 = ""; string SqlWher3 = ""; string SqlWher4 = ""; string SqlWher5 = "";
        string SqlWher6 = ""; string SqlWher7 = ""; string SqlWher8 = ""; string SqlWher9 = ""; string SqlWher10 = "";

        string SqlWher1Ushw = ""; string SqlWher2Ushw = ""; string SqlWher3Ushw = ""; string SqlWher4Ushw = ""; string SqlWher5Ushw = "";
        string SqlWher6Ushw = ""; string SqlWher7Ushw = ""; string SqlWher8Ushw = ""; string SqlWher9Ushw = ""; string SqlWher10Ushw = "";

        string sQslcXTypA = "";
        string sQslcXTypB = "";
        string sQslcXTypC = "";
        string sQslcXTypD = "";
        string sQslcXTypE = "";
        string sQslcXTypF = "";
        /// <summary>
        /// Unlike the other type fields, this one starts with a leading comma before its column
        /// name.
        /// </summary>
        string sQslcXTypG = " , W_OxR";
        string sQslcXTypORD = "";

        string ProdWW = "";
        string ProdWWJJ = "";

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
        /// Converted once here; the constructor converts the same setting again when it assigns the
        /// bound property.
        /// </summary>
        bool _usrAllowAnimiBegin = Convert.ToBoolean(QuraanWordsAna.Helpers.Settings.svSYS_UsrAllowAnimiBegin);

        string _capF1cap = "-";
        string _capF2cap = "-";
        string xtypPkrXInfo = "-";

        string _xtpCap_1 = "";
        string _xtpCap_2 = "";
        string _xtpCap_3 = "";
        string _xtpCap_4 = "";
        string _xtpCap_5 = "";
        string _xtpCap_6 = "";
        string _xtpCap_7 = "";
        string _savedFrmCap = "";

        /// <summary>
        /// Default caption the picker area shows until a form is chosen.
        /// </summary>
        string _CurXtypXSlcd = "المس هنا لاختيار أحد النماذج";

        string _pgCurStreem = "";
        string _pgShwNam = QuraanWordsAna.Helpers.Settings.svDF_OpraTYPNamShW;

        public Op_page_6()
        {
            // Named XAML controls are null until InitializeComponent runs, so every control access
            // must come after it.
            InitializeComponent();
            // Binding the page to itself makes XAML bindings resolve against this page's
            // properties.
            this.BindingContext = this;
            // The two data lists use templates from the qd and qe classes; the picker list builds
            // its cells with CreateItemCell.
            ItemsListView.ItemTemplate = new DataTemplate(new qd().LoadDataTemplate);
            ItemsListViewSQLqu.ItemTemplate = new DataTemplate(new qe().LoadDataTemplate);
            ItemsListVPikr.ItemTemplate = new DataTemplate(CreateItemCell);
            xUsrNam.Text = QuraanWordsAna.Helpers.Settings.svSYS_CurAnaStepNam;

            PgShwNam = QuraanWordsAna.Helpers.Settings.svDF_OpraTYPNamShW;
            UsrAllowAnimiBegin = Convert.ToBoolean(QuraanWordsAna.Helpers.Settings.svSYS_UsrAllowAnimiBegin);

            // Both dates start from the same stored date setting.
            datA = QuraanWordsAna.Helpers.Settings.svSYS_DatSlct;
            datB = QuraanWordsAna.Helpers.Settings.svSYS_DatSlct;

            // Choose only one criteria to search for as a destenation
            // in the second search arraw 
            slcXtypX.SelectedIndex = -1;

            // An index of -1 leaves the picker with no selection.
            slcPlstyp.SelectedIndex = -1;
            SQLlikeStr = false;

            #region Fill slcMaxMintyp from CLASS
            // Each fill block swallows its own exceptions, so a failure leaves only that picker
            // without items and construction continues.
            try
            {
                List<string> listpark = new List<string>();
                // The list order fixes the index meaning: 0 is less than, 1 is equals, 2 is
                // greater than.
                listpark.Add("أقل من"); // 0

                listpark.Add("يساوي"); // 1

                listpark.Add("يزيد عن"); // 2

                slcMaxMintyp.ItemsSource = listpark;
                slcMaxMintyp.SelectedIndex = -1;
            }
            catch (Exception)
            {
            }

            #endregion Fill slcMaxMintyp from CLASS


            #region Fill slcPlstyp from CLASS
            try
            {
                List<string> listpark = new List<string>();
                listpark.Add("عام");
                listpark.Add("مصحف");
                listpark.Add("سورة");
                listpark.Add("آية");
                listpark.Add("كلمة");
                listpark.Add("حرف");
                listpark.Add("اخرى");

                slcPlstyp.ItemsSource = listpark;
                slcPlstyp.SelectedIndex = -1;
            }
            catch (Exception)
            {
            }

            #endregion Fill slcPlstyp from CLASS

            #region Fill slcForm
            try
            {
                List<string> listpark = new List<string>();
                listpark.Add("نماذج جاهزة");//0
                listpark.Add("تكوين نموذج استعلام");//1
                listpark.Add("استعادة نموذج محفوظ");//2

                slcForm.ItemsSource = listpark;
                // Index 1 selects the compose-a-query option, so only its matching icon, ImgRdoB,
                // is made visible below.
                slcForm.SelectedIndex = 1; // اختار وجه الاستعلام المحدد اساسا
                ShwSavFormIcn = true;

                // تحديد ما يظهر من ايقونات
                ImgRdoA.IsVisible = false;
                ImgRdoB.IsVisible = true;
                ImgRdoC.IsVisible = false;



            }
            catch (Exception)
            {
            }

            #endregion Fill slcForm

            #region Fill slc from CLASS Sp

            try
            {
                // If the stored string is missing or is not a valid JSON list, the exception skips
                // every remaining line of this block. Pickers filled before the failure keep their
                // items; later ones stay empty.
                List<sp_MobApp_ABC_Get> xx = (JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(QuraanWordsAna.Helpers.Settings.svDF_XTyp10x8_Streem));

                // Items with INTX_B of 900 or more are dropped here, so the 909 and 910 groups
                // reach only the WRS and WRStr pickers. Each picker gets its own list from a
                // separate query.
                var xx4xx1A = xx.Where(x => x.INTX_B < 900).OrderBy(x => x.INTX_D).ThenBy(x => x.INTX_A).ToList();
                slcXTypA.ItemsSource = xx4xx1A;
                slcXTypA.SelectedIndex = 0;

                var xx4xx1 = xx.Where(x => x.INTX_B < 900).OrderBy(x => x.INTX_D).ThenBy(x => x.INTX_A).ToList();
                slcXTypB.ItemsSource = xx4xx1;
                slcXTypB.SelectedIndex = 0;

                var xx4xx1x = xx.Where(x => x.INTX_B < 900).OrderBy(x => x.INTX_D).ThenBy(x => x.INTX_A).ToList();
                slcXTypC.ItemsSource = xx4xx1x;
                slcXTypC.SelectedIndex = 0;

                var xx4xG1 = xx.Where(x => x.INTX_B < 900).OrderBy(x => x.INTX_D).ThenBy(x => x.INTX_A).ToList();
                slcXTypD.ItemsSource = xx4xG1;
                slcXTypD.SelectedIndex = 0;


                var xx4xG1x = xx.Where(x => x.INTX_B < 900).OrderBy(x => x.INTX_D).ThenBy(x => x.INTX_A).ToList();
                slcXTypE.ItemsSource = xx4xG1x;
                slcXTypE.SelectedIndex = 0;


                // No index is set for the order-by picker, so it starts with nothing selected.
                var xx4xORD1 = xx.Where(x => x.INTX_B < 900).OrderBy(x => x.INTX_D).ThenBy(x => x.INTX_A).ToList();
                slcXTypOrderBy.ItemsSource = xx4xORD1;

                // Only items with INTX_B of 0, 1 or a negative value reach the sum-field picker.
                var xx4xG1xSUM = xx.Where(x => x.INTX_B <= 1).OrderBy(x => x.INTX_D).ThenBy(x => x.INTX_A).ToList();
                slcXTypSUMfld.ItemsSource = xx4xG1xSUM;
                slcXTypSUMfld.SelectedIndex = 0;

                // Needs INTX_B below 3 and INTX_A not zero. For example, an item with INTX_B 2 and
                // INTX_A 0 is left out.
                var xx4xG1xWRA = xx.Where(x => x.INTX_B < 3 && x.INTX_A != 0).OrderBy(x => x.INTX_D).ThenBy(x => x.INTX_A).ToList();
                slcXTypWRA.ItemsSource = xx4xG1xWRA;
                slcXTypWRA.SelectedIndex = -1;

                // Keeps items with INTX_B from 1 to 899. Zero is excluded here, although the A to
                // E pickers include it.
                var xx4xG1xWRB = xx.Where(x => x.INTX_B < 900 && x.INTX_B > 0).OrderBy(x => x.INTX_D).ThenBy(x => x.INTX_A).ToList();
                slcXTypWRB.ItemsSource = xx4xG1xWRB;
                slcXTypWRB.SelectedIndex = -1;


                // Exact match on INTX_B, so these items appear in no other picker.
                var xx4xG1xWRS = xx.Where(x => x.INTX_B == 909).OrderBy(x => x.INTX_D).ThenBy(x => x.INTX_A).ToList();
                slcXTypWRS.ItemsSource = xx4xG1xWRS;
                slcXTypWRS.SelectedIndex = 0;

                var xx4xG1xWRStr = xx.Where(x => x.INTX_B == 910).OrderBy(x => x.INTX_D).ThenBy(x => x.INTX_A).ToList();
                slcXTypWRStr.ItemsSource = xx4xG1xWRStr;
                slcXTypWRStr.SelectedIndex = 0;
            }
            catch (Exception)
            {
            }

            #endregion Fill slc from CLASS Sp

            // Called only after the pickers above have their item sources.
            GetslcXtypX1st();
            GetSavedXtyp();


            EntIntA.Text = "";
            EntIntB.Text = "";

            // Reset through the bound properties, so the page's bindings see the starting values.
            TMPsavedQu = 0;
            ShwFormWay = 1;


            XtpCap_1 = "";
            XtpCap_2 = "";
            XtpCap_3 = "";
            XtpCap_4 = "";
            XtpCap_5 = "";

            // Captions 6 and 7 start as a dash, while captions 1 to 5 start empty.
            XtpCap_6 = "-";
            XtpCap_7 = "-";

            SavedFrmCap = "-";

            ShwOrDeL = 0;

            ShwDataList = false;

            // Runs last, after all controls hold their starting values.
            AnimiStartX();
        }




        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Set to 1 each time the page appears.
            StopSlcBox = 1;

            //لمعرفة اذا كان هناك اتصال بالشبكة 
            Xamarin.Essentials.Connectivity.ConnectivityChanged +=
            Connectivity_ConnectivityChanged;
        }

        protected override void OnDisappearing()
        {
            // Unsubscribing before the base call stops the static event from reaching the page
            // after it leaves the screen.
            Xamarin.Essentials.Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            base.OnDisappearing();
        }

        /* Network Test */
        private async void Connectivity_ConnectivityChanged(object sender, Xamarin.Essentials.ConnectivityChangedEventArgs e)
        {
            // The handler is async void, so an exception it let escape would not return to the
            // event's caller; the empty catch drops any exception.
            try
            {
                // With internet access the label fades out over 250 ms; with any other access
                // level it fades back in. The empty continuations do nothing after the fade.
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
            catch (Exception)
            {
            }
        }

    }
}
