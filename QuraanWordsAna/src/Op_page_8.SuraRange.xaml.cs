/*
 * Keeps the start and end of a Sura/Aya range on the page in step, and turns each end into an
 * INTX_A value from the backend. Each end has a picker, a Sura number entry and an Aya entry.
 * Typing a Sura number N selects picker index N-1. The picker's change handler then copies the row
 * back into the entries and label and starts a lookup. GetIDxORDF and GetIDxORDT send operation
 * 261 with the Sura and Aya numbers through the page's shared request fields, and store the first
 * row's INTX_A in FIDxORD or TIDxORD.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Net.Http;
using System.Threading.Tasks;

using Newtonsoft.Json;

using QuraanWordsAna.Models;

namespace QuraanWordsAna.Views
{
    //=================================================================
    //=================================================================
    //=================================================================
    //=================================================================
    public partial class Op_page_8 : ContentPage
    {
        //--------------------------
        private async void EntGAslcSuraT_Completed(object sender, EventArgs e)
        {
            try
            {
                if (EntGAslcSuraT.Text.Length > 0)
                {
                    // Awaited, so this lookup with the previous verse ends before the picker
                    // change below starts the one for the new chapter's verse.
                    await GetIDxORDT();
                    // Typing 3 selects index 2, and the picker's change handler then fills the
                    // label and Aya entry and looks up the new row. A non-numeric entry throws
                    // here, and the empty catch swallows it.
                    GAslcSuraT.SelectedIndex = Convert.ToInt16(EntGAslcSuraT.Text) - 1;
                }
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
                // Only on iOS does losing focus run the lookup, so there the user need not press
                // return. Other platforms rely on the Completed handler.
                if (Device.OS == TargetPlatform.iOS)
                {
                    GetIDxORDF();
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
                GetIDxORDF();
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
                    // The Aya is reset to 1 before the lookup, so a new Sura is looked up from its
                    // first Aya. The picker change below sets 1 again and repeats the lookup for
                    // the selected row.
                    GAentSuraFAya.Text = "1";
                    GetIDxORDF();
                    GAslcSuraF.SelectedIndex = Convert.ToInt16(EntGAslcSuraF.Text) - 1;
                }
            }
            catch (Exception)
            {
            }
        }
        private void EntGAslcSuraF_Completed(object sender, EventArgs e)
        {
            try
            {
                // GetIDxORDF is not awaited here, so the picker change on the next line can start
                // its own lookup before this one ends.
                GAentSuraFAya.Text = "1";
                GetIDxORDF();
                GAslcSuraF.SelectedIndex = Convert.ToInt16(EntGAslcSuraF.Text) - 1;
            }
            catch (Exception)
            {
            }

        }

        private void btnGAslcSuraT_Clicked(object sender, EventArgs e)
        {
            // Focusing the picker brings up its item list, letting the button open the selection.
            GAslcSuraT.Focus();
        }

        //--------------------------
        public async Task GetIDxORDF()
        {
            try
            {
                // Both entries must hold a number other than 0. An empty field skips the lookup
                // without notice, while a non-numeric one makes Convert.ToInt32 throw and leads to
                // the error alert.
                if ((EntGAslcSuraF.Text != "") && (GAentSuraFAya.Text != "") && (EntGAslcSuraF.Text != "0") && (GAentSuraFAya.Text != "0"))
                {
                    // xOpX, intA and intB are page-wide request fields shared with other lookups,
                    // and they keep these values afterwards. For example, Sura 2, Aya 5 puts 2 and
                    // 5 into the fourth and fifth path segments after the API name.
                    xOpX = 261;
                    intA = Convert.ToInt32(EntGAslcSuraF.Text);
                    intB = Convert.ToInt32(GAentSuraFAya.Text);
                    var c = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                    IsBusy = true;
                    var cs = await httpClient.GetStringAsync(c);
                    IsBusy = false;
                    // An empty body or empty JSON array returns early and leaves FIDxORD at its
                    // previous value.
                    if ((cs == null) || (cs == "") || (cs == "[]"))
                    {
                        IsBusy = false;
                        return;
                    }
                    var cph = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(cs);
                    // Only the first returned row is used.
                    FIDxORD = Convert.ToInt32(cph[0].INTX_A);
                }
            }
            catch (Exception e)
            {
                // Clears the busy flag that the failed request may have left set before the alert
                // is shown.
                this.IsBusy = false;
                await DisplayAlert("err", " GetFIDxORD " + e, "ok");
            }
        }
        public async Task GetIDxORDT()
        {
            try
            {
                if ((EntGAslcSuraT.Text != "") && (GAentSuraTAya.Text != "") && (EntGAslcSuraT.Text != "0") && (GAentSuraTAya.Text != "0"))
                {
                    xOpX = 261;
                    intA = Convert.ToInt32(EntGAslcSuraT.Text);
                    intB = Convert.ToInt32(GAentSuraTAya.Text);
                    var c = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                    IsBusy = true;
                    var cs = await httpClient.GetStringAsync(c);
                    IsBusy = false;
                    // An empty reply falls through here, so TIDxORD keeps its previous value.
                    if ((cs != null) && (cs != "") && (cs != "[]"))
                    {
                        var cph = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(cs);
                        TIDxORD = Convert.ToInt32(cph[0].INTX_A);
                    }
                }
            }
            catch (Exception e)
            {
                this.IsBusy = false;
                await DisplayAlert("err", " GetTIDxORD " + e, "ok");
            }
        }
        private void GAentSuraTW_Completed(object sender, EventArgs e)
        {

        }

        private void GAentSuraTW_Unfocused(object sender, FocusEventArgs e)
        {

        }

        private void GAentSuraFW_Unfocused(object sender, FocusEventArgs e)
        {

        }

        private void GAentSuraFW_Completed(object sender, EventArgs e)
        {

        }

        //--------------------------
        private void GAslcSuraT_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected item is expected to be a sp_MobApp_ABC_Get row. A null or other item
            // leaves cph null and the next line throws, and this handler has no catch.
            sp_MobApp_ABC_Get cph = GAslcSuraT.SelectedItem as sp_MobApp_ABC_Get;
            EntGAslcSuraT.Text = cph.INTX_A.ToString();

            SuraDataID = Convert.ToInt32(cph.INTX_A);
            LblGAslcSuraT.Text = cph.STRX_A;
            // The end Aya defaults to the row's INTX_B, while the start side resets its Aya to 1.
            GAentSuraTAya.Text = cph.INTX_B.ToString();
            // Not awaited, so the handler returns at once. GetIDxORDT reports its own errors with
            // an alert.
            GetIDxORDT();
        }
        private void GAslcSuraF_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                sp_MobApp_ABC_Get cph = GAslcSuraF.SelectedItem as sp_MobApp_ABC_Get;
                EntGAslcSuraF.Text = cph.INTX_A.ToString();
                LblGAslcSuraF.Text = cph.STRX_A;
                GAentSuraFAya.Text = "1";
                GetIDxORDF();
            }
            catch (Exception ex)
            {
                this.IsBusy = false;
                // Not awaited; the alert shows the full exception text.
                DisplayAlert("err", " GAslcSuraF " + ex, "ok");
            }
        }
        //--------------------------
        private void ChKSpIDxORDbtw_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // Both check boxes write the same flag, so whichever box changed last decides
            // SpIDxORDbtw.
            if (ChKSpIDxORDbtw.IsChecked == true)
                SpIDxORDbtw = true;
            else
                SpIDxORDbtw = false;
        }
        private void ChKSpIDxORDbtwX_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (ChKSpIDxORDbtwX.IsChecked == true)
                SpIDxORDbtw = true;
            else
                SpIDxORDbtw = false;
        }
        //--------------------------

    }
    //=================================================================
}
