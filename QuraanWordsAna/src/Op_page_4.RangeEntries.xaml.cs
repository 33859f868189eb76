/*
 * Handles the sura, aya and word range inputs of two groups, GA and GB, each with a From end and a
 * To end, along with the word-picker list and the sending of checked search results. Completed
 * events, and Unfocused events on Android only, read the typed values and call the recompute
 * methods GetWOxRbyFGA, GetWOxRbyTGA, GetWOxRbyFGB and GetWOxRbyTGB. A To-sura entry first asks
 * the backend for that sura's last aya and word count. Every backend call builds a slash-separated
 * GET path from the shared fields xOpX, intA to intE, strA to strE, datA, datB and anaStep, so
 * each request also carries whatever values earlier calls left in the fields it does not set.
 * ImgtSuraFW records which word entry opened the word list, so the selection handler can send the
 * chosen word back to that entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Pages;
using Newtonsoft.Json;
using System.Net.Http;
using QuraanWordsAna.Helpers;

namespace QuraanWordsAna.Views
{

	public partial class Op_page_4 : ContentPage
    {
        /// <summary>
        /// Loads the To-sura typed in EntGBslcSuraT using operation code 20. From the first
        /// returned row, INTX_C becomes the sura's last aya and INTX_D becomes a word count; these
        /// go into the To-aya text and GBSuraTW. The Sura fields are reset first, so an empty reply
        /// leaves a max aya of 0 and a count of 0. GetWOxRbyTGB runs whether or not rows came back,
        /// but not when parsing or the request throws.
        /// </summary>
        private async void DoGBslcSuraT()
        {
            try
            {
                SuraDataMaxAya = 0;
                SuraDataWcnt = 0;
                SuraDataMinAya = 1;
                xOpX = 20;
                // Empty or non-numeric text throws here, and the method exits silently through the
                // catch before any request is made.
                intA = Convert.ToInt32(EntGBslcSuraT.Text);

                // Only xOpX and intA are set by this method; intB to intE and the string and date
                // fields keep whatever values the previous request left in them.
                string uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString()
                        + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString()
                        + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                        + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                IsBusy = true;

                var res = await httpClient.GetStringAsync(uri);
                IsBusy = false;
                // Any of the three empty forms, including an empty JSON list, skips parsing, so
                // the aya text and GBSuraTW keep their earlier values.
                if (res == null || res == "" || res == "[]")
                {
                    IsBusy = false;
                }
                else
                {
                    // Only the first row of the reply is read; any further rows are ignored.
                    var prod_WW = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(res);
                    // max aya in sura 
                    SuraDataMaxAya = Convert.ToInt32(prod_WW[0].INTX_C);
                    // count word in aya
                    SuraDataWcnt = Convert.ToInt32(prod_WW[0].INTX_D);

                    SuraDataMinAya = 1;

                    // The To-aya is filled with the sura's last aya, so a max of 7 shows "7".
                    GBentSuraTAya.Text = SuraDataMaxAya.ToString();

                    GBSuraTW = SuraDataWcnt;

                }

                GetWOxRbyTGB();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Calling Focus on the picker opens its selection list, letting the button act as the
        /// picker's trigger.
        /// </summary>
        private void btnGBslcSuraF_Clicked(object sender, EventArgs e)
        {
            GBslcSuraF.Focus();
        }


        private void ImgGBentSuraFW_Clicked(object sender, EventArgs e)
        {
            // Code 3 tells ItemsListViewAyaW_ItemSelected to write the picked word into
            // GBentSuraFW and recompute with GetWOxRbyFGB.
            ImgtSuraFW = 3;
            // The shared fields are set before GetImgAyaWordS is called: operation code 246, with
            // the sura in intA and the aya in intB.
            xOpX = 246;
            // Convert.ToInt16 throws on empty or non-numeric text; the handler then returns
            // without opening the picker.
            try
            {
                intA = Convert.ToInt16(EntGBslcSuraF.Text);
                intB = Convert.ToInt16(GBentSuraFAya.Text);
            }
            catch (Exception)
            {
                return;
            }

            GetImgAyaWordS();
        }
        /// <summary>
        /// Pressing return in the GB From-word entry recomputes the GB From position from the
        /// current entries.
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

        /// <summary>
        /// On Android, losing focus also recomputes; on other platforms the Completed handler is
        /// the only trigger.
        /// </summary>
        [Obsolete]
        private void GBentSuraFW_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {

                if (Device.OS == TargetPlatform.Android)
                {
                    GetWOxRbyFGB();
                }
            }
            catch (Exception)
            {  
            }
        }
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
                if (Device.OS == TargetPlatform.Android)
                {
                    GetWOxRbyFGB();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Android-only copy of EntGBslcSuraF_Completed, run when the sura entry loses focus.
        /// </summary>
        [Obsolete]
        private void EntGBslcSuraF_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.Android)  // sura 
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
        /// A new From-sura resets the From position to aya 1 and word 1 before recomputing, then
        /// syncs the picker. The picker is zero-based, so sura 3 selects index 2.
        /// </summary>
        private void EntGBslcSuraF_Completed(object sender, EventArgs e)
        {
            try
            {
                GBentSuraFAya.Text = "1";
                GBSuraFW = 1;
                GetWOxRbyFGB();

                // IsSavedGBF is true only around the SelectedIndex assignment, so any code that
                // reacts to that picker change during the assignment sees it set.
                IsSavedGBF = true;

                GBslcSuraF.SelectedIndex = Convert.ToInt16(EntGBslcSuraF.Text) - 1;

                IsSavedGBF = false;
            }
            catch (Exception)
            { 
            }

        }

        /// <summary>
        /// Opens the GA From-sura picker by focusing it.
        /// </summary>
        private void btnGAslcSuraF_Clicked(object sender, EventArgs e)
        {

            GAslcSuraF.Focus();
        }

        /// <summary>
        /// Code 1 routes the word later picked in the list back into GAentSuraFW.
        /// </summary>
        private void ImgGAentSuraFW_Clicked(object sender, EventArgs e)
        {
            ImgtSuraFW = 1;

            xOpX = 246;
            // Unreadable sura or aya text ends the handler here, so the word list is never
            // requested.
            try
            {
                intA = Convert.ToInt16(EntGAslcSuraF.Text);
                intB = Convert.ToInt16(GAentSuraFAya.Text);
            }
            catch (Exception)
            {
                return;
            }

            GetImgAyaWordS();
        }
        /// <summary>
        /// Losing focus on the GA From-word entry recomputes only on Android.
        /// </summary>
        [Obsolete]
        private void GAentSuraFW_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.Android)
                {

                    GetWOxRbyFGA();
                }
            }
            catch (Exception)
            { 
            }
        }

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
        private void GAentSuraFAya_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.Android)
                {
                    GetWOxRbyFGA();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Pressing return in the GA From-aya entry recomputes the GA From position.
        /// </summary>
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
        private void EntGAslcSuraF_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.Android)      // sura 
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
        /// Group GA counterpart of EntGBslcSuraF_Completed: it resets aya and word to 1,
        /// recomputes, then moves the GA picker to the sura minus one while IsSavedGAF is raised.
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

        private void btnGAslcSuraT_Clicked(object sender, EventArgs e)
        {

            GAslcSuraT.Focus();
        }

        private void ImgGAentSuraTW_Clicked(object sender, EventArgs e)
        {
            // Code 2 routes the picked word back into GAentSuraTW.
            ImgtSuraFW = 2;

            xOpX = 246;
            try
            {
                intA = Convert.ToInt16(EntGAslcSuraT.Text);
                intB = Convert.ToInt16(GAentSuraTAya.Text);
            }
            catch (Exception)
            {
                return;
            }

            GetImgAyaWordS();
        }
        [Obsolete]
        private void GAentSuraTW_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                // An empty To-word entry is ignored, so clearing the field does not trigger a
                // recompute.
                if (GAentSuraTW.Text.Length > 0)
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        GetWOxRbyTGA();
                    }
                }
            }
            catch (Exception)
            { 
            }
        }

        private void GAentSuraTW_Completed(object sender, EventArgs e)
        {
            try
            {
                if (GAentSuraTW.Text.Length > 0)
                { 
                        GetWOxRbyTGA();
                    }
                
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
                // GAsuraTaya is not awaited, so this handler returns before the request finishes;
                // GAsuraTaya catches its own errors.
                if (GAentSuraTAya.Text.Length > 0)
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        GAsuraTaya();
                    }
                }
            }
            catch (Exception)
            { 
            }
        }

        private void GAentSuraTAya_Completed(object sender, EventArgs e)
        {
            try
            {
                if (GAentSuraTAya.Text.Length > 0)
                {
                    GAsuraTaya();
                }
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
                // A null Text throws at Length and is swallowed by the catch, so nothing runs.
                if (EntGAslcSuraT.Text.Length > 0 || EntGAslcSuraT.Text != "" || EntGAslcSuraT.Text != null)
                {
                    if (Device.OS == TargetPlatform.Android)      // sura 
                    {
                        // DoGAslcSuraT is async void, so it runs only up to its first await and
                        // then returns. The picker index is therefore set while the request is
                        // still pending.
                        DoGAslcSuraT();

                        IsSavedGAT = true;

                        GAslcSuraT.SelectedIndex = Convert.ToInt16(EntGAslcSuraT.Text) - 1;

                        IsSavedGAT = false;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void EntGAslcSuraT_Completed(object sender, EventArgs e)
        {
            try
            {
                if (EntGAslcSuraT.Text.Length > 0)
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
        /// Group GA counterpart of DoGBslcSuraT. It writes the max aya into GAentSuraTAya and the
        /// word count into GASuraTW, then calls GetWOxRbyTGA.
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

                string uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString()
                        + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString()
                        + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                        + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                IsBusy = true;
                var res = await httpClient.GetStringAsync(uri);
                IsBusy = false;
                if (res == null || res == "" || res == "[]")
                {
                    IsBusy = false;
                }
                else
                {
                    var prod_WW = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(res);
                    // max aya in sura 
                    SuraDataMaxAya = Convert.ToInt32(prod_WW[0].INTX_C);
                    // count word in aya
                    SuraDataWcnt = Convert.ToInt32(prod_WW[0].INTX_D);

                    SuraDataMinAya = 1;

                    GAentSuraTAya.Text = SuraDataMaxAya.ToString();

                    GASuraTW = SuraDataWcnt;

                }

                GetWOxRbyTGA();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Sends the sura and aya with operation code 19, and stores the first row's INTX_A in
        /// GASuraTW as that aya's word count. GetWOxRbyTGA runs afterwards unless something throws.
        /// An empty sura text skips the request but still recomputes.
        /// </summary>
        private async Task GAsuraTaya()
        {
            try
            {
                if (EntGAslcSuraT.Text != "")
                {
                    xOpX = 19;
                    intA = Convert.ToInt32(EntGAslcSuraT.Text);
                    // Both entries are parsed before the request, so a non-numeric aya ends in the
                    // catch and no recompute happens.
                    intB = Convert.ToInt32(GAentSuraTAya.Text);

                    string uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString()
                        + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/"
                        + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                        + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                    IsBusy = true;
                    var res = await httpClient.GetStringAsync(uri);
                    IsBusy = false;
                    if (res == null || res == "" || res == "[]")
                    {
                        IsBusy = false;
                    }
                    else
                    {
                        var prod_WW = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(res);

                        SuraDataWcnt = Convert.ToInt32(prod_WW[0].INTX_A);

                        GASuraTW = SuraDataWcnt;
                    }
                }
                GetWOxRbyTGA();

            }
            catch (Exception)
            {
                // Clears the busy flag, since the throw may have come after IsBusy was set.
                IsBusy = false;
            }
        }

        private void btnGBslcSuraT_Clicked(object sender, EventArgs e)
        {
            GBslcSuraT.Focus();
        }

        /// <summary>
        /// Writes the selected row's INTX_B, the word number, into the entry named by ImgtSuraFW: 1
        /// is GA From, 2 is GA To, 3 is GB From and 4 is GB To. Any other code just closes the
        /// list. A null selection returns early and leaves the list open.
        /// </summary>
        private void ItemsListViewAyaW_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as sp_MobApp_ABC_Get;

            if (item == null)
                return;

            if (ImgtSuraFW == 1)
            {
                GAentSuraFW.Text = item.INTX_B.ToString();
                GetWOxRbyFGA();
            }
            else if (ImgtSuraFW == 2)
            {
                GAentSuraTW.Text = item.INTX_B.ToString();

                GetWOxRbyTGA();
            }

            else if (ImgtSuraFW == 3)
            {
                GBentSuraFW.Text = item.INTX_B.ToString();
                GetWOxRbyFGB();
            }
            else if (ImgtSuraFW == 4)
            {
                GBentSuraTW.Text = item.INTX_B.ToString();
                GetWOxRbyTGB();
            }

            // The list is hidden after every non-null selection, whichever entry received the
            // word.
            ShwListAyaW = false;
        }

        /// <summary>
        /// Pulses the back button to double size and back, about 300 ms in total, before hiding the
        /// aya-word list.
        /// </summary>
        private async void ShwListAyaWback_Clicked(object sender, EventArgs e)
        {
            await ShwListAyaWback.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ShwListAyaWback.ScaleTo(1, 100, Easing.CubicIn);
            ShwListAyaW = false;
        }

        /// <summary>
        /// Same pulse as the aya-word back button, but it hides the found-words list.
        /// </summary>
        private async void ShwListWFndback_Clicked(object sender, EventArgs e)
        {
            await ShwListWFndback.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ShwListWFndback.ScaleTo(1, 100, Easing.CubicIn);
            ShwListWFnd = false;
        }

        /// <summary>
        /// Posts each checked row of the found-words list to the backend, one request per row, then
        /// reloads list A or list B from the server.
        /// </summary>
        private async void btnSndOk_Clicked(object sender, EventArgs e)
        {
            await btnSndOk.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await btnSndOk.ScaleTo(1, 100, Easing.CubicIn);

            SldrVm = 0;
            // Serializing ItemsSource and deserializing it as List<sp_MobApp_ABC_Get> turns
            // whatever collection the list shows into a typed list. A null ItemsSource becomes
            // "null", then null, which triggers the alert.
            var jx = JsonConvert.SerializeObject(ItemsListViewWFnd.ItemsSource);
            var prodWWJJ = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(jx);

            if (prodWWJJ == null)
            {
                await DisplayAlert("تنبيه",
                    "لم يتم ايجاد بيانات", "موافق");
                return;
            }

            try
            {
                foreach (var who in prodWWJJ)
                {

                    // ListCNT drops once for every row, checked or not. With three rows of which
                    // two are checked, ListCNT falls by 3 and SldrVm rises to 2.
                    ListCNT -= 1;

                    // Only rows whose poll_a_b1 check is true are posted; unchecked rows only
                    // affect ListCNT.
                    if (who.poll_a_b1 == true)
                    {
                        SldrVm += 1;

                        entFindA.Text = "";
                        entFindB.Text = "";

                        // Each row has its own try block, so one failed post does not stop the
                        // remaining rows.
                        try
                        {
                            // Per row, only xOpX, intA, intB, intC and strA change; the other path
                            // segments keep earlier values. This SET path puts anaStep third,
                            // whereas the GET paths put it last.
                            xOpX = 13;
                            // AC NO
                            intA = Settings.svSYS_AccNo;
                            // LIST ROW NO
                            intB = SrchFilNo;
                            // FILE A/B
                            intC = FileAB;
                            // VARIBLE
                            strA = who.STRX_A; 

                            string uri = App.AzureBackendUrl + "/api/SpQuraanABCSET/"
                                            + App.SchoXno.ToString() + "/" + xOpX.ToString()
                                            + "/" + anaStep.ToString()
                                            + "/" + intA.ToString()
                                            + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString()
                                            + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString()
                                            + "/" + strA 
                                            + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                                            + "/" + strF + "/" + strG + "/" + strNotX
                                            + "/" + datA + "/" + datB;

                            IsBusy = true;

                           var resps  = await httpClient.GetStringAsync(uri);
                            IsBusy = false;
                            // The reply is parsed as an integer and the value is not kept. A
                            // non-numeric reply throws into the catch, which clears IsBusy.
                            Convert.ToInt32(resps);


                        }
                        catch (Exception)
                        {
                            IsBusy = false;

                        }
                    }
                }
                // The counter returns to 0 once every row has been handled.
                SldrVm = 0;
                ShwListWFnd = false;

                // The reload uses code 36 for the same account, list row and file. strA still
                // holds the last checked row's STRX_A, or its earlier value if no row was checked.
                xOpX = 36;
                intA = Settings.svSYS_AccNo;
                intB = SrchFilNo;
                intC = FileAB;
                // FileAB 1 reloads list A and 2 reloads list B; any other value reloads nothing
                // after the posts.
                if (FileAB == 1)
                {
                                        // update the list again  
                        ItemsListViewA.ItemsSource = null;

                        
                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" 
                                    + xOpX.ToString() + "/" + intA.ToString() + "/" 
                                    + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" 
                                    + intE.ToString() + "/" + strA 
                                    + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                                    + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                    IsBusy = true;

                    var resps = await httpClient.GetStringAsync(uri);
                    IsBusy = false;
                    // The raw reply is stored before the empty check, so an empty reply still
                    // replaces ListViewAStreem and list A stays cleared.
                    ListViewAStreem = resps; //  get the all streem again
                    if (resps == null || resps == "" || resps == "[]")
                    {
                        

                        await DisplayAlert("خطأ",
                            " البيانات غير متوفرة لعنصر البحث ", "ok");
                        return;
                    }
                    else
                    {
                        var resultsList = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewAStreem);

                        // Rows are shown sorted by STRX_A, and the count label wraps the row
                        // total, so 5 rows give " ( 5 )".
                        ItemsListViewA.ItemsSource = resultsList.OrderBy(x => x.STRX_A).ToList();
                        SrchCntFindA = " ( " + resultsList.Count().ToString() + " )";
                    }
                    return;
                }

                else if (FileAB == 2)
                {
                                        // update the list again  
                    ItemsListViewB.ItemsSource = null;

                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" 
                                    + xOpX.ToString() + "/" + intA.ToString() + "/" 
                                    + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" 
                                    + intE.ToString() + "/" + strA 
                                    + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                                    + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                    IsBusy = true;

                    var resps = await httpClient.GetStringAsync(uri);
                    IsBusy = false;
                    // As for list A, the raw reply replaces ListViewBStreem even when it is empty.
                    ListViewBStreem = resps; //  get the all streem again
                    if (resps == null || resps == "" || resps == "[]")
                    {

                        await DisplayAlert("خطأ",
                            " البيانات غير متوفرة لعنصر البحث ", "ok");
                        return;
                    }
                    else
                    {
                        var resultsList = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewBStreem);

                        // Same sorting and count label as list A, written to SrchCntFindB.
                        ItemsListViewB.ItemsSource = resultsList.OrderBy(x => x.STRX_A).ToList();
                        SrchCntFindB = " ( " + resultsList.Count().ToString() + " )";
                    }
                }
            }

            catch (Exception)
            {
            }
        }
    }
}
