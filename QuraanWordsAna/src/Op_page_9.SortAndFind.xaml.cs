/*
 * Code-behind handlers for a Xamarin.Forms page. A type picker clears the page, reads captions,
 * codes and flags from the chosen row, and may start AZOrdRun at once. A sura picker or a picked
 * search match fills the shared query fields (intA–intE, strA–strE) and then calls AZOrdRun. A
 * typed search fetches matching words from the backend into a second picker. A sort picker
 * re-orders the JSON list held in PgCurStreem and recomputes the count and totals.
 */
using Newtonsoft.Json;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_9 : ContentPage
    {
        /// <summary>
        /// Re-sorts the list parsed from PgCurStreem, which must hold a JSON array. Index 0 sorts
        /// by STRX_Q ascending. Index 1 sorts by INTX_I descending, with ties ordered by STRX_Q.
        /// </summary>
        private void slcAZtyp_SelectedIndexChanged(object sender, EventArgs e)
        { //ترتيب (ابجدي وتكرار) 
            try
            {
                // The index is copied into EntslcAZtyp as text and the branches compare that
                // string, so only "0" and "1" change ItemsSource. Any other index leaves the
                // current list in place.
                EntslcAZtyp.Text = slcAZtyp.SelectedIndex.ToString();
                var lst = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);
                if (EntslcAZtyp.Text == "0")
                {
                    ItemsListView.ItemsSource = lst.OrderBy(x => x.STRX_Q).ToList();
                }
                else if (EntslcAZtyp.Text == "1")
                {
                    ItemsListView.ItemsSource = lst.OrderByDescending(x => x.INTX_I).ThenBy(x => x.STRX_Q).ToList();
                }
                // The count and the three sums are taken from the parsed list, not the sorted one,
                // so they don't depend on the order chosen. For example, INTX_F values 2, 3 and 5
                // give APIsumB 10.
                ListCnt.Text = "( " + lst.Count().ToString() + " )";
                ListRCcnt = lst.Count();
                APIsumB = lst.Sum(c => Convert.ToInt32(c.INTX_F));
                APIsumC = lst.Sum(c => Convert.ToInt32(c.INTX_G));
                APIsumD = lst.Sum(c => Convert.ToInt32(c.INTX_H));
            }
            catch (Exception ex)
            { }
        }
        private async void slcXtypX_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Clears every selection-derived value before the new type is read, so flags,
                // totals and list data from the previous type don't carry over. Setting the
                // pickers to -1 also raises their SelectedIndexChanged handlers.
                ShwSuraID = false; ShwOrdWay = false; DirRunLoad = false;
                slcFindX.SelectedIndex = -1;
                slcAZtyp.SelectedIndex = -1; slcSuraID.SelectedIndex = -1;
                ItemsListView.ItemsSource = null;
                ListRCcnt = 0; APIsumB = 0; APIsumC = 0; APIsumD = 0;
                PgCurStreem = ""; ListCnt.Text = "";

                await Task.Delay(150);
                // With no selection PR is null, and the next line throws into the catch, which
                // leaves the page in its cleared state.
                var PR = slcXtypX.SelectedItem as sp_MobApp_ABC_Get;
                EntslcXtypX.Text = PR.INTX_A.ToString();
                XtpCap_1 = PR.STRX_B;
                XtpCap_2 = PR.STRX_C;
                XtpCap_3 = PR.STRX_D;
                XtpCap_4 = PR.STRX_E;
                XtpCap_5 = PR.STRX_F;
                XtpCap_6 = PR.STRX_G;
                XtpCap_7 = PR.STRX_H;
                // APIxOpX and APIspOrd are taken from INTX_E and INTX_F of the chosen row.
                APIxOpX = Convert.ToInt32(PR.INTX_E);
                APIspOrd = Convert.ToInt32(PR.INTX_F);
                // ShwSuraID is true only when INTX_C equals 1. ShwOrdWay below follows INTX_B in
                // the same way.
                if (PR.INTX_C == 1)
                {
                    ShwSuraID = true;
                }
                else
                {
                    ShwSuraID = false;
                }
                if (PR.INTX_B == 1)
                {
                    ShwOrdWay = true;
                }
                else
                {
                    ShwOrdWay = false;
                }
                if(PR.STRX_Q == "1")
                {
                    DirRunLoad = true;
                }
                else
                {
                    DirRunLoad = false;
                }
                // AZOrdRun starts here only when STRX_Q is the string "1". Otherwise the run waits
                // for a sura pick or a search pick.
                if (DirRunLoad)
                {
                    AZOrdRun();
                }
            }
            catch (Exception ex)
            {}
        }

        private void SlcSuraID_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // When the type handler resets this picker to -1, PR is null, the assignment
                // throws and the catch skips AZOrdRun.
                var PR = slcSuraID.SelectedItem as sp_MobApp_ABC_Get;
                // رقم سورة 
                EntslcSuraID.Text = PR.INTX_A.ToString();
                // The sura number goes into intA and the other ints are zeroed. The string slots
                // are reset to the letters A–E, which replaces any word chosen earlier through the
                // search picker.
                intA = PR.INTX_A;
                intB = 0;
                intC = 0;
                intD = 0;
                intE = 0;

                // حروف الحالات لتسجيل تركيبة 
                strA = "A"; strB = "B"; strC = "C"; strD = "D"; strE = "E";
                AZOrdRun();
            }
            catch (Exception ex)
            {}
        }
        /// <summary>
        /// The button grows to twice its size and shrinks back before the modal closes. A failing
        /// PopModalAsync is ignored.
        /// </summary>
        private async void arr2back_Clicked(object sender, EventArgs e)
        {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);
            try
            {
                await Navigation.PopModalAsync();
            }
            catch (Exception ex) { }
        }
        private async void PgInfo_Clicked(object sender, EventArgs e)
        {
            await PgInfo.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await PgInfo.ScaleTo(1, 100, Easing.CubicIn);
            // The guide is fetched only with internet access. The response is stored in
            // Settings.svDF_AppUseGuideStreem before AAPageInfo is pushed with PGnAM and PgShwNam.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    IsBusy = true;
                    Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAppUseGuide/" + App.GuideSys + "/" + PGnAM);
                    IsBusy = false;
                    await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam));
                }
                catch (Exception ex) { IsBusy = false; }
            }
            else
            {
                IsBusy = false;
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
            }
        }
        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }
        private async void entFind_Completed(object sender, EventArgs e)
        {
            try
            {
                // Empty or null text shows the alert and puts focus back on the entry without any
                // request.
                if (entFind.Text == "" || entFind.Text == null)
                {
                    await DisplayAlert("تنبيه", "لم تقم بتحديد جزء من كلمة المراد البحث عن الكلمات المتضمنة لاختيار أحدها", "موافق");
                    entFind.Focus(); return;
                }
                else
                {
                    // The path carries SchoXno, xOpX, intA–intE, strA–strE, datA, datB and anaStep
                    // in that order. The typed text fills strA, and intA keeps any earlier sura
                    // pick.
                    xOpX = 31;
                    strA = entFind.Text;
                    IsBusy = true;
                    var sURL = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" +
                    intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" +
                    strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                    var json = await httpClient.GetStringAsync(sURL);
                    // A null body, an empty body and an empty JSON array are all treated as no
                    // result.
                    if (json == null || json == "" || json == "[]")
                    {
                        IsBusy = false;
                        await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok"); return;
                    }
                    var lst = JsonConvert.DeserializeObject<IList<sp_MobApp_ABC_Get>>(json);
                    // Matches are sorted by STRX_A before they fill slcFindX. ShwXpik is set only
                    // after a non-empty result.
                    slcFindX.ItemsSource = lst.OrderBy(x => x.STRX_A).ToList();
                    IsBusy = false; ShwXpik = true;
                    this.slcFindX.Focus();
                }
            }
            catch (Exception ex) { IsBusy = false; }
        }
        /// <summary>
        /// Repeats the entFind_Completed search, but runs only on iOS and fires when the entry
        /// loses focus. Device.OS is a deprecated API, and the method carries the Obsolete
        /// attribute.
        /// </summary>
        [Obsolete]
        private async void entFind_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                try
                {
                    if (entFind.Text == "" || entFind.Text == null)
                    {
                        await DisplayAlert("تنبيه", "لم تقم بتحديد جزء من كلمة المراد البحث عن الكلمات المتضمنة لاختيار أحدها", "موافق");
                        entFind.Focus(); return;
                    }
                    else
                    {
                        xOpX = 31;
                        strA = entFind.Text;
                        IsBusy = true;
                        var sURL = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" +
                        intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" +
                        strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                        var json = await httpClient.GetStringAsync(sURL);
                        if (json == null || json == "" || json == "[]")
                        {
                            IsBusy = false;
                            await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok"); return;
                        }
                        var lst = JsonConvert.DeserializeObject<IList<sp_MobApp_ABC_Get>>(json);
                        slcFindX.ItemsSource = lst.OrderBy(x => x.STRX_A).ToList();
                        IsBusy = false; ShwXpik = true;
                        this.slcFindX.Focus();
                    }
                }
                catch (Exception ex) { IsBusy = false; }
            }
        }
        /// <summary>
        /// A chosen match puts its STRX_A into strA, clears the search entry and runs AZOrdRun.
        /// When the type handler resets this picker to -1, PR is null and the catch skips the run.
        /// </summary>
        private void slcFindX_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var PR = slcFindX.SelectedItem as sp_MobApp_ABC_Get;
                EntslcFindX.Text = PR.STRX_A;
                FindShwX = true;
                entFind.Text = "";
                strA = PR.STRX_A;
                AZOrdRun();
            }
            catch (Exception ex)
            {}
        }
    }
}
