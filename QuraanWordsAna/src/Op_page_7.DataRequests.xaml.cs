/*
 * Loads and saves the data behind the analysis page by building GET routes on App.AzureBackendUrl
 * and binding the JSON replies to the page's lists, labels and pickers. Each route is assembled
 * from shared page fields: xOpX picks the operation, and intA–intG, strA–strG, datA, datB and
 * anaStep fill the other segments. A method sets only the fields its operation needs, so the rest
 * carry over from earlier calls and the order of calls matters. GetArchFilBack chains a reload: it
 * fills list A, starts GetDelWrdX without awaiting it, then sets xOpX to 146 and calls GetAnaSetX
 * for the totals. Most failures are caught and end with IsBusy cleared, sometimes with an alert.
 */
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace QuraanWordsAna.Views
{
    public partial class Op_page_7 : ContentPage
    {
        /// <summary>
        /// Sends whatever xOpX the caller set (GetArchFilBack sets 146) for tmpAccNo and the
        /// current file, sorts the rows by INTX_A into ItemsListView, shows their count and totals
        /// five columns. intC–intE carry the lengths of caption entries C–E, so "abc" sends 3 and
        /// an empty entry sends 0. ShwAnaList turns on only when the request and parsing succeed; a
        /// failed request or unreadable JSON clears IsBusy and shows an alert telling the user to
        /// retry.
        /// </summary>
        public async void GetAnaSetX()
        {
            try { 
            IsBusy = true;
            PgCurStreem = "";
            // Clearing the source first leaves the list empty while the request runs.
            ItemsListView.ItemsSource = null;
            intA = tmpAccNo;
            intB = SrchFilNo;
            // An entry whose Text is null counts as length zero.
            intC = EntCapC.Text?.Length ?? 0;
            intD = EntCapD.Text?.Length ?? 0;
            intE = EntCapE.Text?.Length ?? 0;
            strA = "-";
            strB = "-";
            strC = "-";
            strD = "-";
            // strE is the only text segment with real content; strA–strD are sent as "-" so every
            // route segment stays present.
            strE = SQLstrE;
            // Segment order must match the endpoint: school, operation, intA–intE, strA–strE,
            // datA, datB, and anaStep last.
            Uri uri = new Uri(App.AzureBackendUrl + "/api/SpAdABCGet/" +
                App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() +
                "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() +
                "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE +
                "/" + datA + "/" + datB + "/" + anaStep.ToString());
            var response = await httpClient.GetStringAsync(uri);

            PgCurStreem = response;

                List<sp_MobApp_ABC_Get> ListX = Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);

                ItemsListView.ItemsSource= ListX.OrderBy(x => x.INTX_A).ToList();
                ListCnt.Text = "( " + ListX.Count().ToString() + " )";

                    // Each column is summed by converting every row's value with Convert.ToInt32.
                    // If any row fails to convert, or the int sum overflows, that column's total
                    // becomes 0 and the load goes on. For example, values 3, 4 and a non-numeric
                    // value give 0, not 7.
                    try { SumLst_X1 = ListX.Sum(p => Convert.ToInt32(p.STRX_B)).Equals(System.DBNull.Value) ? 0 : Convert.ToInt32(ListX.Sum(p => Convert.ToInt32(p.STRX_B))); }
                    catch (Exception) { SumLst_X1 = 0; }

                    try { SumLst_X2 = ListX.Sum(p => Convert.ToInt32(p.STRX_C)).Equals(System.DBNull.Value) ? 0 : Convert.ToInt32(ListX.Sum(p => Convert.ToInt32(p.STRX_C))); }
                    catch (Exception) { SumLst_X2 = 0; }

                    try { SumLst_X3 = ListX.Sum(p => Convert.ToInt32(p.STRX_D)).Equals(System.DBNull.Value) ? 0 : Convert.ToInt32(ListX.Sum(p => Convert.ToInt32(p.STRX_D))); }
                    catch (Exception) { SumLst_X3 = 0; }

                    try { SumLst_X4 = ListX.Sum(p => Convert.ToInt32(p.STRX_E)).Equals(System.DBNull.Value) ? 0 : Convert.ToInt32(ListX.Sum(p => Convert.ToInt32(p.STRX_E))); }
                    catch (Exception) { SumLst_X4 = 0; }

                    try { SumLst_X5 = ListX.Sum(p => Convert.ToInt32(p.STRX_F)).Equals(System.DBNull.Value) ? 0 : Convert.ToInt32(ListX.Sum(p => Convert.ToInt32(p.STRX_F))); }
                    catch (Exception) { SumLst_X5 = 0; }

            // A column that was zeroed above adds nothing to this grand total.
            SumLst_XSUM = SumLst_X1 + SumLst_X2 + SumLst_X3 + SumLst_X4 + SumLst_X5;

            FilNamCap.Text = SrchFilNam;

            IsBusy = false;

            ShwAnaList = true;
                
            }
            catch (Exception)
            {
                IsBusy = false;
                await DisplayAlert("خطأ", " قد يكون البحث كبيرا ولم يتمكن من انجازه في الوقت المحدد  ... أو إذا كان محفوظ من قبل فأعد اختيار عنوان الحقل الأول , أو أعد فتح التحليل أكثر من مره حتى يستكمل التحليل وتظهر النتيجة  ", "ok");
            }
        }

        /// <summary>
        /// Reloads a saved search file. It clears both result lists and their counters, then
        /// fetches operation 36 for the user's own account and file. When the reply is neither
        /// empty nor "[]", it fills ItemsListViewA sorted by STRX_A and then loads the other two
        /// views. GetAnaSetX runs whether or not this request succeeded.
        /// </summary>
        public async void GetArchFilBack()
        {
            IsBusy = true;
            try
            {
                IsBusy = true;
                ItemsListViewOUT.ItemsSource = null;
                ItemsListViewA.ItemsSource = null;
                FindAShwX = false;
                FindBShwX = false;
                SrchCntFindA = "0";
                SrchCntFindB = "0";
                xOpX = 36;
                intA = Settings.svSYS_AccNo;
                intB = SrchFilNo;
                // intC = 1 also reaches GetDelWrdX, which reuses it, before GetAnaSetX overwrites
                // it with a caption length.
                intC = 1;
                IsBusy = true;
                Uri uri = new Uri(App.AzureBackendUrl + "/api/SpAdABCGet/" +
                    App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() +
                    "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() +
                    "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE +
                    "/" + datA + "/" + datB + "/" + anaStep.ToString());
                var response = await httpClient.GetStringAsync(uri);
                ListViewAStreem = response;

                // "[]" is an empty JSON array; list A then stays cleared and its counter stays
                // "0".
                if (response != null && response != "" && response != "[]")
                {
                    List<sp_MobApp_ABC_Get> ListWrd = Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewAStreem);
                    ItemsListViewA.ItemsSource = null;
                    ItemsListViewA.ItemsSource = ListWrd.OrderBy(x => x.STRX_A).ToList();

                    SrchCntFindA = " ( " + ListWrd.Count().ToString() + " )";

                }

                // GetDelWrdX is async void and not awaited, so it runs alongside GetAnaSetX. Its
                // URI is built before its first await, so the later switch to 146 and GetAnaSetX's
                // field changes do not alter its request.
                GetDelWrdX();

                // Reached only when the request and parsing above did not throw.
                tmpCtmp += 1;

            }
            catch (Exception)
            {
                IsBusy = false;
            }

            // GetAnaSetX sends whatever xOpX holds, so 146 must be set first. On success IsBusy
            // stays true until GetAnaSetX clears it.
            xOpX = 146;
            GetAnaSetX();
        }

        /// <summary>
        /// Fetches operation 142 for the user's account and current file and binds it to
        /// ItemsListViewOUT ordered by INTX_D, with the count in SrchCntFindB. intC–strE go out
        /// with their current values. Failures are silently ignored, so the list stays as the
        /// caller cleared it.
        /// </summary>
        public async void GetDelWrdX()
        {
            try
            {
                xOpX = 142;
                intA = Settings.svSYS_AccNo;
                intB = SrchFilNo;
                Uri uri = new Uri(App.AzureBackendUrl + "/api/SpAdABCGet/" +
                    App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() +
                    "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() +
                    "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE +
                    "/" + datA + "/" + datB + "/" + anaStep.ToString());
                var response = await httpClient.GetStringAsync(uri);
                ListViewBStreem = response;

                if (response != null && response != "" && response != "[]")
                {
                    ItemsListViewOUT.ItemsSource = null;
                    List<sp_MobApp_ABC_Get> ListWrd = Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewBStreem);
                    ItemsListViewOUT.ItemsSource = ListWrd.OrderBy(x => x.INTX_D).ToList();
                    SrchCntFindB = " ( " + ListWrd.Count().ToString() + " )";
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates a new search file only when none is selected (SrchFilNo is 0). It prompts for a
        /// name and sends operation 12 with the escaped name and intC 7 to the SET route. The
        /// returned number becomes the current file. When a file is already selected, nothing
        /// happens.
        /// </summary>
        public async void GetSrchFilNo()
        {
            try
            {
                if (SrchFilNo == 0)
                {
                    entFindA.Text = "";
                    // Qresult is null when the prompt is cancelled; nothing is saved then.
                    string Qresult = await DisplayPromptAsync("ادخال قيمة", "اكتب بيان او اسم الاستعلام ليسهل الرجوع اليه", "OK", "Cancel");
                    // An empty answer is not null, so it is still sent.
                    if (Qresult == null) { return; }
                    try
                    {
                        IsBusy = true;
                        xOpX = 12;
                        intA = Convert.ToInt32(Settings.svSYS_AccNo);
                        strA = Uri.EscapeDataString(Qresult);
                        strB = "-";
                        intB = 0;
                        intC = 7;
                        // The SET route has its own order: school, operation, anaStep, intA–intG,
                        // strA–strG, strNotX, datA, datB.
                        Uri uri = new Uri(App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/" + intA.ToString() +
                            "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString() +
                            "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG +
                            "/" + strNotX + "/" + datA + "/" + datB
                            );
                        var response = await httpClient.GetStringAsync(uri);
                        // The reply must be a bare integer; anything else throws into the inner
                        // catch, which shows the save-failure alert.
                        int WRSltNo = Convert.ToInt32(response);
                        SrchFilNo = WRSltNo;
                        SrchFilNam = Qresult;
                        // The number and name are stored on the page and in Settings whatever
                        // their value; only the alert below depends on the number being positive.
                        Settings.svDF_SrchFilNo = WRSltNo; Settings.svDF_SrchFilNam = Qresult;
                        IsBusy = false;
                        if (WRSltNo > 0) { await DisplayAlert("إشعار", "  تم الحفظ  " + WRSltNo.ToString(), "موافق"); }
                        else { await DisplayAlert("إشعار", "لم يتم الحفظ ", "موافق"); }
                        IsBusy = false;
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                        await DisplayAlert("err", "لم يتمكن من الحفظ , أخرج من العملية ثم افتحها مرة أخرى ", "موافق");
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Saves the file's settings with operation 55. It sends the five selection type numbers in
        /// intB–intF, the file number in intG, the escaped file name and the five caption texts. A
        /// positive integer reply shows a saved message in xUsrNam, otherwise a not-saved one.
        /// Errors are swallowed, including the ArgumentNullException Uri.EscapeDataString throws
        /// for a null SrchFilNam.
        /// </summary>
        private async Task SendExecQuAsync()
        {
            try
            {
                xOpX = 55;
                intA = Convert.ToInt32(Settings.svSYS_AccNo);
                intB = sQslcXTypAnm;
                intC = sQslcXTypBnm;
                intD = sQslcXTypCnm;
                intE = sQslcXTypDnm;
                intF = sQslcXTypEnm;
                intG = SrchFilNo;
                strA = Uri.EscapeDataString(SrchFilNam);
                // Blank entries are sent as "-" so each of the five caption segments stays present
                // in the route. A null Text is treated as blank.
                if (string.IsNullOrEmpty(EntCapA.Text)) { strB = "-"; } else { strB = Uri.EscapeDataString(EntCapA.Text); }
                if (string.IsNullOrEmpty(EntCapB.Text)) { strC = "-"; } else { strC = Uri.EscapeDataString(EntCapB.Text); }
                if (string.IsNullOrEmpty(EntCapC.Text)) { strD = "-"; } else { strD = Uri.EscapeDataString(EntCapC.Text); }
                if (string.IsNullOrEmpty(EntCapD.Text)) { strE = "-"; } else { strE = Uri.EscapeDataString(EntCapD.Text); }
                if (string.IsNullOrEmpty(EntCapE.Text)) { strF = "-"; } else { strF = Uri.EscapeDataString(EntCapE.Text); }
                // strG is sent as it is, without the escaping applied to the captions.
                strG = SQLstrE;
                strNotX = "-";

                Uri uriRep = new Uri(App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + anaStep.ToString() + "/" + intA.ToString() +
                       "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString() +
                       "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG +
                       "/" + strNotX + "/" + datA + "/" + datB
                       );
                if (Convert.ToInt32(await httpClient.GetStringAsync(uriRep)) > 0) { xUsrNam.Text = "تم حفظ بيانات الملف"; } else { xUsrNam.Text = "لم يتم حفظ بيانات الملف"; }
                // The pause keeps the result message visible for 350 ms before the step name
                // replaces it.
                await Task.Delay(350);
                xUsrNam.Text = Settings.svSYS_CurAnaStepNam;

            }
            catch (Exception) { }
        }


        /// <summary>
        /// Pulses the button to double size and back, then closes this modal page; a failed pop is
        /// ignored.
        /// </summary>
        private async void arr2back_Clicked(object sender, EventArgs e)
        {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);
            try { await Navigation.PopModalAsync(); } catch (Exception) { }
        }

        /// <summary>
        /// After the pulse, fetches this page's usage guide (keyed by App.GuideSys and PGnAM) into
        /// Settings.svDF_AppUseGuideStreem and only then opens AAPageInfo. Without internet access
        /// it warns instead, and a failed fetch leaves the page unopened.
        /// </summary>
        private async void PgInfo_Clicked(object sender, EventArgs e)
        {
            await PgInfo.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await PgInfo.ScaleTo(1, 100, Easing.CubicIn);
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    IsBusy = true;

                    Uri uriPage = new Uri(App.AzureBackendUrl + "/api/SpAppUseGuide/" + App.GuideSys + "/" + PGnAM);
                    Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(uriPage);

                    IsBusy = false;

                    await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam));

                }
                catch (Exception) { IsBusy = false; }
            }
            else
            {
                IsBusy = false;
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");

            }
        }

        /// <summary>
        /// Opens Op_page_1 for the selected row's INTX_G. A cleared selection gives null and
        /// returns early; a non-numeric INTX_G throws and is ignored.
        /// </summary>
        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                var fnc = e.SelectedItem as sp_MobApp_ABC_Get;
                if (fnc == null) { return; }
                int xTmp = 0;
                xTmp = Convert.ToInt32(fnc.INTX_G);
                await Navigation.PushModalAsync(new Op_page_1(xTmp));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Fetches operation 37 for tmpAccNo and the current file, stores the JSON in
        /// Settings.svDF_OpVS_Streem and opens Op_page_5_show with the file's details. Fields other
        /// than xOpX, intA and intB keep what earlier calls left.
        /// </summary>
        public async void ShowDataDO()
        {
            try
            {
                xOpX = 37;
                intA = tmpAccNo;
                intB = SrchFilNo;
                IsBusy = true;
                Uri uri = new Uri(App.AzureBackendUrl + "/api/SpAdABCGet/" +
                    App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() +
                    "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() +
                    "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE +
                    "/" + datA + "/" + datB + "/" + anaStep.ToString());
                var response = await httpClient.GetStringAsync(uri);
                IsBusy = false;
                Settings.svDF_OpVS_Streem = response;
                await Navigation.PushModalAsync(new Op_page_5_show(SrchFilNam, SrchFilNotX, SrchFilNotXBy, SrchFilLinkTyp, SrchPublshd, false, SrchFilNo, 0,
                     0, 0, 0, 37, tmpAccNo, 0, FilSpAtxt, FilSpBtxt));

                // Once the push returns, tmpAccNo goes back to the user's own account, so later
                // readers such as GetAnaSetX use that account.
                tmpAccNo = Settings.svSYS_AccNo;

            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }

        private async void btnShowStatus_Clicked(object sender, EventArgs e)
        {
            await btnShowStatus.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await btnShowStatus.ScaleTo(1, 100, Easing.CubicIn);

            // Only an exact empty string stops here; a null ListViewAStreem passes the check.
            if (ListViewAStreem == "") 
                {
                    await this.DisplayAlert("خطأ", " لم يتم تحديد الكلمة / الكلمات التي تريد عرض بياناتها", "ok");
                    return;
                }
                Settings.svDF_ShwAyaNList = false;
                // ShowDataDO is async void and not awaited, so this handler returns while the
                // request is still running.
                ShowDataDO();
        }
        /// <summary>
        /// Runs operation 31 with the text typed in entFindA and shows the matches, sorted by
        /// STRX_A, in ItemsListViewWFnd.
        /// </summary>
        private async void FndA()
        {
            // A null Text gives null here, which is not equal to 1, so it falls through to the
            // empty-text check below.
            if (entFindA.Text?.Length == 1)
            {
                await this.DisplayAlert("تنبيه", " لايمكن البحث عن حرف واحد قد يستغرق البحث وقتا طويلا جدا", "ok");
            }
            else
            {
                try
                {
                    FileAB = 1;

                    if (SrchFilNo == 0)
                    {
                        var answer = await DisplayAlert("تنبيه", "لم تقم باختيار ملف بحث ,., هل تريد إنشاء بحث جديد..؟", "نعم", "لا");
                        // Answering yes starts a new file (not awaited) and skips the search;
                        // answering no searches with file number 0.
                        if (answer) { GetSrchFilNo(); return; }
                    }

                    try
                    {

                        if (entFindA.Text == "" || entFindA.Text == null) { await this.DisplayAlert("تنبيه", "لم تقم بتحديد جزء من كلمة المراد البحث عن الكلمات المتضمنة لاختيار أحدها", "موافق"); entFindA.Focus(); return; }

                        xOpX = 31;
                        // The entry text goes into the route unescaped, and intA and intB keep
                        // their earlier values.
                        strA = entFindA.Text;
                        IsBusy = true;
                        Uri uri = new Uri(App.AzureBackendUrl + "/api/SpAdABCGet/" +
                            App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() +
                            "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() +
                            "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE +
                            "/" + datA + "/" + datB + "/" + anaStep.ToString());
                        var response = await httpClient.GetStringAsync(uri);
                        StreemListViewWFnd = response;
                        IsBusy = false;

                        // An empty reply or "[]" shows an alert and leaves the existing result
                        // list unchanged.
                        if (response == null || response == "" || response == "[]")
                        {
                            IsBusy = false;
                            await this.DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                            return;
                        }
                        List<sp_MobApp_ABC_Get> ListWrd = Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(StreemListViewWFnd);
                        ItemsListViewWFnd.ItemsSource = null;
                        ItemsListViewWFnd.ItemsSource = ListWrd.OrderBy(x => x.STRX_A).ToList();
                        ShwListWFnd = true;
                        IsBusy = false;
                        FindAShwX = true;
                        return;
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                        return;
                    }

                }
                catch (Exception)
                {
                }
            }

        }

        private void entFindA_Completed(object sender, EventArgs e)
        {
            FndA();
        }

        /// <summary>
        /// On iOS losing focus also starts the search; on other platforms only Completed does.
        /// </summary>
        [Obsolete]
        private void entFindA_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                FndA(); return;
            }
        }

        /// <summary>
        /// Clears the selected file's name and notes, hides the list and switches tmpAccNo back to
        /// the user's own account before the animation, then resets StopSlcBox to 0 and focuses
        /// slcSrchNo.
        /// </summary>
        private async void refxSp_Clicked(object sender, EventArgs e)
        {
            SrchFilNam = "";
            ShwListV = false;
            SrchFilNotX = "-";
            SrchFilNotXBy = "-";
            tmpAccNo = Settings.svSYS_AccNo;
            try
            {
                await refxSp.ScaleTo(2, 100, Easing.CubicInOut);
                await Task.Delay(150);
                await refxSp.ScaleTo(1, 100, Easing.CubicIn);
                StopSlcBox = 0;
                slcSrchNo.Focus();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Loads the public search files with operation 145 into slcSrchNoPub, highest INTX_A
        /// first, then focuses the picker.
        /// </summary>
        private async void refxPub_Clicked(object sender, EventArgs e)
        {
            SrchFilNam = "";
            SrchFilNotX = "-";
            SrchFilNotXBy = "-";
            await refxPub.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await refxPub.ScaleTo(1, 100, Easing.CubicIn);
            // The question appears only above 1000 entries. With PubSrchCnt at 1000 the list loads
            // at once; at 1001 the user is asked, and answering no leaves the picker untouched.
            if ((PubSrchCnt > 1000) && !(await DisplayAlert("تنبيه", "عدد المشاركات العامة كبير جدا .. ( ~ " + PubSrchCnt.ToString() + " ) قد يستغرق وقتا طويلا ... هل تريد عرضها على اية حال ..؟", "نعم", "لا"))) { } else 
            {
                ShwListV = false;
                try
                {
                    xOpX = 145; // قائمة المشاركات العامة التي تم مشاركتها
                    IsBusy = true;
                    Uri uri = new Uri(App.AzureBackendUrl + "/api/SpAdABCGet/" +
                        App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() +
                        "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() +
                        "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE +
                        "/" + datA + "/" + datB + "/" + anaStep.ToString());
                    var response = await httpClient.GetStringAsync(uri);

                    // There is no empty-reply check here: "[]" gives an empty picker, and
                    // unparsable text goes to the catch.
                    List<sp_MobApp_ABC_Get> ListPub = Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);
                    slcSrchNoPub.ItemsSource = ListPub.OrderByDescending(x => x.INTX_A).ToList();

                    IsBusy = false;
                    slcSrchNoPub.Focus();
                }
                catch (Exception)
                {
                    IsBusy = false;
                }
            }

        }
    }
}
