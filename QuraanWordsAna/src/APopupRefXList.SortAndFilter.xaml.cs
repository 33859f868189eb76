/*
 * Rebuilds the page's list from the JSON list stored in Settings.svDF_ABC_R_Streem, sorting or
 * filtering it by the mode index kept in EntslcAZtyp.Text. Picker handlers copy their selection
 * into EntslcAZtyp, EntslcSuraID, EntChngTyp or opN and then call AZOrdRun, which reads those
 * values, so each value must be stored before the call. AZOrdRun also switches the ShwSuraID,
 * ShwSpW and ShwChngTyp flags and writes the row count to LstCntX. Swipe handlers open a row's
 * link in the browser or push Op_page_1 modally.
 */
using Newtonsoft.Json;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuraanWordsAna.Views
{
    public partial class APopupRefXList : ContentPage
    {
        public async void AZOrdRun()//ترتيب ابجديا
        {
            try
            {

                // The list is emptied first, so if deserializing or a number conversion below
                // throws, it stays empty because the catch swallows the error.
                ItemsListView.ItemsSource = null;
                await Task.Delay(300);

                // All three flags are cleared so that only the branch taken below turns its own
                // one on.
                ShwSuraID = false;
                ShwSpW = false;
                ShwChngTyp = false;

                LstCntX = "";
                //ترتيب حسب العبثي الإبتداء كما هو .. بدون تغيير
                if (EntslcAZtyp.Text == "0")
                {
                    // Mode 0 shows every row, ordered by INTX_A then INTX_B, and the count is the
                    // full list size.
                    List<sp_MobApp_ABC_Get> hdpl3_m = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_R_Streem);
                    this.ItemsListView.ItemsSource = hdpl3_m.OrderBy(x => x.INTX_A).ThenBy(x => x.INTX_B).ToList();
                    this.LstCntX = "( " + hdpl3_m.Count().ToString() + " )";
                }
                else if (EntslcAZtyp.Text == "1")
                {
                    List<sp_MobApp_ABC_Get> hdps3_m = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_R_Streem);
                    // Mode 1 puts the largest datXA values first, with ties broken by INTX_A and
                    // then INTX_C.
                    this.ItemsListView.ItemsSource = hdps3_m.OrderByDescending(x => x.datXA).ThenBy(x => x.INTX_A).ThenBy(x => x.INTX_C).ToList();
                    LstCntX = "( " + hdps3_m.Count().ToString() + " )";
                }
                else if (EntslcAZtyp.Text == "2")
                {
                    ShwSuraID = true;
                    List<sp_MobApp_ABC_Get> srac_m = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_R_Streem);
                    // Mode 2 keeps rows whose INTX_F equals the number in EntslcSuraID; text that
                    // is not a number throws and leaves the list empty.
                    this.ItemsListView.ItemsSource = srac_m.Where(x => x.INTX_F == Convert.ToInt32(this.EntslcSuraID.Text)).OrderBy(x => x.INTX_A).ThenBy(x => x.INTX_C).ToList();
                    // The count repeats the same filter on the full list, so it matches the rows
                    // shown.
                    LstCntX = "( " + srac_m.Where(x => x.INTX_F == Convert.ToInt32(this.EntslcSuraID.Text)).Count().ToString() + " )";
                }
                else if (EntslcAZtyp.Text == "3")
                {
                    ShwSpW = true;
                    List<sp_MobApp_ABC_Get> spwc_m = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_R_Streem);
                    // Mode 3 compares STRX_A with opN, which slcOpra_SelectedIndexChanged sets.
                    this.ItemsListView.ItemsSource = spwc_m.Where(x => x.STRX_A == this.opN).OrderBy(x => x.INTX_A).ThenBy(x => x.INTX_C).ToList();
                    LstCntX = "( " + spwc_m.Where(x => x.STRX_A == this.opN).Count().ToString() + " )";
                }
                else if (EntslcAZtyp.Text == "4")
                {
                    ShwChngTyp = true;
                    List<sp_MobApp_ABC_Get> chngTypc_m = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_R_Streem);
                    // Mode 4 filters INTX_H by the number that slChngTyp_SelectedIndexChanged
                    // writes to EntChngTyp.
                    this.ItemsListView.ItemsSource = chngTypc_m.Where(x => x.INTX_H == Convert.ToInt32(this.EntChngTyp.Text)).OrderBy(x => x.INTX_A).ThenBy(x => x.INTX_C).ToList();
                    LstCntX = "( " + chngTypc_m.Where(x => x.INTX_H == Convert.ToInt32(this.EntChngTyp.Text)).Count().ToString() + " )";
                }
            }
            catch (Exception) { }
        }

        private void slcAZtyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // With no selection, SelectedIndex is -1, and "-1" matches no branch in AZOrdRun,
                // so the list stays cleared.
                this.EntslcAZtyp.Text = slcAZtyp.SelectedIndex.ToString();

                LstCntX = "";
                // AZOrdRun is async void and is not awaited, so its errors never reach this catch;
                // it has its own.
                AZOrdRun();
            }
            catch (Exception) { }
        }

        private void slChngTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // If the item is not an sp_MobApp_ABC_Get, the cast gives null, reading INTX_A
                // throws, and the list is not rebuilt.
                var stinf_lst = slChngTyp.SelectedItem as sp_MobApp_ABC_Get;
                this.EntChngTyp.Text = stinf_lst.INTX_A.ToString();
                AZOrdRun();
            }
            catch (Exception) { }
        }

        private void slcSuraID_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var stinf_suract = slcSuraID.SelectedItem as sp_MobApp_ABC_Get;
                this.EntslcSuraID.Text = stinf_suract.INTX_A.ToString();
                AZOrdRun();
            }
            catch (Exception) { }
        }


        private async void GoToLink_Invoked(System.Object sender, System.EventArgs e)
        {
            try
            {
                var stinf = (sender as SwipeItem).CommandParameter as sp_MobApp_ABC_Get;
                if (stinf == null) { return; }

                // Only INTX_I equal to 1 opens STRX_Q; any other value shows an alert instead.
                INTX_I = Convert.ToInt32(stinf.INTX_I);
                STRX_Q = stinf.STRX_Q;

                if (INTX_I == 1)
                {
                    await Browser.OpenAsync(STRX_Q, BrowserLaunchMode.SystemPreferred);
                }
                else
                {
                    await DisplayAlert("تنبيه", "لم يتم تحديد مصدر للإنتقال اليه", "موافق");
                }
            }
            catch (Exception) { }
        }

        private async void GoOp1_Invoked(object sender, EventArgs e)
        {
            try
            {
                var stinf = (sender as SwipeItem).CommandParameter as sp_MobApp_ABC_Get;
                if (stinf == null) { return; }
                await Navigation.PushModalAsync(new Op_page_1(Convert.ToInt32(stinf.INTX_A)));
            }
            catch (Exception) { }
        }

        private void slcOpra_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                IsBusy = true;
                // A SelectedIndex of -1 makes the indexer throw, and the catch then resets IsBusy.
                var SeliPersI = slcOpra.ItemsSource[slcOpra.SelectedIndex] as sp_MobApp_ABC_Get;
                opN = SeliPersI.STRX_A.ToString();
                AZOrdRun();
                // AZOrdRun returns at its first await, so IsBusy goes false before the list is
                // filled.
                IsBusy = false;
            }
            catch (Exception) { IsBusy = false; }
        }

        private async void ImgSlcAZtyp4Scp_Clicked(object sender, EventArgs e)
        {
            // The image grows to twice its size and shrinks back, then focus moves to slcAZtyp so
            // the mode picker opens.
            await ImgSlcAZtyp4Scp.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(50);
            await ImgSlcAZtyp4Scp.ScaleTo(1, 100, Easing.CubicIn);
            slcAZtyp.Focus();
        }
    }
}
