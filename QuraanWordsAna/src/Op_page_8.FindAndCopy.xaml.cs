/*
 * Finds Quran words by fragment and lists the rows that contain the chosen words, then copies that
 * list as text. The user types part of a word into one of two entries; the backend returns
 * matching words into a picker, and picking one fills a read-only word field. The status button
 * sends both chosen words to the same SpAdABCGet endpoint, with an operation code that depends on
 * the search type and an optional range, then lists the sorted rows and fills the count labels.
 * Every SpAdABCGet request is built from the shared page fields xOpX, intA–intE, strA–strE, datA,
 * datB and anaStep, so each handler overwrites only the fields it needs and the rest keep whatever
 * earlier calls left. The copy button turns the listed rows into a text report on the clipboard.
 */
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.CommunityToolkit.Extensions;
using System.Threading.Tasks;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_8 : ContentPage
    {
        /// <summary>
        /// Plays a pulse and spin on Animi_lblCap, then a pulse on Animi_dtl, but only when
        /// UsrAllowAnimiBegin is set. Each await waits for the previous animation to finish, so the
        /// steps play one after another rather than together. Any exception from the animations is
        /// dropped by the empty catch.
        /// </summary>
        private async void AnimiStartX()
        {
            try
            {
                if (UsrAllowAnimiBegin)
                {
                    await Animi_lblCap.ScaleTo(2, 50, Easing.SinInOut);
                    await Animi_lblCap.ScaleTo(1, 30, Easing.SinInOut);
                    await Animi_lblCap.RotateTo(360, 200, Easing.SinInOut);

                    await Animi_dtl.ScaleTo(2, 100, Easing.SinInOut);
                    await Animi_dtl.ScaleTo(1, 100, Easing.SinInOut);
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Pulses the back arrow, then closes this page with PopModalAsync, so the page is expected
        /// to sit on the modal stack. An error from the pop is swallowed.
        /// </summary>
        private async void arr2back_Clicked(object sender, EventArgs e)
        {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150); //Tweaking this will change the time it shows the press anim for
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);
            try
            {

                await Navigation.PopModalAsync();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Pulses the info button, then downloads the usage guide text for this page, addressed by
        /// App.GuideSys and PGnAM. The text is stored in Settings.svDF_AppUseGuideStreem before
        /// AAPageInfo is pushed with the page name and display name.
        /// </summary>
        private async void PgInfo_Clicked(object sender, EventArgs e)
        {
            await PgInfo.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300); //Tweaking this will change the time it shows the press anim for
            await PgInfo.ScaleTo(1, 100, Easing.CubicIn);

            // Without internet the download is skipped and an alert is shown instead, and the
            // guide page is not opened.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    this.IsBusy = true;
                    // The download must finish before the push below. If it throws, the catch only
                    // clears IsBusy and the guide page is not opened.
                    Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAppUseGuide/" + App.GuideSys + "/" + PGnAM);

                    this.IsBusy = false;
                    await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam));
                }
                catch (Exception)
                {
                    this.IsBusy = false;

                }
            }
            else
            {
                this.IsBusy = false;
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
                return;
            }
        }

        /// <summary>
        /// Opens Op_page_1 for the tapped row, passing its INTX_H converted to int. Clearing
        /// SelectedItem afterwards raises this event again with a null item, which the null check
        /// turns into an early return.
        /// </summary>
        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                var item = e.SelectedItem as sp_MobApp_ABC_Get;
                if (item == null)
                    return;
                await Navigation.PushModalAsync(new Op_page_1(Convert.ToInt32(item.INTX_H)));

                // deselect
                ItemsListView.SelectedItem = null;
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Swipe action on a list row: the row arrives as the SwipeItem's CommandParameter. A null
        /// parameter, or one of another type, returns without navigating; otherwise Op_page_1 opens
        /// for the row's INTX_H, as a tap does.
        /// </summary>
        async void Op1_Invoked(System.Object sender, System.EventArgs e)
        {
            sp_MobApp_ABC_Get myList = (sender as SwipeItem).CommandParameter as sp_MobApp_ABC_Get;
            if (myList == null)
                return;
            await Navigation.PushModalAsync(new Op_page_1(Convert.ToInt32(myList.INTX_H)));


        }

        /// <summary>
        /// Same as Op1_Invoked: opens Op_page_1 for the swiped row's INTX_H.
        /// </summary>
        async void Op17_Invoked(System.Object sender, System.EventArgs e)
        {
            sp_MobApp_ABC_Get myList = (sender as SwipeItem).CommandParameter as sp_MobApp_ABC_Get;
            if (myList == null)
                return;
            await Navigation.PushModalAsync(new Op_page_1(Convert.ToInt32(myList.INTX_H)));
        }



        /// <summary>
        /// Looks up words that contain the text typed in entFind. It sets operation code 31 with
        /// the typed text in strA and calls SpAdABCGet with all the shared request fields. It then
        /// fills slcFindX with the results sorted by STRX_A and brings the picker up.
        /// </summary>
        private async void entFind_Completed(object sender, EventArgs e)
        {
            try
            {
                // Empty or null text shows an alert and puts the focus back on the entry, so no
                // request is sent.
                if (entFind.Text=="" || entFind.Text==null)
                {
                    await DisplayAlert("تنبيه", "لم تقم بتحديد جزء من كلمة المراد البحث عن الكلمات المتضمنة لاختيار أحدها", "موافق");
                    entFind.Focus();
                    return;
                }
                else
                {
                    // Only xOpX and strA are set here. intA–intE and the other strings go out with
                    // whatever values they hold now, including any range left by
                    // btnShowStatus_Clicked.
                    xOpX = 31;
                    strA = entFind.Text;

                    this.IsBusy = true;
                    // The path segments follow a fixed order: school number, operation, intA–intE,
                    // strA–strE, datA, datB, anaStep. The typed text is inserted as it stands.
                    string x = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                    string y = await httpClient.GetStringAsync(x);
                    // An empty body or an empty JSON array means no matches: busy is cleared and
                    // an alert is shown, and the picker keeps its previous items.
                    if (y == null || y == "" || y == "[]")
                    {
                        this.IsBusy = false;
                        await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                        return;
                    }
                    List<sp_MobApp_ABC_Get> resX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(y)
                   ;
                    // STRX_A ordering lists the candidate words by string comparison. Setting
                    // ShwXpikA shows the picker, and focusing it brings up its choices.
                    slcFindX.ItemsSource = resX.OrderBy(r => r.STRX_A).ToList();
                    this.IsBusy = false;
                    ShwXpikA = true;
                    slcFindX.Focus();
                }
            }
            catch (Exception)
            {
                // A failure in the request or in the JSON parse only clears the busy flag; no
                // alert is shown on this path.
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Runs the same lookup as entFind_Completed when the entry loses focus, but only on
        /// Android, through the obsolete Device.OS check. On other platforms leaving the entry does
        /// nothing. An empty entry gets the alert here without the focus being put back.
        /// </summary>
        [System.Obsolete]
        private async void entFind_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.Android)
            {
                try
                {
                    if (entFind.Text == "" || entFind.Text == null)
                    {
                        await DisplayAlert("تنبيه", "لم تقم بتحديد جزء من كلمة المراد البحث عن الكلمات المتضمنة لاختيار أحدها", "موافق");
                        return;

                    }
                    else
                    {
                        xOpX = 31;
                        strA = entFind.Text;

                        this.IsBusy = true;
                        string x = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        string y = await httpClient.GetStringAsync(x);
                        if (y == null || y == "" || y == "[]")
                        {
                            this.IsBusy = false;
                            await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                            return;
                        }
                        List<sp_MobApp_ABC_Get> resX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(y)
                       ;
                        slcFindX.ItemsSource = resX.OrderBy(r => r.STRX_A).ToList();
                        this.IsBusy = false;
                        ShwXpikA = true;
                        slcFindX.Focus();
                    }
                }
                catch (Exception)
                {
                    this.IsBusy = false;
                }
               
            }
        }



        /// <summary>
        /// Second-word counterpart of entFind_Completed. The text from entFindB still goes out in
        /// strA with code 31, and the results fill slcFindXB, shown through ShwXpikB.
        /// </summary>
        private async void entFindB_Completed(object sender, EventArgs e)
        {
            try
            {
                if (entFindB.Text == "" || entFindB.Text == null)
                {
                    await DisplayAlert("تنبيه", "لم تقم بتحديد جزء من كلمة المراد البحث عن الكلمات المتضمنة لاختيار أحدها", "موافق");
                    entFindB.Focus();
                    return;
                }
                else
                {
                    xOpX = 31;
                    // This overwrites whatever the first word's lookup left in strA.
                    // btnShowStatus_Clicked rebuilds strA and strB from the chosen words before it
                    // searches.
                    strA = entFindB.Text;

                    this.IsBusy = true;
                    string x = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                    string y = await httpClient.GetStringAsync(x);
                    if (y == null || y == "" || y == "[]")
                    {
                        this.IsBusy = false;
                        await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                        return;
                    }
                    List<sp_MobApp_ABC_Get> resX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(y)
                   ;
                    slcFindXB.ItemsSource = resX.OrderBy(r => r.STRX_A).ToList();
                    this.IsBusy = false;
                    ShwXpikB = true;
                    slcFindXB.Focus();
                }
            }
            catch (Exception)
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Android-only focus-loss version of entFindB_Completed, with the same request and the
        /// same handling of results.
        /// </summary>
        [System.Obsolete]
        private async void entFindB_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.Android)
            {
                try
                {
                    if (entFindB.Text == "" || entFindB.Text == null)
                    {
                        await DisplayAlert("تنبيه", "لم تقم بتحديد جزء من كلمة المراد البحث عن الكلمات المتضمنة لاختيار أحدها", "موافق");
                        return;

                    }
                    else
                    {
                        xOpX = 31;
                        strA = entFindB.Text;

                        this.IsBusy = true;
                        string x = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        string y = await httpClient.GetStringAsync(x);
                        if (y == null || y == "" || y == "[]")
                        {
                            this.IsBusy = false;
                            await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                            return;
                        }
                        List<sp_MobApp_ABC_Get> resX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(y)
                       ;
                        slcFindXB.ItemsSource = resX.OrderBy(r => r.STRX_A).ToList();
                        this.IsBusy = false;
                        ShwXpikB = true;
                        slcFindXB.Focus();
                    }
                }
                catch (Exception)
                {
                    this.IsBusy = false;
                }
            }
        }



        /// <summary>
        /// Copies the chosen word's STRX_A into EntslcFindX, sets FindShwX and clears entFind for
        /// the next lookup. If the selection is empty, item is null, reading STRX_A throws, and the
        /// catch ignores it.
        /// </summary>
        private void slcFindX_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var item = slcFindX.SelectedItem as sp_MobApp_ABC_Get;
                EntslcFindX.Text = item.STRX_A;
                FindShwX = true;
                entFind.Text = "";
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Second-word counterpart: fills EntslcFindXB from the slcFindXB choice and clears
        /// entFindB. It sets the same FindShwX flag as the first picker.
        /// </summary>
        private void slcFindXB_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var item = slcFindXB.SelectedItem as sp_MobApp_ABC_Get;
                EntslcFindXB.Text = item.STRX_A;
                FindShwX = true;
                entFindB.Text = "";
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Toggles between the search form and the result list. When results are shown, it hides
        /// the list and resets the FndEntryX caption. Otherwise it checks the words, picks the
        /// operation code, runs the search and shows the sorted rows with their totals.
        /// </summary>
        async void btnShowStatus_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                await btnShowStatus.ScaleTo(2, 100, Easing.CubicInOut);
                await Task.Delay(300); //Tweaking this will change the time it shows the press anim for
                await btnShowStatus.ScaleTo(1, 100, Easing.CubicIn);

                if (ShwListV)
                {
                    ShwListV = false;
                    FndEntryX.Text = "بحث";
                }
                else
                {
                    // An empty second word becomes '-', so the strB path segment is never empty.
                    // GetCopyShare later treats '-' as no second word.
                    if (EntslcFindXB.Text == "" || EntslcFindXB.Text == null)
                    {
                        EntslcFindXB.Text = "-";
                    }
                    // The first word is required; without it an alert is shown and the focus moves
                    // to the lookup entry.
                    if (EntslcFindX.Text == "" || EntslcFindX.Text == null)
                    {
                        await DisplayAlert("خطأ", " لم تقم بتحديد كلمة البحث   ", "ok");
                        entFind.Focus();
                        return;
                    }
                    else
                    {
                        // The operation code comes from SrthTyp, the slcAZtyp index, and from
                        // SpIDxORDbtw. Index 0 gives 59, or 259 with a range; any other index
                        // gives 58, or 258 with a range. For example, SrthTyp 1 with a range from
                        // 5 to 20 sends xOpX 258, intA 5 and intB 20.
                        if (SrthTyp == 0)
                        {
                            if (SpIDxORDbtw)
                            {
                                // A range needs both bounds. A 0 in FIDxORD or TIDxORD counts as
                                // unset and stops the search with an alert.
                                if (FIDxORD == 0 || TIDxORD == 0)
                                {
                                    await DisplayAlert("خطأ", "لم تحدد إطار البحث", "موافق");
                                    return;
                                }
                                else
                                {
                                    // intA and intB are written only when a range is used. A
                                    // search without a range still sends the bounds left by an
                                    // earlier search.
                                    xOpX = 259;
                                    intA = FIDxORD;
                                    intB = TIDxORD;
                                }
                            }
                            else
                            { xOpX = 59; }
                        }
                        else
                        {
                            if (SpIDxORDbtw)
                            {
                                if (FIDxORD == 0 || TIDxORD == 0)
                                {
                                    await DisplayAlert("خطأ", "لم تحدد إطار البحث", "موافق");
                                    return;
                                }
                                else
                                {
                                    xOpX = 258;
                                    intA = FIDxORD;
                                    intB = TIDxORD;
                                }
                            }
                            else
                            { xOpX = 58; }
                        }
                        string xstr, ystr;

                        // Both words are normalized by turning the alef forms أ, إ and آ into a
                        // bare ا, so 'أمر' is sent as 'امر'.
                        xstr = EntslcFindX.Text.Replace("أ", "ا").Replace("إ", "ا");
                        strA = xstr.Replace("آ", "ا");

                        ystr = EntslcFindXB.Text.Replace("أ", "ا").Replace("إ", "ا");
                        strB = ystr.Replace("آ", "ا");
                        string x = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;

                        this.IsBusy = true;
                        // The raw response is kept in PgCurStreem. An error here or in the parse
                        // goes to the catch, which shows the no-data alert.
                        PgCurStreem = await httpClient.GetStringAsync(x);
                        this.IsBusy = false;

                        // Alter the retrieved IEnumerable using Linq operators
                        // in this case, ordering
                        List<sp_MobApp_ABC_Get> resX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem)
                        ;

                        // The source is cleared before the new list, ordered by INTX_A, is
                        // assigned.
                        ItemsListView.ItemsSource = null;
                        ItemsListView.ItemsSource = resX.OrderBy(r => r.INTX_A).ToList()
                       ;

                        // The labels show the row count and the sums of INTX_E and INTX_D over all
                        // rows, each in parentheses. For three rows with INTX_E values of 4, 5 and
                        // 6, ListlTRCnt reads '( 15 )'. GetCopyShare reuses ListCnt.Text in its
                        // footer.
                        ListCnt.Text = " ( " + resX.Count().ToString() + " )";
                        ListlTRCnt.Text = "( " + resX.Sum(c => c.INTX_E).ToString() + " )";
                        ListWRDCnt.Text = "( " + resX.Sum(c => c.INTX_D).ToString() + " )";
                        ShwListV = true;
                    }
                }


            }
            catch (Exception)
            {
                // A network or parse failure clears the busy flag and shows the no-data alert.
                this.IsBusy = false;
                await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
            }


        }



        /// <summary>
        /// Flips the visibility of the first lookup picker and focuses entFind so a new fragment
        /// can be typed.
        /// </summary>
        private void btnFindXA_Clicked(object sender, EventArgs e)
        {
            if (ShwXpikA)
            {
                ShwXpikA = false;
            }
            else
            {
                ShwXpikA = true;
            }
            entFind.Focus();

        }

        /// <summary>
        /// Same toggle for the second lookup picker, with entFindB focused.
        /// </summary>
        private void btnFindXB_Clicked(object sender, EventArgs e)
        {
            if (ShwXpikB)
            {
                ShwXpikB = false;
            }
            else
            {
                ShwXpikB = true;
            }
            entFindB.Focus();
        }


        /// <summary>
        /// Choosing a search type hides the result list and stores the index in SrthTyp, which
        /// btnShowStatus_Clicked turns into the operation code.
        /// </summary>
        private void slcAZtyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShwListV = false;
            FindShwX = true;
            SrthTyp = slcAZtyp.SelectedIndex;
        }

        /// <summary>
        /// The button only focuses the slcAZtyp picker to bring up its choices.
        /// </summary>
        private void btnSlcAZtyp_Clicked(object sender, EventArgs e)
        {
            slcAZtyp.Focus();
        }



        //نسخ جميع السجلات
        private async void btnCpy_Clicked(object sender, EventArgs e)
        {
            // Pulses the copy button; GetCopyShare, awaited after the animation, does all the
            // work.
            await btnCpy.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100); //Tweaking this will change the time it shows the press anim for
            await btnCpy.ScaleTo(1, 100, Easing.CubicIn);
            await GetCopyShare();
        }

        /// <summary>
        /// Builds a plain-text report of the rows now bound to ItemsListView and puts it on the
        /// clipboard. The text is collected in Settings.svDF_TMPcopyStreem in this order: a header
        /// from the Settings names, the page name and the chosen words, a column title line, one
        /// block per row, and a footer built from ListCnt.Text.
        /// </summary>
        private async Task GetCopyShare()
        {
            this.IsBusy = true;
            string stralst0, stralst1;
            // An empty field or the '-' placeholder leaves that word's header line blank; any
            // other text gets a label.
            if (EntslcFindX.Text == "" || EntslcFindX.Text == "-")
            { stralst0 = ""; }
            else
            { stralst0 = " كلمة البحث : " + EntslcFindX.Text; }
            if (EntslcFindXB.Text == "" || EntslcFindXB.Text == "-")
            { stralst1 = ""; }
            else
            { stralst1 = " كلمة 2 البحث : " + EntslcFindXB.Text; }
            Settings.svDF_TMPcopyStreem = "";
            CpylistCntJ = 0;
            // The header is assigned, not appended, so each copy starts a fresh report.
            Settings.svDF_TMPcopyStreem = Settings.svSYS_SchoNam + Environment.NewLine
                                    + " ----- <( " + Settings.svSYS_CurAnaStepNam + " )> ----- " + Environment.NewLine
                                    + Settings.svSYS_SchoNem + Environment.NewLine
                                    + " --------------------- " + Environment.NewLine
                                    + PgShwNam + Environment.NewLine
                                    + " == " + stralst0 + Environment.NewLine
                                    + stralst1 + " == " + Environment.NewLine
                                    + " -------------- " + Environment.NewLine
                                    + Environment.NewLine;
            this.IsBusy = true;
            // ss becomes 1 only in the catch, and it decides between the failure alert and the
            // clipboard write.
            int ss;
            ss = 0;
            try
            {
            // The shown list goes through JSON and back to get a typed list from the ItemsSource,
            // which is only an IEnumerable here. With no results it is null, and the catch below
            // reports the copy as failed.
            ProdWW = JsonConvert.SerializeObject(ItemsListView.ItemsSource);
            List<sp_MobApp_ABC_Get> temp = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ProdWW);
            // CpylistCntJ starts at the row count and drops by one per row, reaching 0 after the
            // loop. It is set to 0 again before the copy.
            CpylistCntJ = (temp.Count);
            Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + "ترتيب | السورة | الآية | كلمات | احرف | حروف مكونة" + Environment.NewLine + " -----  ----- ----- " + Environment.NewLine;
                foreach (var cpB in temp)
                {
                    // These locals hide the page fields strA through strE inside the loop, so
                    // building the report leaves the shared request fields unchanged.
                    string strA, strB, strC, strD, strE, strF, strX;
                    strA = "";
                    strB = "";
                    strC = "";
                    strD = "";
                    strE = "";
                    strF = "";
                    CpylistCntJ = CpylistCntJ - 1;

                    {
                        // Each null column value becomes an empty string.
                        var X = cpB.INTX_A;
                        strA = X != null ? X.ToString() : "";

                        strB = cpB.STRX_B != null ? cpB.STRX_B.ToString() : "";
                        var Y = cpB.INTX_C;
                        strC = Y != null ? Y.ToString() : "";
                        var Z = cpB.INTX_D;
                        strD = Z != null ? Z.ToString() : "";
                        var W = cpB.INTX_E;
                        strE = W != null ? W.ToString() : "";
                        var V = cpB.INTX_F;
                        strF = V != null ? V.ToString() : "";

                        // An empty column is left out together with its separator. A row with
                        // INTX_A 3, an empty STRX_B, INTX_C 7 and no other columns therefore
                        // starts ' | 3 | 7 '. The word text STRX_A follows on its own line, and
                        // blank lines separate the rows.
                        strX = (strA == "" ? "" : " | " + strA)
                      + (strB == "" ? "" : " | " + strB)
                      + (strC == "" ? "" : " | " + strC)
                      + (strD == "" ? "" : " | " + strD)
                      + (strE == "" ? "" : " | " + strE)
                      + (strF == "" ? "" : " | " + strF)
                      + " " + Environment.NewLine + cpB.STRX_A + Environment.NewLine
                      + Environment.NewLine
                      ;

                        Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + strX + Environment.NewLine;
                    }
                }
            }
            catch (Exception)
            {
                // With no results, or if any row fails, nothing reaches the clipboard; only the
                // error alert is shown.
                ss = 1;
            }
            if (ss == 1)
            {
                await DisplayAlert("خطأ", "  لم يتم النسخ", "ok");
            }
            else
            {
                CpylistCntJ = 0;
                // The footer embeds ListCnt.Text, which already has its own parentheses, so they
                // sit inside the footer markers.
                Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + "--- عدد<(( " + ListCnt.Text + " ))> السجلات ---" + Environment.NewLine
                                           + Environment.NewLine;
                // The whole report goes to the clipboard at once. When Settings.svSYS_ShwCpyB4Cpy
                // is set, the same text is then shown in an alert after the copy.
                await Clipboard.SetTextAsync(Settings.svDF_TMPcopyStreem);

                if (Settings.svSYS_ShwCpyB4Cpy)
                {
                    await DisplayAlert("عرض ما تم نسخه" + Environment.NewLine, Settings.svDF_TMPcopyStreem, "موافق");
                }
                try
                {
                    // The snackbar confirms the copy for two seconds. Its one action has empty
                    // text and opens an alert with the confirmation. A failure to show it is
                    // ignored, since the text is already on the clipboard.
                    SnackBarActionOptions strcpyok = new SnackBarActionOptions
                    {
                        Action = () => DisplayAlert("تنبيه", "تم النسخ الى ذاكرة الجهاز ", "موافق"),
                        Text = "",
                        ForegroundColor = Color.Brown

                    };

                    SnackBarOptions opsnx = new SnackBarOptions
                    {
                        // specify MessageOptions or inherited ToastOption properties here
                        // such as message foreground color, padding, backgroundcolor, durations and actions.
                        MessageOptions = new MessageOptions
                        {
                            Foreground = Color.White,
                            Padding = 10,
                            Message = "تم النسخ الى ذاكرة الجهاز "
                        },
                        BackgroundColor = Color.Silver,
                        Duration = TimeSpan.FromSeconds(2),
                        Actions = new SnackBarActionOptions[]
                        {
                            strcpyok
                        },
                    };

                    await this.DisplaySnackBarAsync(opsnx);
                }
                catch (Exception)
                {
                }
            }
            // Busy is cleared on both the failure path and the success path.
            this.IsBusy = false;

        }



        /// <summary>
        /// Focusing GAslcSuraF brings up that picker from its button.
        /// </summary>
        private void btnGAslcSuraF_Clicked(object sender, EventArgs e)
        {
            GAslcSuraF.Focus();
        }

        /// <summary>
        /// On Android, leaving GAentSuraTAya with text in it runs GetIDxORDT. A null Text throws on
        /// Length, and the catch ignores it.
        /// </summary>
        [System.Obsolete]
        private void GAentSuraTAya_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (GAentSuraTAya.Text.Length > 0 && Device.OS == TargetPlatform.Android)
                {
                    GetIDxORDT();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Pressing return in GAentSuraTAya runs GetIDxORDT on every platform, as long as the entry
        /// has text.
        /// </summary>
        private void GAentSuraTAya_Completed(object sender, EventArgs e)
        {
            try
            {
                if (GAentSuraTAya.Text.Length > 0)
                {
                    GetIDxORDT();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// On Android, leaving EntGAslcSuraT runs GetIDxORDT first and then selects GAslcSuraT by
        /// the typed number minus one, so typing 3 selects index 2. Text that is not a number
        /// throws in Convert.ToInt16, and the catch drops it.
        /// </summary>
        [System.Obsolete]
        private void EntGAslcSuraT_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (EntGAslcSuraT.Text.Length > 0 || EntGAslcSuraT.Text != "" || EntGAslcSuraT.Text != null)
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        GetIDxORDT();
                        GAslcSuraT.SelectedIndex = Convert.ToInt16(EntGAslcSuraT.Text) - 1;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
