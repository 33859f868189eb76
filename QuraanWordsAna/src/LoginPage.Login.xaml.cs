/*
 * Loads configuration and user data from a backend for the login page and stores the results in
 * Helpers.Settings and page properties. Each request is a GET URL built from App.AzureBackendUrl,
 * a route and slash-separated segments taken from shared page fields (xOpX, anaStep, intA–intE,
 * strA–strE, datA, datB). JSON replies are deserialized into lists of sp_MobApp_ABC_Get rows.
 * SchoInfo reads version counters and downloads cached data streams only when the stored counters
 * differ from the server's. BtnEnter_Clicked checks credentials with operation 1, then fetches
 * operation 2 data and opens Op_page_0. Every method changes the same shared fields before
 * building its URL, so values left by one call (intA, strE, anaStep) go out in later URLs unless
 * they are set again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using QuraanWordsAna.Models;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Linq;
using Rg.Plugins.Popup.Extensions;

namespace QuraanWordsAna.Views
{
    public partial class LoginPage : ContentPage
    {
        #region " SP 1 "
        /// <summary>
        /// Requests operation 214 with anaStep 1 and keeps the first row's STRX_A and STRX_C as the
        /// selected date and its day name. Any failure is caught silently: a network error, an
        /// empty list at index 0, or bad JSON. In that case the settings keep their previous values
        /// and datA/datB keep the values set below.
        /// </summary>
        private async void GetADTdat()
        {
            try
            {
                xOpX = 214;
                anaStep = 1;
                // Both date segments are filled before the URL is built. A successful reply then
                // overwrites them with the server's date.
                datA = "2022-09-29";
                datB = "2022-09-29";
                // Segment order after /api/SpAdABCGet/ is: App.SchoXno, operation, intA to intE,
                // strA to strE, datA, datB, anaStep. That is fifteen segments, and the other
                // SpAdABCGet calls in this class reuse the same order.
                string SPsql_AJX = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                var responseX = await httpClient.GetStringAsync(SPsql_AJX);
                List<sp_MobApp_ABC_Get> sP_MobApp_ABC_Gets = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(responseX);
                Helpers.Settings.svSYS_DatSlct = sP_MobApp_ABC_Gets[0].STRX_A;
                Helpers.Settings.svSYS_DatSlctDayN = sP_MobApp_ABC_Gets[0].STRX_C;
                datA = Helpers.Settings.svSYS_DatSlct;
                // Copying the server date into both datA and datB makes every later SpAdABCGet URL
                // in this page carry it.
                datB = Helpers.Settings.svSYS_DatSlct;
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Reads the header row with operation 0 and refreshes cached streams when version counters
        /// change. It then decides whether a newer build exists by comparing counters with the app
        /// build number.
        /// </summary>
        [Obsolete]
        public async void SchoInfo()
        {
            try
            {
                IsBusy = true;
                xOpX = 0;
                string SPsql_AJX = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                var responseX = await httpClient.GetStringAsync(SPsql_AJX);
                List<sp_MobApp_ABC_Get> sP_MobApp_ABC_Gets = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(responseX);
                // usrAPIacc and svSYS_SchoV5 both take INTX_A from the same first row.
                usrAPIacc = sP_MobApp_ABC_Gets[0].INTX_A;
                // Version counters map as follows: INTX_A to V5, INTX_B to V2, INTX_F and INTX_H
                // to the Android and Apple V1, and INTX_G and INTX_I to the Android and Apple V3.
                // V1 and V3 are compared with the build number further down.
                Helpers.Settings.svSYS_SchoV5 = Convert.ToInt32(sP_MobApp_ABC_Gets[0].INTX_A);
                Helpers.Settings.svSYS_SchoV2 = Convert.ToInt32(sP_MobApp_ABC_Gets[0].INTX_B);
                Helpers.Settings.svSYS_SchoV1 = Convert.ToInt32(sP_MobApp_ABC_Gets[0].INTX_F);
                Helpers.Settings.svSYS_SchoV1apple = Convert.ToInt32(sP_MobApp_ABC_Gets[0].INTX_H);
                Helpers.Settings.svSYS_SchoV3 = Convert.ToInt32(sP_MobApp_ABC_Gets[0].INTX_G);
                Helpers.Settings.svSYS_SchoV3apple = Convert.ToInt32(sP_MobApp_ABC_Gets[0].INTX_I);
                Helpers.Settings.svSYS_shwLTRsAna = Convert.ToInt32(sP_MobApp_ABC_Gets[0].INTX_D);
                Helpers.Settings.svSYS_SchoNam = sP_MobApp_ABC_Gets[0].STRX_A;
                Helpers.Settings.svSYS_SchoNem = sP_MobApp_ABC_Gets[0].STRX_B;
                Helpers.Settings.svSYS_SchoVideoLnkDesc = sP_MobApp_ABC_Gets[0].STRX_E;
                Helpers.Settings.svSYS_DesctopLinkWin = sP_MobApp_ABC_Gets[0].STRX_F;
                Helpers.Settings.svSYS_DesctopLinkMac = sP_MobApp_ABC_Gets[0].STRX_G;
                Helpers.Settings.svSYS_AppInfoPDF = sP_MobApp_ABC_Gets[0].STRX_J;
                Helpers.Settings.svSYS_AppPkgeNam = sP_MobApp_ABC_Gets[0].STRX_C;
                AppPkgeNam = Helpers.Settings.svSYS_AppPkgeNam;
                // The store link is App.StoreLnkID with the package name from STRX_C appended.
                Helpers.Settings.svSYS_StoreAppPkgeNam = App.StoreLnkID + AppPkgeNam;
                StoreAppPkgeNam = Helpers.Settings.svSYS_StoreAppPkgeNam;
                APISchoNam = Helpers.Settings.svSYS_SchoNam;
                APISchoNem = Helpers.Settings.svSYS_SchoNem;
                // svSYS_SchoV5nApp holds the V5 counter for which the four streams were last
                // downloaded. For example, a stored 3 and a server value of 4 cause all four
                // downloads.
                if (Helpers.Settings.svSYS_SchoV5nApp != Helpers.Settings.svSYS_SchoV5)
                {
                    // Becomes false if any of the four downloads throws. The saved counter is then
                    // left unchanged and all four are tried again on the next call.
                    bool v5AllOk = true;
                    try
                    {
                        xOpX = 9;
                        string SPsql_AJX1 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                        // The reply is stored as a raw JSON string and is not parsed here.
                        Helpers.Settings.svDF_SuraNamS_Streem = await httpClient.GetStringAsync(SPsql_AJX1);
                    }
                    catch (Exception) { v5AllOk = false; }
                    // Each download has its own try, so one failure does not stop the others.
                    // Downloads that succeed still overwrite their stored streams.
                    try
                    {
                        xOpX = 10;
                        // intA picks which operation 10 stream is returned (3, 4 or 5). It stays 5
                        // after this block, and later URLs send that value until it is set again.
                        intA = 3;
                        string SPsql_AJX1 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                        Helpers.Settings.svDF_XTyp10x3_Streem = await httpClient.GetStringAsync(SPsql_AJX1);
                    }
                    catch (Exception) { v5AllOk = false; }
                    try
                    {
                        xOpX = 10;
                        intA = 4;
                        string SPsql_AJX1 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                        Helpers.Settings.svDF_XTyp10x4_Streem = await httpClient.GetStringAsync(SPsql_AJX1);
                    }
                    catch (Exception) { v5AllOk = false; }
                    try
                    {
                        xOpX = 10;
                        intA = 5;
                        string SPsql_AJX1 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                        Helpers.Settings.svDF_XTyp10x5_Streem = await httpClient.GetStringAsync(SPsql_AJX1);
                    }
                    catch (Exception) { v5AllOk = false; }
                    // The counter is saved only after all four streams arrived. A partial refresh
                    // is therefore never marked as current.
                    if (v5AllOk)
                    {
                        Helpers.Settings.svSYS_SchoV5nApp = Helpers.Settings.svSYS_SchoV5;
                    }
                }
                // There is no inner try here. A failure jumps to the outer catch, which skips the
                // build-number checks and leaves svSYS_SchoV2nApp unchanged.
                if (Helpers.Settings.svSYS_SchoV2nApp != Helpers.Settings.svSYS_SchoV2)
                {
                    xOpX = 11;
                    intA = 1;
                    string SPsql_AJX2 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                    var responseX2 = await httpClient.GetStringAsync(SPsql_AJX2);
                    List<sp_MobApp_ABC_Get> sP_MobApp_ABC_Gets_0op51vt1 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(responseX2);
                    // Each value is INTX_A from the first row with INTX_B 1 and the given INTX_C
                    // and INTX_D. If no row matches, FirstOrDefault yields 0. For example, a row
                    // (A=7, B=1, C=51, D=1) gives 7.
                    Helpers.Settings.svSYS_op43vs1op51vt1 = Convert.ToInt32(sP_MobApp_ABC_Gets_0op51vt1.Where(x => x.INTX_B == 1 && x.INTX_C == 51 && x.INTX_D == 1).Select(x => x.INTX_A).FirstOrDefault());
                    Helpers.Settings.svSYS_op43vs1op0vt1 = Convert.ToInt32(sP_MobApp_ABC_Gets_0op51vt1.Where(x => x.INTX_B == 1 && x.INTX_C == 0 && x.INTX_D == 1).Select(x => x.INTX_A).FirstOrDefault());
                    Op43vs1op0vt1 = Helpers.Settings.svSYS_op43vs1op0vt1;
                    Helpers.Settings.svSYS_op43vs1op1vt1 = Convert.ToInt32(sP_MobApp_ABC_Gets_0op51vt1.Where(x => x.INTX_B == 1 && x.INTX_C == 1 && x.INTX_D == 1).Select(x => x.INTX_A).FirstOrDefault());
                    Op43vs1op1vt1 = Helpers.Settings.svSYS_op43vs1op1vt1;
                    Helpers.Settings.svSYS_op43vs1op1vt2 = Convert.ToInt32(sP_MobApp_ABC_Gets_0op51vt1.Where(x => x.INTX_B == 1 && x.INTX_C == 1 && x.INTX_D == 2).Select(x => x.INTX_A).FirstOrDefault());
                    Op43vs1op1vt2 = Helpers.Settings.svSYS_op43vs1op1vt2;
                    Helpers.Settings.svSYS_op43vs1op5vt1 = Convert.ToInt32(sP_MobApp_ABC_Gets_0op51vt1.Where(x => x.INTX_B == 1 && x.INTX_C == 5 && x.INTX_D == 1).Select(x => x.INTX_A).FirstOrDefault());
                    Helpers.Settings.svSYS_op43vs1op0vt2 = Convert.ToInt32(sP_MobApp_ABC_Gets_0op51vt1.Where(x => x.INTX_B == 1 && x.INTX_C == 0 && x.INTX_D == 2).Select(x => x.INTX_A).FirstOrDefault());
                    Op43vs1op0vt2 = Helpers.Settings.svSYS_op43vs1op0vt2;

                    // Saved last, so the V2 counter is marked current only after every setting
                    // above has been assigned.
                    Helpers.Settings.svSYS_SchoV2nApp = Helpers.Settings.svSYS_SchoV2;
                }
                try
                {
                    // A null build string becomes empty. Convert.ToInt16 then throws on empty,
                    // non-numeric or out-of-range text, and the catch below sets both flags to
                    // false.
                    AppVer = AppInfo.BuildString ?? "";
                    // Only iOS and Android are checked. On other platforms AppNewVer and
                    // AppNewVerShd keep their current values.
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        // The comparison is strictly greater. With build 12, a server value of 13
                        // sets the flag and a value of 12 clears it.
                        if (Helpers.Settings.svSYS_SchoV1apple > Convert.ToInt16(AppVer))
                        {
                            AppNewVer = true;
                        }
                        else { AppNewVer = false; }
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        if (Helpers.Settings.svSYS_SchoV1 > Convert.ToInt16(AppVer))
                        {
                            AppNewVer = true;
                        }
                        else { AppNewVer = false; }
                    }

                    // The V3 counters drive AppNewVerShd the same way that V1 drives AppNewVer.
                    if (Device.OS == TargetPlatform.iOS)
                    {
                        if (Helpers.Settings.svSYS_SchoV3apple > Convert.ToInt16(AppVer))
                        {
                            AppNewVerShd = true;
                        }
                        else { AppNewVerShd = false; }
                    }
                    if (Device.OS == TargetPlatform.Android)
                    {
                        if (Helpers.Settings.svSYS_SchoV3 > Convert.ToInt16(AppVer))
                        {
                            AppNewVerShd = true;
                        }
                        else { AppNewVerShd = false; }
                    }
                }
                catch (Exception ex) { AppNewVerShd = false; AppNewVer = false; }
            }
            catch (Exception ex)
            {
                // Settings assigned before the failure stay assigned. Only the busy indicator is
                // reset.
                IsBusy = false;
            }
        }

        #endregion
        /// <summary>
        /// Runs only while no public user number is saved (0). It sends a device description with
        /// SpQuraanABCSET operation 1 and saves the returned number. After both the online and
        /// offline branches it asks whether to open VideoLnkDesc.
        /// </summary>
        public async void FirstRunPubUsr()
        {
            // This text is sent when the device details cannot be read.
            string XdvcX = "-";

            if (Helpers.Settings.svSYSpub_PubPageUser == 0)//first open app or local storage delete 
            {

                #region " moko dvc info class "
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    try
                    {
                        var devicemanu = DeviceInfo.Model;
                        var devicmanu = DeviceInfo.Manufacturer;
                        var devicename = DeviceInfo.Name;
                        var deviceplatform = DeviceInfo.Platform;
                        var deviceiodiom = DeviceInfo.Idiom;
                        var devicetyp = DeviceInfo.DeviceType;
                        // Fields are joined with " == " in a fixed order: App.SchoXno,
                        // App.lastUpd, model, manufacturer, name, OS version, platform, idiom,
                        // device type.
                        var dvcinfo = App.SchoXno + " == " + App.lastUpd + " == " + devicemanu + " == " + devicmanu + " == " + devicename + " == " + DeviceInfo.VersionString + " == " + deviceplatform + " == " + deviceiodiom + " == " + devicetyp;
                        // Every '+' is replaced with a marker sequence so that no '+' reaches the
                        // URL path.
                        XdvcX = dvcinfo.Replace("+", "_:-:p:-:_");
                    }
                    catch (Exception)
                    { XdvcX = "-"; }
                    #endregion

                    #region " SP 13 PubPageUser "
                    try
                    {
                        IsBusy = true;
                        xOpX = 1;
                        strNotX = XdvcX;
                        // This route has its own segment order: school, operation, anaStep, intA
                        // to intG, strA to strG, strNotX, datA, datB.
                        string SPsql_AJX = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;
                        // The reply body must be a plain integer. If it is not, Convert throws,
                        // the number stays 0, and the next call registers again.
                        Helpers.Settings.svSYSpub_PubPageUser = Convert.ToInt32(await httpClient.GetStringAsync(SPsql_AJX));
                        PubPageUser = Helpers.Settings.svSYSpub_PubPageUser;
                        // The saved device info is the description, a separator, then the user
                        // number, with any '+' turned into "--".
                        Helpers.Settings.svSYS_DVCinfo = (XdvcX + " _:-:_ " + Helpers.Settings.svSYSpub_PubPageUser.ToString()).Replace("+", "--");
                        IsBusy = false;
                    }
                    catch (Exception) { IsBusy = false; }
                    #endregion
                }
                else
                {
                    IsBusy = false;
                    await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
                }
                // The prompt appears even when offline or when registration failed. Choosing the
                // first button opens VideoLnkDesc in the system browser.
                if (await DisplayAlert("ترحيب", "يبدو أنك تستخدم التطبيق لأول مرة ... يمكنك الإطلاع على الشرح والتعليمات من رمز (!) أعلى يمين الشاشة - في كل شاشة - ,, كما يمكنك مشاهدة الشرح المرئي على يوتيوب .. هل تريد مشاهدة الشرح الآن..؟", "نعم", "لا"))
                {
                    await Browser.OpenAsync(VideoLnkDesc, BrowserLaunchMode.SystemPreferred);
                }
            }
        }
        /// <summary>
        /// Requests operation 10 with intA 0 and the screen width in strE. It keeps the raw JSON in
        /// ResponseX10x0Streem and binds the rows to ItemsListViewWFnd.
        /// </summary>
        private async void Get_10_ABC()
        {
            try
            {
                xOpX = 10;
                intA = 0;
                strE = ScreenWidth.ToString();
                IsBusy = true;
                string SPsql_AJX0 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                string responseX = await httpClient.GetStringAsync(SPsql_AJX0);
                ResponseX10x0Streem = responseX;
                List<sp_MobApp_ABC_Get> sP_MobApp_ABC_Gets_0 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResponseX10x0Streem);
                // Rows are sorted by INTX_D, then INTX_A. For example, (D2,A1), (D1,A5), (D1,A3)
                // become (D1,A3), (D1,A5), (D2,A1).
                ItemsListViewWFnd.ItemsSource = sP_MobApp_ABC_Gets_0.OrderBy(x => x.INTX_D).ThenBy(x => x.INTX_A).ToList();
                IsBusy = false;
            }
            catch (Exception ex)
            {
                // On failure the list keeps its previous ItemsSource.
                IsBusy = false;
            }
        }

        /// <summary>
        /// A blank user name or password falls back to the saved public user number. Text that is
        /// not numeric stops the method before any request, so "12a" shows an alert and nothing is
        /// sent.
        /// </summary>
        [Obsolete]
        private async void BtnEnter_Clicked(object sender, EventArgs e)
        {
            if (EntUserName.Text == "" || EntUserName.Text == null)
            {
                Helpers.Settings.svSYS_AccNo = Helpers.Settings.svSYSpub_PubPageUser;
            }
            else
            {
                if (!int.TryParse(EntUserName.Text, out int accNoX)) { await DisplayAlert("خطأ", "تأكد من اسم المستخدم أو كلمة المرور", "موافق"); return; }
                Helpers.Settings.svSYS_AccNo = accNoX;
            }
            if (EntUserPass.Text == "" || EntUserPass.Text == null)
            {
                UsrPassX = Helpers.Settings.svSYSpub_PubPageUser;
            }
            else
            {
                if (!int.TryParse(EntUserPass.Text, out int passX)) { await DisplayAlert("خطأ", "تأكد من اسم المستخدم أو كلمة المرور", "موافق"); return; }
                UsrPassX = passX;
            }
            #region " Button logic "
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                IsBusy = true;
                try
                {
                    xOpX = 1;
                    // Operation 1 sends the current step, account, password, build number (intC),
                    // public user (intE) and screen width. intD, strA–strD and the dates keep
                    // whatever earlier calls left.
                    anaStep = Helpers.Settings.svSYS_CurAnaStep;
                    intA = Helpers.Settings.svSYS_AccNo;
                    intB = UsrPassX;
                    // A non-numeric AppVer throws here. The outer catch then shows the credential
                    // or server error alert.
                    intC = Convert.ToInt16(AppVer);
                    intE = Helpers.Settings.svSYSpub_PubPageUser;
                    strE = ScreenWidth.ToString();
                    IsBusy = true;
                    string SPsql_AJX = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                    var responseX = await httpClient.GetStringAsync(SPsql_AJX);
                    List<sp_MobApp_ABC_Get> sP_MobApp_ABC_Gets = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(responseX);
                    int Usrno = sP_MobApp_ABC_Gets[0].INTX_A;
                    Helpers.Settings.svSYS_LoginUsrNam = sP_MobApp_ABC_Gets[0].STRX_A;
                    Helpers.Settings.svSYS_UsrTyp = Convert.ToInt32(sP_MobApp_ABC_Gets[0].INTX_C);
                    UsrTypX = Helpers.Settings.svSYS_UsrTyp;
                    IsBusy = false;
                    // Login counts as successful only when the first row's INTX_A equals the
                    // account number sent. For example, sending 1050 and getting 0 back shows the
                    // error alert.
                    if (Usrno == Helpers.Settings.svSYS_AccNo)
                    {
                        // OpX set to 1 by the catch below moves the error alert outside the try.
                        // It covers both the operation 2 download and the navigation.
                        int OpX = 0;
                        try { 
                            IsBusy = true;
                            // The typed text is saved, not the resolved numbers, so blank fields
                            // are stored as blank.
                            Helpers.Settings.svDF_usrNam = EntUserName.Text;
                            Helpers.Settings.svDF_usrPass = EntUserPass.Text;
                            if (Sw_RememberMe.IsToggled == true)
                            {
                                Helpers.Settings.svDF_RemMe = "1";
                            }
                            else { Helpers.Settings.svDF_RemMe = "0"; }
                            // Operation 2 reuses intB, intC and intE from the login request. Only
                            // intA and strE are assigned again.
                            xOpX = 2;
                            intA = Helpers.Settings.svSYS_AccNo;
                            strE = ScreenWidth.ToString();
                            string UrlStreemX = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                            // The stream is saved to settings before Op_page_0 opens, and that
                            // page receives the account number and user type.
                            Helpers.Settings.svDF_AppUsrOpSStreem = await httpClient.GetStringAsync(UrlStreemX);
                            IsBusy = false;
                            await Navigation.PushModalAsync(new Op_page_0(Helpers.Settings.svSYS_AccNo, UsrTypX));
                        }
                        catch (Exception ex) { OpX = 1; }
                        switch (OpX)
                        {
                            case 1:
                                IsBusy = false;
                                await DisplayAlert("خطأ xOpX 2", "", "موافق");
                                break;
                            default: break;
                        }
                    }
                    else { IsBusy = false; await DisplayAlert("خطأ", "تأكد من اسم المستخدم أو كلمة المرور .. أو ربما لم يتم الاتصال بالسيرفر .. أعد المحاولة مرة أخرى ,,, وإن لم يتم الإتصال فحاول خلال 24 ساعة فربما أن السيرفر في عملية صيانة", "موافق"); }
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ", "خطأ في اسم المستخدم أو كلمة المرور .. أو ربما لم يتم الاتصال بالسيرفر .. أعد المحاولة مرة أخرى ,,, وإن لم يتم الإتصال فحاول خلال 24 ساعة فربما أن السيرفر في عملية صيانة", "موافق");
                }
                // Clears the busy state whichever branch above ran.
                IsBusy = false;
            }
            else { IsBusy = false; await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق"); }
            #endregion




        }
        /// <summary>
        /// Animates the icon, and starts registration if no public user exists yet. Because
        /// FirstRunPubUsr is async void it cannot be awaited, so the guide download begins after
        /// the 300 ms delay while registration may still be running.
        /// </summary>
        private async void PgInfo_Clicked(object sender, EventArgs e)
        {
            await PgInfo.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await PgInfo.ScaleTo(1, 100, Easing.CubicIn);
            if (Helpers.Settings.svSYSpub_PubPageUser == 0)
            {
                FirstRunPubUsr();
            }
            await Task.Delay(300);

            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                #region " Streem Guide "
                try
                {
                    IsBusy = true;
                    // The guide route takes App.GuideSys and PGnAM. The reply is stored in
                    // settings before AAPageInfo opens. If the download fails, the page is not
                    // opened.
                    string UrlStreemX = App.AzureBackendUrl + "/api/SpAppUseGuide/" + App.GuideSys.ToString() + "/" + PGnAM;
                    Helpers.Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(UrlStreemX);
                    IsBusy = false;
                    await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam));
                }
                catch (Exception ex) { IsBusy = false; }

                #endregion
            }
            else
            {
                IsBusy = false;
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
            }
        }

        /// <summary>
        /// Plays the same scale animation with a 300 ms pause, then opens SettingsPage modally
        /// without checking connectivity.
        /// </summary>
        [Obsolete]
        private async void PgSetting_Clicked(object sender, EventArgs e)
        {
            await PgSetting.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await PgSetting.ScaleTo(1, 100, Easing.CubicIn);
            await Navigation.PushModalAsync(new SettingsPage());
        }
    }
}
