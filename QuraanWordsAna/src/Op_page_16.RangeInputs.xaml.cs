/*
 * Handles the two range groups GA and GB on this page. Each group has an F end and a T end, and
 * each end has a Sura entry with its picker, an Aya entry and a W entry. Picker
 * SelectedIndexChanged, entry Completed and iOS-only entry Unfocused handlers fill in the related
 * entries, then call a GetWOxRby… method that queries operation 29 and passes the result on to
 * Get242DataA or Get242DataB. Every request reads the shared page fields xOpX, intA–intE,
 * strA–strE, datA, datB and anaStep, and each caller overwrites only some of them first. Choosing
 * an item in slcSrchNoPub loads all four boundaries at once.
 */
using System;
using MvvmHelpers;
using Xamarin.Forms;
using QuraanWordsAna.Models;
using System.Collections.Generic;
using QuraanWordsAna.Helpers;
using Xamarin.Essentials;
using Newtonsoft.Json;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System.Threading.Tasks;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_16 : ContentPage
    {
        /// <summary>
        /// Copies the four stored boundaries of the chosen slcSrchNoPub item into FWOxRFGA,
        /// TWOxRTGA, FWOxRFGB and TWOxRTGB. It then runs four operation-67 requests one after
        /// another, each awaited, one per boundary. Their STRX_C texts are joined pairwise into
        /// FilSpAtxt (GA) and FilSpBtxt (GB). Each request has its own try, so a failed boundary
        /// shows an alert and the next request still runs.
        /// </summary>
        private async void slcSrchNoPub_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // If there is no selection, v is null and the NullReferenceException skips all
                // four requests, going straight to the outer catch. A failed conversion of
                // STRX_N–STRX_Q does the same.
                sp_MobApp_ABC_Get v = slcSrchNoPub.SelectedItem as sp_MobApp_ABC_Get;
                FWOxRFGA = Convert.ToInt32(v.STRX_N);
                TWOxRTGA = Convert.ToInt32(v.STRX_O);
                FWOxRFGB = Convert.ToInt32(v.STRX_P);
                TWOxRTGB = Convert.ToInt32(v.STRX_Q);
                try
                {

                    // The first request of each pair clears the text. The second request only
                    // appends to it, so the pair must run in this order.
                    FilSpAtxt = "";
                    // xOpX is set again before every request. Other handlers on this page may have
                    // changed the shared field during the previous await. intB and intC are not
                    // reset, so these URLs carry whatever the last operation-29 or operation-19
                    // call left in them.
                    xOpX = 67;
                    intA = FWOxRFGA;
                    // The URL is built from the field values at this moment, before the await.
                    // Later changes to the fields do not affect a request already sent. For
                    // example, SchoXno 3 and intA 120 give ".../api/SpAdABCGet/3/67/120/" followed
                    // by the other twelve segments.
                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" +
                App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() +
                "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() +
                "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                    // IsBusy is set true only around the network call. Each catch sets it false
                    // again, because a failing GetStringAsync skips the line below.
                    IsBusy = true;
                    var response = await httpClient.GetStringAsync(uri);
                    IsBusy = false;

                    // There is no empty-response check here. A reply of "[]" makes result[0]
                    // throw, and the catch then shows its alert.
                    var result = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);
                    FilSpAtxt = result[0].STRX_C;
                }
                catch (Exception)
                {
                    // After the alert, execution falls through to the next try, so the remaining
                    // boundaries are still requested.
                    IsBusy = false;
                    await DisplayAlert(" ABC67_FWOxRFGA خطأ", " لم تعرف نطاق البحث ", "ok");
                }
                // Second half of the GA pair. If the reply is "A" and the first reply was "B",
                // FilSpAtxt becomes "B || A". If the first request failed, the result is " || A".
                try
                {
                    xOpX = 67;
                    intA = TWOxRTGA;
                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" +
                App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() +
                "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() +
                "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                    IsBusy = true;
                    var response = await httpClient.GetStringAsync(uri);
                    IsBusy = false;

                    var result = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);
                    FilSpAtxt = FilSpAtxt + " || " + result[0].STRX_C;
                }
                catch (Exception)
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ ABC67_TWOxRTGA", "  لم تعرف نطاق البحث ", "ok");
                }

                // Same two-step build for the GB pair, using FWOxRFGB and then TWOxRTGB, into
                // FilSpBtxt.
                try
                {

                    FilSpBtxt = "";
                    xOpX = 67;
                    intA = FWOxRFGB;
                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" +
                App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() +
                "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() +
                "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/"  + anaStep.ToString();
                    IsBusy = true;
                    var response = await httpClient.GetStringAsync(uri);
                    IsBusy = false;

                    var result = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);
                    FilSpBtxt = result[0].STRX_C;
                }
                catch (Exception)
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ ABC67_FWOxRFGB ", " لم تعرف نطاق البحث ", "ok");
                }
                try
                {
                    xOpX = 67;
                    intA = TWOxRTGB;
                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" +
                App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() +
                "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() +
                "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                    IsBusy = true;
                    var response = await httpClient.GetStringAsync(uri);
                    IsBusy = false;

                    var result = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);
                    FilSpBtxt = FilSpBtxt + " || " + result[0].STRX_C;
                }
                catch (Exception)
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ ABC67_TWOxRTGB ", " لم تعرف نطاق البحث ", "ok");
                }

            }
            catch (Exception)
            {
                // Only the selection or conversion step can reach this catch, since every request
                // catches its own errors. Execution then continues to the refresh calls below.
                IsBusy = false;
            }

            // These run whether or not any request succeeded. In that case the groups are
            // refreshed from whatever boundary values the fields hold.
            Get242DataA();
            Get242DataB();

        }

        /// <summary>
        /// Plays a press animation first: scale to 2 over 100 ms, pause 150 ms, then scale back to
        /// 1 over 100 ms. The whole animation takes about 350 ms before any work starts.
        /// </summary>
        [Obsolete]
        private async void btnPublish_Clicked(object sender, EventArgs e)
        {
            await btnPublish.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);

            await btnPublish.ScaleTo(1, 100, Easing.CubicIn);

            // GetSrchFilNo runs at once when ChkA and ChkB agree. Both checked and both unchecked
            // count as agreement.
            if (ChkA.IsChecked == ChkB.IsChecked)
            {
                GetSrchFilNo();
            }
            else 
            {
                // DisplayAlert returns true for the first (accept) button, which leaves the user
                // on the page to change the selection. Only the second button returns false and
                // goes on to GetSrchFilNo.
                if (!await DisplayAlert("تنبيه", "اخترت خيارا مختلفا بتجميع الكلمات ( بدون تكرار ) للمجموعتين .. هل تريد اعادة التحديد وتوحيد الخيار"
                  +" للمجموعتين ..؟",
                  "نعم", "لا.. فأنا أعرف ما أقوم به"))
                {
                    GetSrchFilNo();
                }
            }

        }

        private async void btnLinkOpn_Clicked(object sender, EventArgs e)
        {
            // SrchFilNotXBy is opened only when it holds a valid absolute URI; Browser.OpenAsync
            // throws on anything else ("-" when no source is loaded), and the catch ignores it.
            try { await Browser.OpenAsync(SrchFilNotXBy, BrowserLaunchMode.SystemPreferred); } catch (Exception) { }
        }

        /// <summary>
        /// Copies the chosen item's INTX_A into EntGBslcSuraF and its STRX_A into LblGBslcSuraF.
        /// There is no null check, so this runs only when SelectedItem is an sp_MobApp_ABC_Get.
        /// </summary>
        private void GBslcSuraF_SelectedIndexChanged(object sender, EventArgs e)
        {
            sp_MobApp_ABC_Get p = GBslcSuraF.SelectedItem as sp_MobApp_ABC_Get;
            EntGBslcSuraF.Text = p.INTX_A.ToString();
            LblGBslcSuraF.Text = p.STRX_A;
            // IsSavedGBF is true only while EntGBslcSuraF_Completed or EntGBslcSuraF_Unfocused
            // sets SelectedIndex itself. Those handlers have already reset the Aya and W values
            // and queried, so this skips a duplicate request.
            if (!IsSavedGBF)
            {
                try
                {
                    // A new Sura on the F end restarts at Aya 1 and W 1 before GetWOxRbyFGB
                    // queries.
                    GBentSuraFAya.Text = "1";
                    GBSuraFW = 1;
                    GetWOxRbyFGB();
                }
                catch (Exception)
                {

                }

            }
        }

        /// <summary>
        /// Handles a Sura number typed into EntGBslcSuraF. The F end is reset to Aya 1, W 1 and
        /// queried, then the picker is moved to match.
        /// </summary>
        private void EntGBslcSuraF_Completed(object sender, EventArgs e)
        {
            try
            {
                GBentSuraFAya.Text = "1";
                GBSuraFW = 1;

                GetWOxRbyFGB();

                // Picker indexes start at 0, so typing "2" selects index 1. The flag keeps the
                // SelectedIndexChanged handler that this assignment triggers from resetting and
                // querying again. That handler still rewrites the entry and LblGBslcSuraF from the
                // picked item.
                IsSavedGBF = true;
                GBslcSuraF.SelectedIndex = Convert.ToInt16(EntGBslcSuraF.Text) - 1;
                IsSavedGBF = false;

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// On iOS this repeats the Completed work when the entry loses focus. On other platforms
        /// leaving the entry does nothing.
        /// </summary>
        [Obsolete]
        private void EntGBslcSuraF_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    GBentSuraFAya.Text = "1";
                    GBSuraFW = 1;

                    GetWOxRbyFGB();

                    IsSavedGBF = true;
                    GBslcSuraF.SelectedIndex = Convert.ToInt16(EntGBslcSuraF.Text) - 1;
                    IsSavedGBF = false;
                }

            }
            catch (Exception)
            {

            } 
        }

        /// <summary>
        /// Changing only the Aya number keeps the current W value and queries again.
        /// </summary>
        private void GBentSuraFAya_Completed(object sender, EventArgs e)
        {
            try
            {

                GetWOxRbyFGB();
            }
            catch (Exception)
            {

            }
        }

        [Obsolete]
        private void GBentSuraFAya_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    GetWOxRbyFGB(); }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Changing only the W number queries again with the current Sura and Aya values.
        /// </summary>
        private void GBentSuraFW_Completed(object sender, EventArgs e)
        {
            try
            {

                GetWOxRbyFGB();
            }
            catch (Exception)
            {

            }
        }

        [Obsolete]
        private void GBentSuraFW_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    GetWOxRbyFGB();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Loads the T end after a Sura choice in group GB. Operation 20 with intA set to the Sura
        /// number returns the highest Aya as INTX_C and its word count as INTX_D. These become the
        /// Aya entry and GBSuraTW, so the T end defaults to the end of that Sura.
        /// </summary>
        private async void DoGBslcSuraT()
        {
            try
            {
                // These defaults stay if the reply is empty, because the Aya entry and GBSuraTW
                // are only overwritten in the else branch.
                SuraDataMaxAya = 0;
                SuraDataWcnt = 0;
                SuraDataMinAya = 1;

                xOpX = 20;
                intA = Convert.ToInt32(EntGBslcSuraT.Text);
                var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" +
                    App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() +
                    "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() +
                    "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                IsBusy = true;
                var response = await httpClient.GetStringAsync(uri);
                IsBusy = false;
                // Checking for "[]" means an empty array never reaches result[0], which would
                // throw.
                if (response == null || response == "" || response == "[]")
                {
                    IsBusy = false;
                }
                else
                {
                    var result = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);
                    SuraDataMaxAya = Convert.ToInt32(result[0].INTX_C);
                    SuraDataWcnt = Convert.ToInt32(result[0].INTX_D);
                    SuraDataMinAya = 1;
                    GBentSuraTAya.Text = SuraDataMaxAya.ToString();
                    GBSuraTW = SuraDataWcnt;
                }

                // Called even when the reply was empty, in which case GetWOxRbyTGB uses the
                // entries as they stood.
                GetWOxRbyTGB();

            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Unlike the F pickers, this also records the chosen number in SuraDataID. It leaves the
        /// Aya and W values to DoGBslcSuraT rather than setting them to 1.
        /// </summary>
        private void GBslcSuraT_SelectedIndexChanged(object sender, EventArgs e)
        {
            sp_MobApp_ABC_Get p = GBslcSuraT.SelectedItem as sp_MobApp_ABC_Get;
            EntGBslcSuraT.Text = p.INTX_A.ToString();
            SuraDataID = Convert.ToInt32(p.INTX_A);
            LblGBslcSuraT.Text = p.STRX_A;
            if (!IsSavedGBT)
            {
                DoGBslcSuraT();
            }
        }

        [Obsolete]
        private void EntGBslcSuraT_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    // DoGBslcSuraT is async void, so this call does not wait for its request. The
                    // lines below run as soon as it reaches its first pending await, which means
                    // the picker is realigned before the reply arrives.
                    DoGBslcSuraT();

                    IsSavedGBT = true;
                    GBslcSuraT.SelectedIndex = Convert.ToInt16(EntGBslcSuraT.Text) - 1;
                    IsSavedGBT = false;
                }

            }
            catch (Exception)
            {

            }
        }

        private void EntGBslcSuraT_Completed(object sender, EventArgs e)
        {
            try
            {
                DoGBslcSuraT();

                IsSavedGBT = true;
                // As with the F end, entry "5" selects picker index 4, and IsSavedGBT stops the
                // triggered SelectedIndexChanged from starting a second DoGBslcSuraT.
                GBslcSuraT.SelectedIndex = Convert.ToInt16(EntGBslcSuraT.Text) - 1;
                IsSavedGBT = false;

            }
            catch (Exception)
            {

            }
        }

        [Obsolete]
        private void GBentSuraTAya_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    GBsuraTaya();
                }

            }
            catch (Exception)
            {

            }
        }

        private void GBentSuraTAya_Completed(object sender, EventArgs e)
        {
            try
            {
                GBsuraTaya();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Operation 19 with intA set to the Sura number and intB to the Aya number returns that
        /// Aya's word count in INTX_A. The count is stored in GBSuraTW, so the T end points at that
        /// Aya's last word before GetWOxRbyTGB runs.
        /// </summary>
        private async Task GBsuraTaya()
        {
            try
            {
                // Only the Sura entry is checked. A blank Aya entry makes Convert.ToInt32 throw
                // into the catch, which skips GetWOxRbyTGB.
                if (EntGBslcSuraT.Text != "")
                {
                    xOpX = 19;
                    intA = Convert.ToInt32(EntGBslcSuraT.Text);
                    intB = Convert.ToInt32(GBentSuraTAya.Text);
                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" +
                        App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() +
                        "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() +
                        "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                    IsBusy = true;
                    var response = await httpClient.GetStringAsync(uri);
                    IsBusy = false;
                    if (response == null || response == "" || response == "[]")
                    {
                        IsBusy = false;
                    }
                    else
                    {
                        var result = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);
                        SuraDataWcnt = Convert.ToInt32(result[0].INTX_A);

                        GBSuraTW = SuraDataWcnt;

                    }
                }
                // Reached after a blank Sura entry or an empty reply too, so the T query still
                // runs with the current entries.
                GetWOxRbyTGB();
            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Typing a W number directly keeps it as entered and queries with it.
        /// </summary>
        private void GBentSuraTW_Completed(object sender, EventArgs e)
        {
            try
            {
                GetWOxRbyTGB();
            }
            catch (Exception)
            {

            }
        }

        [Obsolete]
        private void GBentSuraTW_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    GetWOxRbyTGB();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// GA counterpart of GBentSuraTW_Completed.
        /// </summary>
        private void GAentSuraTW_Completed(object sender, EventArgs e)
        {
            try
            {
                GetWOxRbyTGA();
            }
            catch (Exception)
            {

            }
        }

        [Obsolete]
        private void GAentSuraTW_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    GetWOxRbyTGA();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// GA copy of GBsuraTaya. It writes the word count into GASuraTW and then calls
        /// GetWOxRbyTGA.
        /// </summary>
        private async Task GAsuraTaya()
        {
            try
            {
                if (EntGAslcSuraT.Text != "")
                {
                    xOpX = 19;
                    intA = Convert.ToInt32(EntGAslcSuraT.Text);
                    intB = Convert.ToInt32(GAentSuraTAya.Text);
                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" +
                        App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() +
                        "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() +
                        "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                    IsBusy = true;
                    var response = await httpClient.GetStringAsync(uri);
                    IsBusy = false;
                    if (response == null || response == "" || response == "[]")
                    {
                        IsBusy = false;
                    }
                    else
                    {
                        var result = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);
                        SuraDataWcnt = Convert.ToInt32(result[0].INTX_A);

                        GASuraTW = SuraDataWcnt;

                    }
                }
                GetWOxRbyTGA();
            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }

        private void GAentSuraTAya_Completed(object sender, EventArgs e)
        {
            try
            {
                // GAsuraTaya returns a Task that is not awaited, so this try sees nothing from it.
                // The method catches its own errors.
                GAsuraTaya();
            }
            catch (Exception)
            {

            }
        }

        [Obsolete]
        private void GAentSuraTAya_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    GAsuraTaya();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// GA counterpart of EntGBslcSuraT_Completed: load the T end, then move GAslcSuraT to the
        /// typed number minus one under the IsSavedGAT guard.
        /// </summary>
        private void EntGAslcSuraT_Completed(object sender, EventArgs e)
        {
            try
            {
                DoGAslcSuraT();

                IsSavedGAT = true;
                GAslcSuraT.SelectedIndex = Convert.ToInt16(EntGAslcSuraT.Text) - 1;
                IsSavedGAT = false;

            }
            catch (Exception)
            {

            }
        }

        [Obsolete]
        private void EntGAslcSuraT_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    DoGAslcSuraT();

                    IsSavedGAT = true;
                    GAslcSuraT.SelectedIndex = Convert.ToInt16(EntGAslcSuraT.Text) - 1;
                    IsSavedGAT = false;
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// GA copy of DoGBslcSuraT. Operation 20 fills GAentSuraTAya from INTX_C and GASuraTW from
        /// INTX_D, then calls GetWOxRbyTGA.
        /// </summary>
        private async void DoGAslcSuraT()
        {
            try
            {
                SuraDataMaxAya = 0;
                SuraDataWcnt = 0;
                SuraDataMinAya = 1;

                xOpX = 20;
                intA = Convert.ToInt32(EntGAslcSuraT.Text);
                var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" +
                    App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() +
                    "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() +
                    "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                IsBusy = true;
                var response = await httpClient.GetStringAsync(uri);
                IsBusy = false;
                if (response == null || response == "" || response == "[]")
                {
                    IsBusy = false;
                }
                else
                {
                    var result = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);
                    SuraDataMaxAya = Convert.ToInt32(result[0].INTX_C);
                    SuraDataWcnt = Convert.ToInt32(result[0].INTX_D);
                    SuraDataMinAya = 1;
                    GAentSuraTAya.Text = SuraDataMaxAya.ToString();
                    GASuraTW = SuraDataWcnt;
                }

                GetWOxRbyTGA();

            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Stores the number in SuraDataID and loads the T end unless IsSavedGAT marks a change
        /// made by the entry handlers.
        /// </summary>
        private void GAslcSuraT_SelectedIndexChanged(object sender, EventArgs e)
        {
            sp_MobApp_ABC_Get p = GAslcSuraT.SelectedItem as sp_MobApp_ABC_Get;
            EntGAslcSuraT.Text = p.INTX_A.ToString();
            SuraDataID = Convert.ToInt32(p.INTX_A);
            LblGAslcSuraT.Text = p.STRX_A;
            if (!IsSavedGAT)
            {
                DoGAslcSuraT();
            }
        }

        /// <summary>
        /// The GA F-end W and Aya handlers below only query again and keep the other fields as they
        /// are.
        /// </summary>
        private void GAentSuraFW_Completed(object sender, EventArgs e)
        {
            try
            {
                GetWOxRbyFGA();
            }
            catch (Exception)
            {

            }
        }

        [Obsolete]
        private void GAentSuraFW_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    GetWOxRbyFGA();
                }
            }
            catch (Exception)
            {

            }
        }

        private void GAentSuraFAya_Completed(object sender, EventArgs e)
        {
            try
            {
                GetWOxRbyFGA();
            }
            catch (Exception)
            {

            }
        }

        [Obsolete]
        private void GAentSuraFAya_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    GetWOxRbyFGA();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Resets the GA F end to Aya 1 and W 1, queries, then aligns GAslcSuraF, so "3" selects
        /// index 2.
        /// </summary>
        private void EntGAslcSuraF_Completed(object sender, EventArgs e)
        {
            try
            {
                GAentSuraFAya.Text = "1";
                GASuraFW = 1;

                GetWOxRbyFGA();

                IsSavedGAF = true;
                GAslcSuraF.SelectedIndex = Convert.ToInt16(EntGAslcSuraF.Text) - 1;
                IsSavedGAF = false;

            }
            catch (Exception)
            {

            }
        }

        [Obsolete]
        private void EntGAslcSuraF_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    GAentSuraFAya.Text = "1";
                    GASuraFW = 1;

                    GetWOxRbyFGA();

                    IsSavedGAF = true;
                    GAslcSuraF.SelectedIndex = Convert.ToInt16(EntGAslcSuraF.Text) - 1;
                    IsSavedGAF = false;
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// GA counterpart of GBslcSuraF_SelectedIndexChanged, guarded by IsSavedGAF.
        /// </summary>
        private void GAslcSuraF_SelectedIndexChanged(object sender, EventArgs e)
        {
            sp_MobApp_ABC_Get p = GAslcSuraF.SelectedItem as sp_MobApp_ABC_Get;
            EntGAslcSuraF.Text = p.INTX_A.ToString();
            LblGAslcSuraF.Text = p.STRX_A;
            if (!IsSavedGAF)
            {
                try
                {
                    GAentSuraFAya.Text = "1";
                    GASuraFW = 1;
                    GetWOxRbyFGA();
                }
                catch (Exception)
                {

                }

            }
        }

        /// <summary>
        /// Turns the GA F-end Sura, Aya and W entries into one value through operation 29. INTX_A
        /// becomes FWOxRFGA, and STRX_A becomes FWOxRFGAWRD. Get242DataA then runs with the new
        /// boundary.
        /// </summary>
        public async void GetWOxRbyFGA()
        {
            try
            {
                // Skips the request while any of the three entries is blank or exactly "0", as
                // when a field has just been cleared. Text such as "00" or a non-number passes
                // this check, and Convert then throws into the catch.
                if (EntGAslcSuraF.Text != "" && GAentSuraFAya.Text != "" && GAentSuraFW.Text != ""
                   && EntGAslcSuraF.Text != "0" && GAentSuraFAya.Text != "0" && GAentSuraFW.Text != "0")
                {

                    xOpX = 29;
                    intA = Convert.ToInt32(EntGAslcSuraF.Text);
                    intB = Convert.ToInt32(GAentSuraFAya.Text);
                    intC = Convert.ToInt32(GAentSuraFW.Text);
                    // For entries "2", "5" and "3", the path continues ".../29/2/5/3/" followed by
                    // the unchanged intD and intE and the rest of the shared fields.
                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" +
                        App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() +
                        "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() +
                        "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                    
                    IsBusy = true;
                    var response = await httpClient.GetStringAsync(uri);
                    IsBusy = false;
                    if (response == null || response == "" || response == "[]")
                    {
                        IsBusy = false;
                    }
                    else
                    {
                        var result = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);
                        // The value is also copied into Settings.svSYS_FWOxRFGA alongside the page
                        // field.
                        FWOxRFGA = Convert.ToInt32(result[0].INTX_A);
                        Settings.svSYS_FWOxRFGA = FWOxRFGA;
                        FWOxRFGAWRD = result[0].STRX_A;

                        // Get242DataA runs only after a non-empty reply, so an empty reply leaves
                        // the previous GA data in place.
                        Get242DataA();
                    }
                }
                
            }
            catch (Exception r)
            {
                // Of the three GetWOxRby… methods here, only this one reports errors, and it
                // includes the exception text in the alert.
                IsBusy = false;
                await DisplayAlert("err", " GetWOxRbyFGA " + r, "ok");
            }
        }

        /// <summary>
        /// T-end counterpart for GA. It fills TWOxRTGA, Settings.svSYS_TWOxRTGA and TWOxRTGAWRD
        /// from the same operation 29.
        /// </summary>
        public async void GetWOxRbyTGA()
        {
            try
            {
                if (EntGAslcSuraT.Text != "" && GAentSuraTAya.Text != "" && GAentSuraTW.Text != ""
                   && EntGAslcSuraT.Text != "0" && GAentSuraTAya.Text != "0" && GAentSuraTW.Text != "0")
                {

                    xOpX = 29;
                    intA = Convert.ToInt32(EntGAslcSuraT.Text);
                    intB = Convert.ToInt32(GAentSuraTAya.Text);
                    intC = Convert.ToInt32(GAentSuraTW.Text);
                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" +
                        App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() +
                        "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() +
                        "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                    IsBusy = true;
                    var response = await httpClient.GetStringAsync(uri);
                    IsBusy = false;
                    // Same test as the empty-reply branches elsewhere, written as the positive
                    // case. Only a non-empty array is read.
                    if (response != null && response != "" && response != "[]")
                    {
                        var result = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);
                        TWOxRTGA = Convert.ToInt32(result[0].INTX_A);
                        Settings.svSYS_TWOxRTGA = TWOxRTGA;
                        TWOxRTGAWRD = result[0].STRX_A;
                        Get242DataA();
                    }
                }

            }
            catch (Exception)
            {
                // Errors here only clear IsBusy, with no alert.
                IsBusy = false;
            }
        }

        /// <summary>
        /// F-end query for group GB. It fills FWOxRFGB, Settings.svSYS_FWOxRFGB and FWOxRFGBWRD,
        /// then calls Get242DataB. The guard is the same as in GetWOxRbyFGA, and errors are silent.
        /// </summary>
        public async void GetWOxRbyFGB()
        {
            try
            {
                if (EntGBslcSuraF.Text != "" && GBentSuraFAya.Text != "" && GBentSuraFW.Text != ""
                   && EntGBslcSuraF.Text != "0" && GBentSuraFAya.Text != "0" && GBentSuraFW.Text != "0")
                {

                    xOpX = 29;
                    intA = Convert.ToInt32(EntGBslcSuraF.Text);
                    intB = Convert.ToInt32(GBentSuraFAya.Text);
                    intC = Convert.ToInt32(GBentSuraFW.Text);
                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" +
                        App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() +
                        "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() +
                        "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                    IsBusy = true;
                    var response = await httpClient.GetStringAsync(uri);
                    IsBusy = false;
                    if (response != null && response != "" && response != "[]")
                    {
                        var result = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);
                        FWOxRFGB = Convert.ToInt32(result[0].INTX_A);
                        Settings.svSYS_FWOxRFGB = FWOxRFGB;
                        FWOxRFGBWRD = result[0].STRX_A;
                        Get242DataB();
                    }
                }

            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }
    }
}
