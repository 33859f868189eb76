/*
 * Walks through Quran words one position at a time, loads each word with its verse and this
 * account's last saved answers for the chosen category, and posts the seven answers back. Every
 * server call is an HTTP GET whose path is built from the page's shared fields (xOpX as the
 * operation code, intA to intG, strA to strG, datA, datB, anaStep), so each method sets the fields
 * it needs and sends the rest as earlier calls left them. GetWordData loads the word at CurWOxR
 * and then calls GetWordAnsrLast, which ticks the answer boxes while StopSlcBox is 0 so the box
 * handlers do not save. Next, previous, go-to and a successful Save clear the form, change CurWOxR
 * and reload, while the sura, aya and word entries use GetWOxRbyF to find a position for the go-to
 * button.
 */
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_13 : ContentPage
    {
        /// <summary>
        /// Finds a word position from the sura, aya and word numbers typed in (operation 29) and
        /// shows it in EntGTWNo for the go-to button; nothing else on the page changes. The request
        /// is sent only when all three entries are non-empty, so the handlers that call this after
        /// each entry do nothing until the last one is filled.
        /// </summary>
        public async void GetWOxRbyF()
        {
            try
            {
                if (EntSuraNo.Text != "" && EntAyaNo.Text != "" && EntWordNo.Text != "")
                {
                    xOpX = 29;
                    // Convert.ToInt32 throws on non-numeric text and the catch absorbs it. A null
                    // Text passes the empty-string check above and converts to 0.
                    intA = Convert.ToInt32(EntSuraNo.Text);//sura
                    intB = Convert.ToInt32(EntAyaNo.Text);//aya
                    intC = Convert.ToInt32(EntWordNo.Text);//word
                    // After the endpoint the path has fifteen segments: school, operation, intA to
                    // intE, strA to strE, datA, datB and anaStep. strA to strE hold whatever was
                    // last assigned to them, for example the escaped answers from a save.
                    string strWebX = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() +
                            "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                            + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE +
                            "/" + datA + "/" + datB + "/" + anaStep.ToString();
                    IsBusy = true;
                    string content = await httpClient.GetStringAsync(strWebX);
                    IsBusy = false;
                    // An empty reply or an empty JSON array means no match, and EntGTWNo keeps its
                    // old value.
                    if (content == null || content == "" || content == "[]")
                    {
                        IsBusy = false;
                        return;
                    }

                    List<sp_MobApp_ABC_Get> posts = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content);
                    // Only the first row is read. Its INTX_A is the position that
                    // btnGoToXW_Clicked later converts into CurWOxR.
                    EntGTWNo.Text = posts[0].INTX_A.ToString();
                }
            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Loads the answers this account last saved for the current word and category (operation
        /// 150) into the seven answer fields and ticks each box whose value is "1". StopSlcBox
        /// stays 0 for the whole load, so ticking ChkAnsr1 here does not start a save. It becomes 1
        /// at the end whether the request worked or failed.
        /// </summary>
        public async void GetWordAnsrLast()
        {
            StopSlcBox = 0;
            try
            {

                xOpX = 150;//last answer by char code
                intA = CurWOxR;
                intB = Settings.svSYS_AccNo;//acc number
                // intC is the category number that slcXtypX_SelectedIndexChanged writes into
                // EntslcXtypX. If that field is empty, this line throws and the load is skipped,
                // but StopSlcBox is still set back to 1.
                intC = Convert.ToInt32(EntslcXtypX.Text);
                string strWebX = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() +
                        "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                        + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE +
                        "/" + datA + "/" + datB + "/" + anaStep.ToString();

                // This method never resets IsBusy. GetWordData clears it as soon as this call
                // returns at the await below.
                IsBusy = true;
                string content = await httpClient.GetStringAsync(strWebX);

                List<sp_MobApp_ABC_Get> posts = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content);
                EntAnsr1.Text = posts[0].STRX_B;
                EntAnsr2.Text = posts[0].STRX_C;
                EntAnsr3.Text = posts[0].STRX_D;
                EntAnsr4.Text = posts[0].STRX_E;
                EntAnsr5.Text = posts[0].STRX_F;
                EntAnsr6.Text = posts[0].STRX_G;
                EntAnsr7.Text = posts[0].STRX_H;

                // The texts are set before the boxes are ticked. Each tick's handler writes "1"
                // again and, in single-answer mode, unticks the other boxes and empties their
                // fields. With STRX_B and STRX_D both "1", ChkAnsr3 unticks ChkAnsr1, so only the
                // later box stays ticked. Boxes whose value is not "1" are left as they are, and
                // next, previous, go-to and Save untick them before loading.
                if (posts[0].STRX_B == "1")
                {
                    ChkAnsr1.IsChecked = true;
                }
                if (posts[0].STRX_C == "1")
                {
                    ChkAnsr2.IsChecked = true;
                }
                if (posts[0].STRX_D == "1")
                {
                    ChkAnsr3.IsChecked = true;
                }
                if (posts[0].STRX_E == "1")
                {
                    ChkAnsr4.IsChecked = true;
                }
                if (posts[0].STRX_F == "1")
                {
                    ChkAnsr5.IsChecked = true;
                }
                if (posts[0].STRX_G == "1")
                {
                    ChkAnsr6.IsChecked = true;
                }
                if (posts[0].STRX_H == "1")
                {
                    ChkAnsr7.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
            // Reached after success and after a swallowed error alike, which turns the ChkAnsr1
            // auto-save back on.
            StopSlcBox = 1;
        }

        /// <summary>
        /// Loads the word at CurWOxR for this account (operation 1 on the Quran endpoint). It shows
        /// the word and its verse text, keeps the sura, aya and extra columns in page fields, then
        /// starts GetWordAnsrLast. SavDnOk returns to 0 for the new word, and only a successful
        /// Save sets it to 1.
        /// </summary>
        public async void GetWordData()
        {
            try
            {
                IsBusy = true;
                SavDnOk = 0;

                xOpX = 1;
                intA = CurWOxR;
                intB = Settings.svSYS_AccNo;
                // intC is not set here, so the value left by the last answer load or save is sent.
                string strWebX1 = App.AzureBackendUrl + "/api/SpQuraanABCDGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() +
                        "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                        + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE +
                        "/" + datA + "/" + datB + "/" + anaStep.ToString();

                string content1 = await httpClient.GetStringAsync(strWebX1);
                // An empty array makes posts[0] throw, and the catch leaves the previous word on
                // screen.
                List<sp_MobApp_ABC_Get> posts = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content1);
                // The sura comes from INTX_E and the aya from INTX_D, not in column order.
                CurWOxRsura = posts[0].INTX_E;
                CurWOxRaya = posts[0].INTX_D;

                EntPWord.Text = posts[0].STRX_A;
                LblAyaTxt.Text = posts[0].STRX_C;

                XSTRX_B = posts[0].STRX_B;
                XSTRX_D = posts[0].STRX_D;
                XSTRX_E = posts[0].STRX_E;
                XSTRX_F = posts[0].STRX_F;
                XSTRX_G = posts[0].STRX_G;
                XSTRX_H = posts[0].STRX_H;

                XINTX_B = Convert.ToInt32(posts[0].INTX_B);
                XINTX_C = Convert.ToInt32(posts[0].INTX_C);

                N11 = Convert.ToInt32(posts[0].N11);

                // GetWordAnsrLast is async void and not awaited, so the next line runs once it
                // reaches its first await, before the answers arrive.
                GetWordAnsrLast();

                IsBusy = false;
            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }
        /// <summary>
        /// Sends the seven answers for the current word and category (operation 56). When the reply
        /// is a positive number, it clears the form and moves to the next word. Nothing is sent
        /// without internet access. The reply is parsed with Convert.ToInt32, so a non-numeric
        /// reply throws and is absorbed by the catch with no alert.
        /// </summary>
        private async void Save()
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                // Empty answers become "-" so each answer segment of the URL path has a value;
                // otherwise two slashes would stand together. The replacement is written into the
                // fields themselves, so it shows on screen.
                if (EntAnsr1.Text == "")
                {
                    EntAnsr1.Text = "-";
                }
                if (EntAnsr2.Text == "")
                {
                    EntAnsr2.Text = "-";
                }
                if (EntAnsr3.Text == "")
                {
                    EntAnsr3.Text = "-";
                }
                if (EntAnsr4.Text == "")
                {
                    EntAnsr4.Text = "-";
                }
                if (EntAnsr5.Text == "")
                {
                    EntAnsr5.Text = "-";
                }
                if (EntAnsr6.Text == "")
                {
                    EntAnsr6.Text = "-";
                }
                if (EntAnsr7.Text == "")
                {
                    EntAnsr7.Text = "-";
                }
                try
                {
                    IsBusy = true;
                    xOpX = 56;
                    intA = CurWOxR;
                    intB = Settings.svSYS_AccNo;
                    intC = Convert.ToInt32(EntslcXtypX.Text);
                    // Escaping keeps an answer that contains "/" or spaces inside its own path
                    // segment.
                    strA = Uri.EscapeDataString(EntAnsr1.Text);
                    strB = Uri.EscapeDataString(EntAnsr2.Text);
                    strC = Uri.EscapeDataString(EntAnsr3.Text);
                    strD = Uri.EscapeDataString(EntAnsr4.Text);
                    strE = Uri.EscapeDataString(EntAnsr5.Text);
                    strF = Uri.EscapeDataString(EntAnsr6.Text);
                    strG = Uri.EscapeDataString(EntAnsr7.Text);

                    // Unlike the two read endpoints, this path puts anaStep third, right after the
                    // operation. It then carries intA to intG, strA to strG, strNotX, datA and
                    // datB.
                    string strWebX = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() + "/" + xOpX.ToString() +
                    "/" + anaStep.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString()
                    + "/" + intE.ToString() + "/" + intF.ToString() + "/" + intG.ToString()
                    + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX +
                    "/" + datA + "/" + datB;

                    IsBusy = true;
                    string by = await httpClient.GetStringAsync(strWebX);
                    IsBusy = false;

                    if (Convert.ToInt32(by) > 0)
                    {
                        SavDnOk = 1;
                        await StkSavDn.ScaleTo(2, 100, Easing.CubicInOut);
                        await Task.Delay(300);
                        await StkSavDn.ScaleTo(1, 100, Easing.CubicIn);
                        //clear all
                        StopSlcBox = 0;
                        // StopSlcBox was set to 0 just above, before the boxes are unticked.
                        // Otherwise unticking ChkAnsr1 in a single yes/no category would call Save
                        // again for the same word.
                        ChkAnsr7.IsChecked = false;
                        ChkAnsr6.IsChecked = false;
                        ChkAnsr5.IsChecked = false;
                        ChkAnsr4.IsChecked = false;
                        ChkAnsr3.IsChecked = false;
                        ChkAnsr2.IsChecked = false;
                        ChkAnsr1.IsChecked = false;
                        // An answer may be typed without ticking its box, so the fields are
                        // emptied here as well.
                        EntAnsr1.Text = "";
                        EntAnsr2.Text = "";
                        EntAnsr3.Text = "";
                        EntAnsr4.Text = "";
                        EntAnsr5.Text = "";
                        EntAnsr6.Text = "";
                        EntAnsr7.Text = "";

                        // A save moves forward by exactly one position, the same step as
                        // btn_next_Clicked. The new position is written to Settings before the
                        // load starts.
                        CurWOxR += 1;
                        Settings.svSYS_CurWOxROp13 = CurWOxR;
                        GetWordData();
                    }
                    else
                    {
                        await DisplayAlert("إشعار", "لم يتم الحفظ ", "موافق");
                    }
                }
                catch (Exception)
                {
                    IsBusy = false;
                }
            }
            else
            {
                await DisplayAlert("خطأ", "لايتوفر اتصال بالانترنت", "موافق");
            }
        }

        /// <summary>
        /// Applies the chosen answer category. Its number goes into EntslcXtypX, which
        /// GetWordAnsrLast and Save read as intC, and its seven captions, answer type and
        /// single-answer flag go into page fields. A null selection throws at the first read, and
        /// the catch leaves every field as it was.
        /// </summary>
        private void slcXtypX_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                sp_MobApp_ABC_Get itemX = slcXtypX.SelectedItem as sp_MobApp_ABC_Get;
                EntslcXtypX.Text = itemX.INTX_A.ToString();
                XtpCap_1 = itemX.STRX_B;
                XtpCap_2 = itemX.STRX_C;
                XtpCap_3 = itemX.STRX_D;
                XtpCap_4 = itemX.STRX_E;
                XtpCap_5 = itemX.STRX_F;
                XtpCap_6 = itemX.STRX_G;
                XtpCap_7 = itemX.STRX_H;
                AnswerTyp = Convert.ToInt32(itemX.INTX_B);
                PSrchFileNo = Convert.ToInt32(itemX.INTX_A);
                PSrchFileNotX = itemX.STRX_Q;
                PSrchFileNam = itemX.STRX_A;

                // A value of 1 makes each answer box untick all the others when it is ticked.
                PSrchSnglAnsR = Convert.ToInt32(itemX.INTX_C);
                // The flag is reset first so that switching categories clears it. For example, a
                // second caption of "-" with answer type 0 sets it true and turns on the ChkAnsr1
                // auto-save, while a real second caption or answer type 1 leaves it false.
                PSrchSnglYesNo = false;                
                if (XtpCap_2 == "-" && AnswerTyp == 0) PSrchSnglYesNo = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Plays the pulse animation, then closes this modal page. A failure to pop is ignored.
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
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fetches the usage-guide text for this page, keyed by App.GuideSys and PGnAM, into
        /// Settings.svDF_AppUseGuideStreem, and only then opens AAPageInfo. The text is therefore
        /// stored before that page is created. A failed request opens nothing.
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

                    Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAppUseGuide/" + App.GuideSys.ToString() +
                        "/" + PGnAM);
                    IsBusy = false;
                    await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam));
                }
                catch (Exception)
                {
                    IsBusy = false;
                }
            }
            else
            {
                IsBusy = false;
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
            }
        }

        /// <summary>
        /// Save is async void and runs without being awaited. It does its own connectivity check.
        /// </summary>
        private async void btnPublish_Clicked(object sender, EventArgs e)
        {
            await btnPublish.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await btnPublish.ScaleTo(1, 100, Easing.CubicIn);
            Save();
        }

        /// <summary>
        /// Clears the form and loads the next position without saving, so answers entered for the
        /// current word are dropped from the screen.
        /// </summary>
        private async void btn_next_Clicked(object sender, EventArgs e)//next
        {
            try
            {
                await btn_next.ScaleTo(2, 100, Easing.CubicInOut);
                await Task.Delay(150);
                await btn_next.ScaleTo(1, 100, Easing.CubicIn);
                //clear all
                StopSlcBox = 0;
                // StopSlcBox goes to 0 before the boxes are unticked, so unticking ChkAnsr1 cannot
                // start a save for the word being left.
                ChkAnsr7.IsChecked = false;
                ChkAnsr6.IsChecked = false;
                ChkAnsr5.IsChecked = false;
                ChkAnsr4.IsChecked = false;
                ChkAnsr3.IsChecked = false;
                ChkAnsr2.IsChecked = false;
                ChkAnsr1.IsChecked = false;
                EntAnsr1.Text = "";
                EntAnsr2.Text = "";
                EntAnsr3.Text = "";
                EntAnsr4.Text = "";
                EntAnsr5.Text = "";
                EntAnsr6.Text = "";
                EntAnsr7.Text = "";

                // The new position is stored before loading, so it is kept even if GetWordData
                // fails.
                CurWOxR += 1;
                Settings.svSYS_CurWOxROp13 = CurWOxR;
                GetWordData();

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Works like btn_next_Clicked but steps back one position.
        /// </summary>
        private async void btn_previous_Clicked(object sender, EventArgs e)//BACKprevious
        {
            try
            {
                await btn_previous.ScaleTo(2, 100, Easing.CubicInOut);
                await Task.Delay(150);
                await btn_previous.ScaleTo(1, 100, Easing.CubicIn);
                //clear all
                StopSlcBox = 0;
                ChkAnsr7.IsChecked = false;
                ChkAnsr6.IsChecked = false;
                ChkAnsr5.IsChecked = false;
                ChkAnsr4.IsChecked = false;
                ChkAnsr3.IsChecked = false;
                ChkAnsr2.IsChecked = false;
                ChkAnsr1.IsChecked = false;
                EntAnsr1.Text = "";
                EntAnsr2.Text = "";
                EntAnsr3.Text = "";
                EntAnsr4.Text = "";
                EntAnsr5.Text = "";
                EntAnsr6.Text = "";
                EntAnsr7.Text = "";

                // No lower bound is checked here, so a tap at position 1 asks GetWordData for
                // position 0.
                CurWOxR -= 1;
                Settings.svSYS_CurWOxROp13 = CurWOxR;
                GetWordData();

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Puts the chosen sura's number into EntSuraNo and retries the lookup. GetWOxRbyF still
        /// needs the aya and word entries to be filled.
        /// </summary>
        private void slcSura_SelectedIndexChanged(object sender, EventArgs e)
        {
            sp_MobApp_ABC_Get itemX = slcSura.SelectedItem as sp_MobApp_ABC_Get;
            EntSuraNo.Text = itemX.INTX_A.ToString();
            GetWOxRbyF();
        }

        /// <summary>
        /// Jumps to the position found by GetWOxRbyF with a cleared form. An empty or non-numeric
        /// EntGTWNo does nothing.
        /// </summary>
        private void btnGoToXW_Clicked(object sender, EventArgs e)
        {
            try
            {
                CurWOxR = Convert.ToInt32(EntGTWNo.Text);
                //clear all
                StopSlcBox = 0;
                ChkAnsr7.IsChecked = false;
                ChkAnsr6.IsChecked = false;
                ChkAnsr5.IsChecked = false;
                ChkAnsr4.IsChecked = false;
                ChkAnsr3.IsChecked = false;
                ChkAnsr2.IsChecked = false;
                ChkAnsr1.IsChecked = false;
                EntAnsr1.Text = "";
                EntAnsr2.Text = "";
                EntAnsr3.Text = "";
                EntAnsr4.Text = "";
                EntAnsr5.Text = "";
                EntAnsr6.Text = "";
                EntAnsr7.Text = "";
                // Unlike next and previous, this does not write the new position to
                // Settings.svSYS_CurWOxROp13.
                GetWordData();
            }
            catch (Exception) { }
        }

        private void EntSuraNo_Completed(object sender, EventArgs e)
        {
            GetWOxRbyF();
        }

        [Obsolete]
        private void EntSuraNo_Unfocused(object sender, FocusEventArgs e)
        {
            // Leaving the entry also runs the lookup, but only on Android; on other platforms only
            // the Completed handlers trigger it.
            if (Device.OS == TargetPlatform.Android) GetWOxRbyF();
        }

        private void EntAyaNo_Completed(object sender, EventArgs e)
        {
            GetWOxRbyF();
        }

        [Obsolete]
        private void EntAyaNo_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.Android) GetWOxRbyF();
        }

        private void EntWordNo_Completed(object sender, EventArgs e)
        {
            GetWOxRbyF();
        }

        [Obsolete]
        private void EntWordNo_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.Android) GetWOxRbyF();
        }

        /// <summary>
        /// Ticking writes "1" to the box's answer field, and unticking empties it.
        /// </summary>
        private void ChkAnsr7_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (ChkAnsr7.IsChecked == true)
            {
                // PrpChkAnsr7 records the tick, and the untick branch leaves it unchanged.
                PrpChkAnsr7 = 1;
                EntAnsr7.Text = "1";
                // In single-answer mode, ticking this box unticks all the others. Their handlers
                // run on the change and empty their answer fields.
                if (PSrchSnglAnsR == 1)
                {
                    ChkAnsr6.IsChecked = false;
                    ChkAnsr5.IsChecked = false;
                    ChkAnsr4.IsChecked = false;
                    ChkAnsr3.IsChecked = false;
                    ChkAnsr2.IsChecked = false;
                    // In each of the ChkAnsr2 to ChkAnsr7 handlers, ChkAnsr1 is unticked last. If
                    // it was ticked, its handler therefore saves after the other fields are
                    // already emptied and the newly ticked box's field already holds "1".
                    ChkAnsr1.IsChecked = false;
                }
            }
            else
            {
                EntAnsr7.Text = "";
            }
        }

        private void ChkAnsr6_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (ChkAnsr6.IsChecked == true)
            {
                PrpChkAnsr6 = 1;
                EntAnsr6.Text = "1";
                // Same single-answer rule as in ChkAnsr7_CheckedChanged.
                if (PSrchSnglAnsR == 1)
                {
                    ChkAnsr7.IsChecked = false;
                    ChkAnsr5.IsChecked = false;
                    ChkAnsr4.IsChecked = false;
                    ChkAnsr3.IsChecked = false;
                    ChkAnsr2.IsChecked = false;
                    ChkAnsr1.IsChecked = false;
                }
            }
            else
            {
                EntAnsr6.Text = "";
            }
        }

        private void ChkAnsr5_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (ChkAnsr5.IsChecked == true)
            {
                PrpChkAnsr5 = 1;
                EntAnsr5.Text = "1";
                if (PSrchSnglAnsR == 1)
                {
                    ChkAnsr7.IsChecked = false;
                    ChkAnsr6.IsChecked = false;
                    ChkAnsr4.IsChecked = false;
                    ChkAnsr3.IsChecked = false;
                    ChkAnsr2.IsChecked = false;
                    ChkAnsr1.IsChecked = false;
                }
            }
            else
            {
                EntAnsr5.Text = "";
            }
        }

        private void ChkAnsr4_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (ChkAnsr4.IsChecked == true)
            {
                PrpChkAnsr4 = 1;
                EntAnsr4.Text = "1";
                if (PSrchSnglAnsR == 1)
                {
                    ChkAnsr7.IsChecked = false;
                    ChkAnsr6.IsChecked = false;
                    ChkAnsr5.IsChecked = false;
                    ChkAnsr3.IsChecked = false;
                    ChkAnsr2.IsChecked = false;
                    ChkAnsr1.IsChecked = false;
                }
            }
            else
            {
                EntAnsr4.Text = "";
            }
        }

        private void ChkAnsr3_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (ChkAnsr3.IsChecked == true)
            {
                PrpChkAnsr3 = 1;
                EntAnsr3.Text = "1";
                if (PSrchSnglAnsR == 1)
                {
                    ChkAnsr7.IsChecked = false;
                    ChkAnsr6.IsChecked = false;
                    ChkAnsr5.IsChecked = false;
                    ChkAnsr4.IsChecked = false;
                    ChkAnsr2.IsChecked = false;
                    ChkAnsr1.IsChecked = false;
                }
            }
            else
            {
                EntAnsr3.Text = "";
            }
        }

        private void ChkAnsr2_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (ChkAnsr2.IsChecked == true)
            {
                PrpChkAnsr2 = 1;
                EntAnsr2.Text = "1";
                if (PSrchSnglAnsR == 1)
                {
                    ChkAnsr7.IsChecked = false;
                    ChkAnsr6.IsChecked = false;
                    ChkAnsr5.IsChecked = false;
                    ChkAnsr4.IsChecked = false;
                    ChkAnsr3.IsChecked = false;
                    ChkAnsr1.IsChecked = false;
                }
            }
            else
            {
                EntAnsr2.Text = "";
            }
        }

        private void ChkAnsr1_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (ChkAnsr1.IsChecked == true)
            {
                PrpChkAnsr1 = 1;
                EntAnsr1.Text = "1";
                // When ChkAnsr1 is ticked in single-answer mode, the others are unticked and
                // emptied first. If the save below then runs, it sends "1" for the first answer
                // and "-" for the other six.
                if (PSrchSnglAnsR == 1)
                {
                    ChkAnsr7.IsChecked = false;
                    ChkAnsr6.IsChecked = false;
                    ChkAnsr4.IsChecked = false;
                    ChkAnsr3.IsChecked = false;
                    ChkAnsr2.IsChecked = false;
                    ChkAnsr5.IsChecked = false;
                }
            }
            else
            {
                EntAnsr1.Text = "";
            }

            // This check sits outside the IsChecked block, so any change to ChkAnsr1 reaches it.
            // That includes being unticked by another box in single-answer mode. It saves only
            // when loading is finished (StopSlcBox 1) and the category is a single yes/no; an
            // untick saves "no" (the answer emptied above, sent as "-").
            if (StopSlcBox == 1 && PSrchSnglYesNo == true)
            {
                // On success, Save unticks every box with StopSlcBox at 0, so those unticks do not
                // come back here and save again.
                Save();
            }
        }
    }
}
