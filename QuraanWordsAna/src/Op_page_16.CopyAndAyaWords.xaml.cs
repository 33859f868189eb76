/*
 * Builds a copyable text report of two word-search result lists and fills word-position entries by
 * looking up verses on a backend. Every backend call puts a set of page fields into one
 * fixed-order URL, so each handler sets its own fields first and leaves the rest as earlier calls
 * left them. The four image handlers record in ImgtSuraFW which entry started a lookup, then call
 * GetImgAyaWordS to show the verse's words. When a word is picked, ItemsListViewAyaW_ItemSelected
 * uses that marker to write the position into the right entry and call the matching lookup.
 * GetCopyShare reads both result lists and writes the assembled text to the clipboard.
 */
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_16 : ContentPage
    {
        /// <summary>
        /// Resolves the group B end word: the three entries are parsed as integers and sent with
        /// xOpX 29, and the first result row's INTX_A and STRX_A are kept. Parsing happens one
        /// field at a time, so text like "2", "abc" sets intA and then throws at intB, leaving intA
        /// changed. The exception lands in the catch with nothing requested.
        /// </summary>
        public async void GetWOxRbyTGB()
        {
            try
            {
                xOpX = 29;
                intA = Convert.ToInt32(EntGBslcSuraT.Text);
                intB = Convert.ToInt32(GBentSuraTAya.Text);
                intC = Convert.ToInt32(GBentSuraTW.Text);

                // Segment order is fixed, and fields this method does not set go out as last set
                // elsewhere. For example, sura 2, verse 255, word 3 gives
                // ".../api/SpAdABCGet/{SchoXno}/29/2/255/3/" followed by intD, intE, strA to strE,
                // datA, datB and anaStep.
                string strURL = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;

                IsBusy = true;
                string Res242 = await httpClient.GetStringAsync(strURL);
                IsBusy = false;
                // An empty JSON array is skipped, so reading element 0 below happens only when at
                // least one row came back.
                if (Res242 != null && Res242 != "" && Res242 != "[]")
                {
                    List<sp_MobApp_ABC_Get> spX_Streem = new List<sp_MobApp_ABC_Get>();

                    spX_Streem = Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Res242);
                    //Convert String To Int
                    TWOxRTGB = Convert.ToInt32(spX_Streem[0].INTX_A);
                    // The value is also saved to Settings, so it outlasts this page instance,
                    // while TWOxRTGB and TWOxRTGBWRD feed the group B range line of the copied
                    // report.
                    Settings.svSYS_TWOxRTGB = TWOxRTGB;
                    TWOxRTGBWRD = spX_Streem[0].STRX_A;

                    Get242DataB();
                }

            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }
        private void btnGAslcSuraF_Clicked(object sender, EventArgs e)
        {
            GAslcSuraF.Focus();
        }

        private void btnGAslcSuraT_Clicked(object sender, EventArgs e)
        {
            GAslcSuraT.Focus();
        }
        private void btnGBslcSuraT_Clicked(object sender, EventArgs e)
        {

            GBslcSuraT.Focus();
        }

        private void btnGBslcSuraF_Clicked(object sender, EventArgs e)
        {

            GBslcSuraF.Focus();
        }
        private async void btnCpy_Clicked(object sender, EventArgs e)
        {
            // The grow-pause-shrink animation is awaited step by step, so the copy starts about
            // 300 ms after the tap.
            await btnCpy.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await btnCpy.ScaleTo(1, 100, Easing.CubicIn);
            ShareNotCpy = false;
            await GetCopyShare();
        }

        private async Task GetCopyShare()
        {
            try
            {
                // When the two checkboxes differ, the user is asked to confirm. Accepting the
                // alert aborts the copy so the options can be aligned, and declining continues
                // with mixed options.
                if (ChkA.IsChecked != ChkB.IsChecked)
                {

                    if (await DisplayAlert("تنبيه",
                    "اخترت خيارا مختلفا بتجميع الكلمات ( بدون تكرار ) للمجموعتين .. هل تريد اعادة التحديد وتوحيد الخيار للمجموعتين ..؟",
                    "نعم", "لا.. فأنا أعرف ما أقوم به"
                    ))
                    {
                        return;
                    }
                }
                // With either unique-words box checked, the detailed sura/verse layout is turned
                // off for this copy and stays off in the page field afterward.
                if (ChkA.IsChecked || ChkB.IsChecked) ShwABList = false;
                
                string Res242Coxx = "";
                Settings.svDF_TMPcopyStreem = "";

                Settings.svDF_TMPcopyStreem = Settings.svSYS_SchoNam + Environment.NewLine 
                    + " ----- <( " + Settings.svSYS_CurAnaStepNam + " )> ----- " 
                    + Environment.NewLine + Settings.svSYS_SchoNem + Environment.NewLine
                    + " -------------- "
                    + Environment.NewLine + SrchFilNam + Environment.NewLine
                    + " -------------- " 
                    + Environment.NewLine + Environment.NewLine;

                // Holds the extra note line that is added only when ChkA is checked. It is reused
                // for group B below.
                string BNoSerch = "";
                if (!ChkA.IsChecked)
                { BNoSerch = "";}
                else if(ChkA.IsChecked) { BNoSerch = " =< تجميع الكلمات بدون تكرار >= " + Environment.NewLine + Environment.NewLine; }
                Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + 
                 " ===== مجموعة أ ===== " + Environment.NewLine + BNoSerch
                    + " بحث عن <( " + entFindA.Text
                    + " )> " + Environment.NewLine
                    + " من سورة ( " + LblGAslcSuraF.Text
                    + " ) اية ( " + GAentSuraFAya.Text + " ) - كلمة  ( " + FWOxRFGAWRD 
                    + " ) = " + GAentSuraFW.Text + Environment.NewLine
                    + "  الى سورة ( " + LblGAslcSuraT.Text
                    + " ) اية ( " + GAentSuraTAya.Text + " ) - كلمة  ( " + TWOxRTGAWRD 
                    + " ) = " + GAentSuraTW.Text + Environment.NewLine
                    + " -------------- " + Environment.NewLine ;

                CpylistCntJ = 0;
                // Round-tripping ItemsSource through JSON turns any bound collection into a typed
                // list. If ItemsSource is null, this gives a null list, Count throws, and the
                // outer catch shows the copy-failed alert.
                string valueStr = Newtonsoft.Json.JsonConvert.SerializeObject(ItemsListViewA.ItemsSource);
                List<sp_MobApp_ABC_Get> list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(valueStr);
                // CpylistCntJ starts at the item count and counts down as rows are added. It is
                // set back to 0 once both groups are done.
                CpylistCntJ = list.Count();
                // The column header must match the row layout chosen in the loop below. It uses
                // three columns when ShwABList is set, and otherwise one of two single-number
                // headers depending on ChkA.
                if (ShwABList)
                {
                    Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + " الكلمة ||"
                       + " السورة | الاية | م" +
                       Environment.NewLine + " -----  ----- ----- " + Environment.NewLine;

                }
                else if (!ChkA.IsChecked)
                {

                    Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + " الكلمة ||"
                       + "        م" +
                       Environment.NewLine + " -----  ----- ----- " + Environment.NewLine;
                }
                else
                {

                    Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + " الكلمة ||"
                       + "        تكرار" +
                       Environment.NewLine + " -----  ----- ----- " + Environment.NewLine;
                }

                IsBusy = true;
                try
                {
                    foreach (var item in list)
                    {
                        CpylistCntJ -= 1;
                        string strX, strXC, strXD;
                        strX = ""; strXC = ""; strXD = "";
                        // Detailed rows print INTX_B, INTX_C and INTX_D, while other rows pad the
                        // first two columns with spaces and print only INTX_D.
                        if (ShwABList)
                        {
                            strX = item.INTX_B.ToString() + "   |  ";
                            strXC = item.INTX_C.ToString() + "   |  ";
                            strXD = item.INTX_D.ToString() ?? "";
                        }
                        else
                        {
                            strX = "       ";
                            strXC = "       ";
                            strXD = item.INTX_D.ToString() + " ";
                        }

                        // Example: STRX_A "word", INTX_B 2, INTX_C 255, INTX_D 7 gives "word ||  2
                        // |  255   |  7   |". The extra newline added next leaves a blank line
                        // between rows.
                        Res242Coxx = item.STRX_A + " ||  " + strX + strXC + strXD + "   |" + Environment.NewLine;
                        Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + Res242Coxx 
                            + Environment.NewLine;
                        // Yields for about 5 ms per row so the UI can keep updating. For example,
                        // 200 rows add roughly a second.
                        await Task.Delay(5);
                    }
                }
                catch (Exception)
                {
                    await DisplayAlert("خطأ", "  لم يتم النسخ", "ok");
                    return;

                }
                // The group total comes from SrchCntFindA, not from the number of rows just
                // copied.
                Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + " --- اجمـــ<(( " + SrchCntFindA + " ))> ــالي ---- " + Environment.NewLine + Environment.NewLine;
                BNoSerch = "";
                if (!ChkB.IsChecked)
                { BNoSerch = ""; }
                else if (ChkB.IsChecked) { BNoSerch = " =< تجميع الكلمات بدون تكرار >= " + Environment.NewLine + Environment.NewLine; }

                // Group B repeats the group A steps using ChkB, ItemsListViewB, SrchCntFindB and
                // the B range fields.
                Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + 
                    " ===== مجموعة ب ====" + Environment.NewLine
                    + BNoSerch
                    + " بحث عن <( " + entFindB.Text
                    + " )> " + Environment.NewLine
                    + " من سورة ( " + LblGBslcSuraF.Text
                    + " ) اية ( " + GBentSuraFAya.Text + " ) - كلمة  ( " + FWOxRFGBWRD
                    + " ) = " + GBentSuraFW.Text + Environment.NewLine
                    + "  الى سورة ( " + LblGBslcSuraT.Text
                    + " ) اية ( " + GBentSuraTAya.Text + " ) - كلمة  ( " + TWOxRTGBWRD
                    + " ) = " + GBentSuraTW.Text + Environment.NewLine
                    + " -------------- " + Environment.NewLine ;

                CpylistCntJ = 0;
                string valueStrX = Newtonsoft.Json.JsonConvert.SerializeObject(ItemsListViewB.ItemsSource);
                List<sp_MobApp_ABC_Get> listJ = Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(valueStrX);
                CpylistCntJ = listJ.Count();
                if (ShwABList)
                {
                    Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + " الكلمة ||"
                       + " السورة | الاية | م" +
                       Environment.NewLine + " -----  ----- ----- " + Environment.NewLine;

                }
                else if (!ChkB.IsChecked)
                {

                    Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + " الكلمة ||"
                       + "         م" +
                       Environment.NewLine + " -----  ----- ----- " + Environment.NewLine;
                }
                else
                {

                    Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + " الكلمة ||"
                       + "         تكرار" +
                       Environment.NewLine + " -----  ----- ----- " + Environment.NewLine;
                }
                IsBusy = true;
                try
                {
                    foreach (var item in listJ)
                    {
                        CpylistCntJ -= 1;
                        string strX, strXC, strXD;
                        strX = ""; strXC = ""; strXD = "";
                        if (ShwABList)
                        {
                           strX = item.INTX_B.ToString() + "   |  ";
                           strXC = item.INTX_C.ToString()+ "   |  ";
                           strXD = item.INTX_D.ToString() ?? "";
                        }
                        else
                        {
                            strX = "       ";
                            strXC = "       ";
                            strXD = item.INTX_D.ToString() + " ";
                        }

                        Res242Coxx = item.STRX_A + " ||  " + strX + strXC + strXD + "   |" + Environment.NewLine;
                        Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + Res242Coxx
                            + Environment.NewLine;
                        await Task.Delay(5);
                    }
                }
                catch (Exception)
                {
                    await DisplayAlert("خطأ", "  لم يتم النسخ", "ok");
                    return;

                }
                Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem +
                      " --- اجمـــ<(( " + SrchCntFindB + " ))> ــالي ---- " + Environment.NewLine 
                      + Environment.NewLine;
                CpylistCntJ = 0;


                // The whole report goes to the clipboard in one call, only after both groups have
                // been built without error.
                await Clipboard.SetTextAsync(Settings.svDF_TMPcopyStreem);

                // The optional preview shows the exact clipboard text inside an alert before the
                // snackbar appears.
                if (Settings.svSYS_ShwCpyB4Cpy)
                {
                    await DisplayAlert("عرض ما تم نسخه" + Environment.NewLine, Settings.svDF_TMPcopyStreem, "موافق");
                }
                // A snackbar failure is ignored, because the text is already on the clipboard at
                // this point.
                try
                {
                    var options = new SnackBarOptions
                    {
                        MessageOptions = new MessageOptions
                        {
                            Foreground = Color.White,
                            Padding = new Thickness(10),
                            Message = "تم النسخ الى ذاكرة الجهاز ",
                        },
                        BackgroundColor = Color.Silver,
                        Duration = TimeSpan.FromSeconds(2),
                        Actions = new List<SnackBarActionOptions>
                    {
                        new SnackBarActionOptions
                        {
                            // The snackbar action has empty text and, when triggered, repeats the
                            // confirmation as an alert.
                            Action = () => DisplayAlert("تنبيه", "تم النسخ الى ذاكرة الجهاز ", "موافق"),
                            Text = "",
                            ForegroundColor = Color.Brown
                        }
                    }
                    };
                    await this.DisplaySnackBarAsync(options);
                }
                catch (Exception)
                {

                }
                IsBusy = false;
            }
            catch (Exception)
            {
                IsBusy = false;
                await DisplayAlert("خطأ", "  لم يتم النسخ", "موافق");
                return;

            }
        }
        /// <summary>
        /// Requests the word list of the verse chosen by the calling image handler, which set xOpX,
        /// intA and intB just before. It then shows the list in ItemsListViewAyaW sorted by INTX_A.
        /// </summary>
        async void GetImgAyaWordS()
        {
            try
            {
                string strURL = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                IsBusy = true;
                string Res242 = await httpClient.GetStringAsync(strURL);
                // The raw response is kept in Res246Streem and parsed from there.
                Res246Streem = Res242;
                IsBusy = false;
                // Clearing ItemsSource first means that if parsing fails, the old verse's words
                // are not left on screen.
                ItemsListViewAyaW.ItemsSource = null;
                List<sp_MobApp_ABC_Get> spX_Streem = new List<sp_MobApp_ABC_Get>();
                spX_Streem = Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Res246Streem);
                ItemsListViewAyaW.ItemsSource = spX_Streem.OrderBy(x => x.INTX_A).ToList();
                ShwListAyaW = true;

            }
            catch (Exception ex)
            {
                IsBusy = false;
                // The alert text includes the full exception, so network and parse errors both
                // show up here.
                await DisplayAlert("خطأ  ", " لم تحدد الاية " + ex, "ok");

            }
        }
        private void ImgGAentSuraFW_Clicked(object sender, EventArgs e)
        {
            // Marker 1 means group A start; 2, 3 and 4 are group A end, group B start and group B
            // end. ItemsListViewAyaW_ItemSelected reads it to route the picked word.
            ImgtSuraFW = 1;
            // xOpX is set before parsing, so a failed parse still leaves it at 246 for the next
            // backend call.
            xOpX = 246;
            // Convert.ToInt16 throws on non-numeric or out-of-range text. The exception is caught
            // here and the verse list is not requested.
            try
            {
                intA = Convert.ToInt16(EntGAslcSuraF.Text);
                intB = Convert.ToInt16(GAentSuraFAya.Text);
            }
            catch (Exception) { return; }
            GetImgAyaWordS();
        }

        /// <summary>
        /// Same flow as the start-word handler, but reads group A's end sura and verse entries.
        /// </summary>
        private void ImgGAentSuraTW_Clicked(object sender, EventArgs e)
        {
            ImgtSuraFW = 2;
            xOpX = 246;
            try
            {
                intA = Convert.ToInt16(EntGAslcSuraT.Text);
                intB = Convert.ToInt16(GAentSuraTAya.Text);
            }
            catch (Exception) { return; }
            GetImgAyaWordS();
        }
        /// <summary>
        /// Same flow for group B's start sura and verse.
        /// </summary>
        private void ImgGBentSuraFW_Clicked(object sender, EventArgs e)
        {
            ImgtSuraFW = 3;
            xOpX = 246;
            try
            {
                intA = Convert.ToInt16(EntGBslcSuraF.Text);
                intB = Convert.ToInt16(GBentSuraFAya.Text);
            }
            catch (Exception) { return; }
            GetImgAyaWordS();
        }

        /// <summary>
        /// Same flow for group B's end sura and verse.
        /// </summary>
        private void ImgGBentSuraTW_Clicked(object sender, EventArgs e)
        {
            ImgtSuraFW = 4;
            xOpX = 246;
            try
            {
                intA = Convert.ToInt16(EntGBslcSuraT.Text);
                intB = Convert.ToInt16(GBentSuraTAya.Text);
            }
            catch (Exception) { return; }
            GetImgAyaWordS();
        }

        private void ItemsListViewAyaW_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // SelectedItem is null when the selection is cleared, and that event is ignored.
            var item = e.SelectedItem as sp_MobApp_ABC_Get;
            if (item == null)
                return;

            // The picked word's INTX_B becomes the word number in the entry chosen by the last
            // image tap, then the matching lookup runs. For example, marker 4 fills GBentSuraTW
            // and calls GetWOxRbyTGB.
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
            // The verse list is hidden after any non-null pick, even when ImgtSuraFW holds a value
            // outside 1 to 4.
            ShwListAyaW = false;

        }
        /// <summary>
        /// Hides the verse word list without changing any entry, after the same grow-and-shrink
        /// animation as the copy button.
        /// </summary>
        private async void ShwListAyaWback_Clicked(object sender, EventArgs e)
        {
            await ShwListAyaWback.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ShwListAyaWback.ScaleTo(1, 100, Easing.CubicIn);
            ShwListAyaW = false;
        }

        /// <summary>
        /// Every toggle of ChkA reruns Get242DataA. GetCopyShare reads the checkbox state again on
        /// its own for its note line and headers.
        /// </summary>
        private void ChkA_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            Get242DataA();
        }

        /// <summary>
        /// Every toggle of ChkB reruns Get242DataB, the same call GetWOxRbyTGB makes after a
        /// successful lookup.
        /// </summary>
        private void ChkB_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            Get242DataB();
        }
    }
}
