/*
 * Handles the search page's events: it checks the user's inputs, builds a GET request to the
 * backend's SpAdABCGet route, turns the JSON reply into sp_MobApp_ABC_Get rows and shows them in a
 * list or picker, or opens Op_page_3_show for range searches. Every request path is built from the
 * same page fields (xOpX, intA–intE, strA–strE, datA, datB, anaStep), so a handler sets only the
 * ones it needs and the rest keep whatever earlier handlers left in them. IsBusy is raised around
 * each request. Entry Completed handlers and their iOS-only Unfocused twins call the same lookups,
 * and refx_Clicked clears the range state and stored settings before a new search.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using System;
using Xamarin.Forms.Xaml;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;
using Newtonsoft.Json;
using System.Collections.Generic;
using QuraanWordsAna.Models;
using System.Linq;
using System.Data;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;


namespace QuraanWordsAna.Views
{
    public partial class Op_page_3 : ContentPage
    {
    

        /// <summary>
        /// Dispatches on EntslcAZtyp.Text: "0" word search, "1" and "2" open a range page, "3" and
        /// "4" search by position. A second press while the list is shown only hides it and resets
        /// the button text, so the same button toggles between searching and closing. Any
        /// exception, including a failed request, resets IsBusy and shows its message to the user.
        /// </summary>
        private async void btnShowStatus_Clicked(object sender, EventArgs e)
        {
            // The button pulse also runs inside this try, so an exception from the animations
            // reaches the alert in the outer catch too.
            try
            {
                // The awaits run one after another: both buttons grow to twice their size, the
                // code pauses 150 ms, then both shrink back, so about 100+100+150+100+100 = 550 ms
                // pass before any search starts.
                await btnShowStatus.ScaleTo(2, 100, Easing.CubicInOut);
                await btnShowStatus4SCP.ScaleTo(2, 100, Easing.CubicInOut);

                await Task.Delay(150);

                await btnShowStatus.ScaleTo(1, 100, Easing.CubicIn);
                await btnShowStatus4SCP.ScaleTo(1, 100, Easing.CubicIn);

                if (ShwListV == true)
                {
                    // In the closing branch no request is sent; only the flag and both button
                    // labels change, and the method then ends.
                    ShwListV = false;

                    FndEntryX.Text = "بحث";
                    FndEntryX4SCP.Text = "بحث";

                }

                else
                {
                    if (EntslcAZtyp.Text == "0")
                    {
                        // An empty string and null both count as no word chosen, and focus moves
                        // to entFind so the user can type one.
                        if (EntslcFindX.Text == "" || EntslcFindX.Text == null)
                        {
                            await DisplayAlert("خطأ", " لم تقم بتحديد كلمة البحث   ", "ok");
                            entFind.Focus();
                            return;
                        }

                        // Operation code 32 is sent with the chosen word in strA; every other
                        // segment goes with its current value, so intA, for example, still holds
                        // the last position number entered in mode "3" or "4".
                        xOpX = 32;
                        strA = EntslcFindX.Text;
                        // Segments are joined with "/" in a fixed order: school number, operation
                        // code, five integers, five strings, two dates, then anaStep.
                        string StrSpName = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString()
                            + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                            + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                            + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                        // If GetStringAsync throws, the outer catch resets IsBusy.
                        IsBusy = true;
                        var content = await httpClient.GetStringAsync(StrSpName);
                        PgCurStreem = content;
                        IsBusy = false;

                        // The list is sorted by STRX_A for display. ListCnt shows the row count
                        // and ListlTRCnt shows the sum of INTX_E, for example two rows with INTX_E
                        // 3 and 5 show "( 2 )" and "( 8 )". If the response body is JSON null,
                        // OpsX is null and the outer catch reports the failure.
                        List<sp_MobApp_ABC_Get> OpsX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);

                        ItemsListView.ItemsSource = OpsX.OrderBy(x => x.STRX_A).ToList();

                        ListCnt.Text = " ( " + OpsX.Count().ToString() + " )";
                        ListlTRCnt.Text = "( " + OpsX.Sum(c => c.INTX_E).ToString() + " )";

                        // With ShwListV true, the next press of this button takes the closing
                        // branch instead of searching again.
                        ShwListV = true;
                        return;
                    }
                    else if (EntslcAZtyp.Text == "1")
                    {

                        // Both ends of the range must be nonzero; refx_Clicked sets FWOxRF and
                        // TWOxRT back to 0, so a search right after clearing stops here.
                        if (FWOxRF == 0 || TWOxRT == 0)
                        {
                            await DisplayAlert("خطأ", " لم تقم بتحديد إطار البحث من موضع الى موضع   ", "ok");
                            return;
                        }

                        try
                        {
                            var SrchFilX = slcSrch3No.SelectedItem as sp_MobApp_ABC_Get;
                            int WspSrchFilNo = SrchFilNo;
                            string WspSrchFilName = SrchFilNam;
                            string WspSrchStrX = "";
                            // The range ends are read from the entry texts, not from FWOxRF and
                            // TWOxRT; non-numeric text throws, and the inner catch returns without
                            // any alert.
                            int WspSrchFromX = Convert.ToInt32(entFWOxR.Text);
                            int WspSrchToX = Convert.ToInt32(entTWOxR.Text);
                            // The three comparison arguments are always sent as "-", "-" and 0
                            // from this branch.
                            string WspSrchEqXTyp = "-";
                            string WspSrchEqXTo = "-";
                            int WspSrchEqX2 = 0;

                            // With no word chosen, "-" is passed as the word argument instead of
                            // an empty value.
                            if (EntslcFindX.Text == "" || EntslcFindX.Text == null)
                            {
                                WspSrchStrX = "-";
                            }
                            else
                            {
                                WspSrchStrX = EntslcFindX.Text;
                            }
                            // Op_page_3_show opens modally with the file number and name held in
                            // SrchFilNo and SrchFilNam; ShwListV is left as it was.
                            await Navigation.PushModalAsync(new Views.Op_page_3_show(WspSrchFilNo, WspSrchFilName, WspSrchStrX, WspSrchFromX,
                                                                                                      WspSrchToX, WspSrchEqXTyp, WspSrchEqXTo, WspSrchEqX2));

                        }
                        catch (Exception)
                        {
                            return;
                        }


                    }
                    else if (EntslcAZtyp.Text == "2")
                    {
                        // Mode "2" checks the X range values XWOxRX and XWOxRZ instead of the
                        // from/to pair.
                        if (XWOxRX == 0 || XWOxRZ == 0)
                        {
                            await DisplayAlert("خطأ", " لم تقم بتحديد إطار البحث من موضع الى موضع   ", "ok");
                            return;
                        }

                        try
                        {
                            var SrchFilX = slcSrch3No.SelectedItem as sp_MobApp_ABC_Get;
                            int WspSrchFilNo = SrchFilNo;
                            string WspSrchFilName = SrchFilNam;
                            string WspSrchStrX = "";
                            int WspSrchFromX = 0;
                            int WspSrchToX = 0;
                            string WspSrchEqXTyp = "-";
                            string WspSrchEqXTo = "-";
                            int WspSrchEqX2 = 0;

                            if (EntslcFindX.Text == "" || EntslcFindX.Text == null)
                            {
                                WspSrchStrX = "-";
                            }
                            else
                            {
                                WspSrchStrX = EntslcFindX.Text;
                            }

                            // Puts the smaller end first: XWOxRX 40 and XWOxRZ 12 give From 12 and
                            // To 40; equal values take the else branch and give the same pair.
                            if (XWOxRX < XWOxRZ)
                            {
                                WspSrchFromX = XWOxRX;
                                WspSrchToX = XWOxRZ;
                            }
                            else
                            {
                                WspSrchFromX = XWOxRZ;
                                WspSrchToX = XWOxRX;
                            }

                            await Navigation.PushModalAsync(new Views.Op_page_3_show(WspSrchFilNo, WspSrchFilName, WspSrchStrX, WspSrchFromX,
                                                                                                      WspSrchToX, WspSrchEqXTyp, WspSrchEqXTo, WspSrchEqX2));

                        }
                        catch (Exception)
                        {
                            return;
                        }
                    }
                    else if (EntslcAZtyp.Text == "3")
                    {
                        // Mode "3" needs a position number in entFind; non-numeric text makes
                        // Convert.ToInt32 throw, and the outer catch reports it.
                        if (entFind.Text == "" || entFind.Text == null)
                        {
                            await DisplayAlert("خطأ", " لم تقم بتحديد رقم الموضع   ", "ok");
                            entFind.Focus();
                            return;
                        }

                        // Code 251 is sent with the entered number in intA, and intA keeps that
                        // number for every later request built on this page.
                        xOpX = 251;
                        intA = Convert.ToInt32(entFind.Text);

                        string StrSpName = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString()
                            + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                            + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                            + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                        IsBusy = true;
                        var content = await httpClient.GetStringAsync(StrSpName);
                        PgCurStreem = content;
                        IsBusy = false;

                        // Result handling matches mode "0": the list is sorted by STRX_A and the
                        // count and INTX_E sum labels are updated; only the operation code and
                        // intA differ.
                        List<sp_MobApp_ABC_Get> OpsX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);

                        ItemsListView.ItemsSource = OpsX.OrderBy(x => x.STRX_A).ToList();

                        ListCnt.Text = " ( " + OpsX.Count().ToString() + " )";
                        ListlTRCnt.Text = "( " + OpsX.Sum(c => c.INTX_E).ToString() + " )";

                        ShwListV = true;
                        return;
                    }
                    else if (EntslcAZtyp.Text == "4")
                    {
                        if (entFind.Text == "" || entFind.Text == null)
                        {
                            await DisplayAlert("خطأ", " لم تقم بتحديد رقم الموضع   ", "ok");
                            entFind.Focus();
                            return;
                        }

                        // Same steps as mode "3", with operation code 252.
                        xOpX = 252;
                        intA = Convert.ToInt32(entFind.Text);

                        string StrSpName = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString()
                            + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                            + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                            + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                        IsBusy = true;
                        var content = await httpClient.GetStringAsync(StrSpName);
                        PgCurStreem = content;
                        IsBusy = false;

                        List<sp_MobApp_ABC_Get> OpsX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);

                        ItemsListView.ItemsSource = OpsX.OrderBy(x => x.STRX_A).ToList();

                        ListCnt.Text = " ( " + OpsX.Count().ToString() + " )";
                        ListlTRCnt.Text = "( " + OpsX.Sum(c => c.INTX_E).ToString() + " )";

                        ShwListV = true;
                    }



                }

            }
            catch (Exception ex)
            {
                // IsBusy is reset here because an exception thrown by a request skips the IsBusy =
                // false line inside the branch.
                IsBusy = false;
                await DisplayAlert("خطأ", ex.Message, "ok");
            }


        }

        /// <summary>
        /// Copies the selected row's STRX_A into EntslcFindX, sets FindShwX and clears entFind.
        /// With no selection SrchFilX is null, reading STRX_A throws, and the empty catch leaves
        /// all three unchanged.
        /// </summary>
        private void slcFindX_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var SrchFilX = slcFindX.SelectedItem as sp_MobApp_ABC_Get;
                EntslcFindX.Text = SrchFilX.STRX_A;

                FindShwX = true;

                entFind.Text = "";

            }
            catch (Exception)
            {

            }


        }
        /// <summary>
        /// After GetWOxRbyF runs, IsSavedGAF is set to true; refx_Clicked sets it back to false.
        /// </summary>
        private void entSuraFW_Completed(object sender, EventArgs e)
        {
            GetWOxRbyF();

            IsSavedGAF = true;

        }

        /// <summary>
        /// Acts only when Device.OS reports iOS; on other platforms leaving the entry does nothing,
        /// and only the Completed handler triggers the lookup.
        /// </summary>
        [Obsolete]
        private void entSuraFW_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                GetWOxRbyF();
                IsSavedGAF = true;
                return;
            }
        }

        /// <summary>
        /// Same two steps as entSuraFW_Completed, triggered from the aya entry.
        /// </summary>
        private void entSuraFAya_Completed(object sender, EventArgs e)
        {
            GetWOxRbyF();
            IsSavedGAF = true;
        }

        [Obsolete]
        private void entSuraFAya_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                GetWOxRbyF();
                IsSavedGAF = true;
                return;
            }
        }

        /// <summary>
        /// Looks up code 19 with the sura in EntslcSuraT and the aya in entSuraTAya, writes the
        /// first row's INTX_A into entSuraTW, then calls GetWOxRbyT and sets IsSavedGAT whether or
        /// not the lookup succeeded.
        /// </summary>
        private async void entSuraTAya_Completed(object sender, EventArgs e)
        {
            try
            {
                // Null text passes this check, and Convert.ToInt32 on a null string returns 0;
                // non-numeric text throws, and the catch only clears IsBusy.
                if (EntslcSuraT.Text != "")
                {
                    xOpX = 19;
                    intA = Convert.ToInt32(EntslcSuraT.Text);
                    intB = Convert.ToInt32(entSuraTAya.Text);

                    string StrSpName = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString()
                        + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                        + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                        + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                    IsBusy = true;
                    var content = await httpClient.GetStringAsync(StrSpName);
                    IsBusy = false;
                    // A null, empty or "[]" reply leaves entSuraTW as it was; otherwise only the
                    // first row of the list is used.
                    if (content == null || content == "" || content == "[]")
                    {
                        IsBusy = false;
                    }
                    else
                    {
                        List<sp_MobApp_ABC_Get> tmpOps = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content);
                        entSuraTW.Text = tmpOps[0].INTX_A.ToString();
                    }
                }


            }
            catch (Exception)
            {
                IsBusy = false;
            }

            // Runs after the try/catch, so GetWOxRbyT sees entSuraTW holding either the new value
            // or the old one.
            GetWOxRbyT();
            IsSavedGAT = true;

        }


        /// <summary>
        /// iOS-only twin of entSuraTAya_Completed, with the same request, the same fallback on
        /// failure and the same final GetWOxRbyT call.
        /// </summary>
        [Obsolete]
        private async void entSuraTAya_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                try
                {
                    if (EntslcSuraT.Text != "")
                    {
                        xOpX = 19;
                        intA = Convert.ToInt32(EntslcSuraT.Text);
                        intB = Convert.ToInt32(entSuraTAya.Text);

                        string StrSpName = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString()
                            + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                            + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                            + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                        IsBusy = true;
                        var content = await httpClient.GetStringAsync(StrSpName);
                        IsBusy = false;
                        if (content == null || content == "" || content == "[]")
                        {
                            IsBusy = false;
                        }
                        else
                        {
                            List<sp_MobApp_ABC_Get> tmpOps = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content);
                            entSuraTW.Text = tmpOps[0].INTX_A.ToString();
                        }
                    }


                }
                catch (Exception)
                {
                    IsBusy = false;
                }

                GetWOxRbyT();
                IsSavedGAT = true;
                return;
            }
        }

        /// <summary>
        /// Unlike the from/to handlers, no saved flag is set after GetWOxRbyX here.
        /// </summary>
        private void entSuraXAya_Completed(object sender, EventArgs e)
        {
            GetWOxRbyX();
        }

        [Obsolete]
        private void entSuraXAya_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                GetWOxRbyX();
                return;
            }
        }

        /// <summary>
        /// On iOS, leaving entSuraXW also reruns GetWOxRbyX, so a change to either X entry
        /// refreshes the range.
        /// </summary>
        [Obsolete]
        private void entSuraXW_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                GetWOxRbyX();
                return;
            }
        }

        /// <summary>
        /// Runs GetMXPoz on Completed; the iOS Unfocused handler below runs the same method.
        /// </summary>
        private void entFindPoz_Completed(object sender, EventArgs e)
        {
            GetMXPoz();
        }

        [Obsolete]
        private void entFindPoz_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                GetMXPoz();
                return;
            }

        }

        /// <summary>
        /// After a pulse and a yes/no confirmation, clears the from, to and X range state, the
        /// three sura pickers and entries, and the stored search number and name in
        /// Helpers.Settings.
        /// </summary>
        [Obsolete]
        private async void refx_Clicked(object sender, EventArgs e)
        {
            await refx.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(50);
            await refx.ScaleTo(1, 100, Easing.CubicIn);

            if (await DisplayAlert("تنبيه", "هل تريد بالتاكيد تفريغ البيانات لإضافة بحث جديد ؟", "نعم", "لا"))
            {
                // The chained assignment writes 0 to both the page field and the stored setting in
                // one statement.
                SrchFilNo = Helpers.Settings.svDF_Srch3No = 0;
                SrchFilNam = Helpers.Settings.svDF_Srch3Nam = "";
                SrchFilNo = Helpers.Settings.svDF_Srch3No = 0;
                entTWOxR.Text = "";
                entFWOxR.Text = "";
                entXWOxR.Text = "";
                TWOxRT = 0; FWOxRF = 0; XWOxRX = 0;
                entSuraXAya.Text = "";
                entSuraXW.Text = "";
                // Sura text fields are set to "0" and their pickers to -1, meaning no selection,
                // while slcAZtyp goes back to its first item.
                EntslcSuraX.Text = "0";
                slcSuraX.SelectedIndex = -1;
                entSuraTAya.Text = "";
                entSuraTW.Text = "";
                EntslcSuraT.Text = "0";
                slcSuraT.SelectedIndex = -1;
                entSuraFAya.Text = "";
                entSuraFW.Text = "";
                EntslcSuraF.Text = "0";
                slcSuraF.SelectedIndex = -1;
                slcAZtyp.SelectedIndex = 0;

                // AddPozPrp goes back to 1, and plPls and plMin are scaled back to their normal
                // size.
                AddPozPrp = 1;

                entFindPoz.Text = "";
                await plPls.ScaleTo(1, 100, Easing.CubicIn);
                await plMin.ScaleTo(1, 100, Easing.CubicIn);


                // Clearing the saved flags lets the range handlers mark them again for the next
                // search.
                IsSavedGAF = false;
                IsSavedGAT = false;
                IsSavedXWOxRX = false;
            }
        }


        /// <summary>
        /// Sends code 62 with the account id from EntAccID and the user number from
        /// Helpers.Settings, then fills slcSrch3No with the rows sorted by INTX_A in descending
        /// order and focuses it.
        /// </summary>
        private async void srchx3Pub_Clicked(object sender, EventArgs e)
        {

            await srchx3Pub.ScaleTo(2, 100, Easing.CubicInOut);

            await Task.Delay(100);

            await srchx3Pub.ScaleTo(1, 100, Easing.CubicIn);


            try
            {
                xOpX = 62;
                intA = Convert.ToInt32(EntAccID.Text);
                // intE keeps this value for later requests on this page, including the word search
                // in mode "0".
                intE = Helpers.Settings.svSYSpub_PubPageUser;

                string StrSpName = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString()
                    + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                    + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                    + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                IsBusy = true;
                var content = await httpClient.GetStringAsync(StrSpName);
                IsBusy = false;

                // Any failure, such as non-numeric EntAccID or a failed request, only resets
                // IsBusy, and the picker keeps its previous items.
                List<sp_MobApp_ABC_Get> tmpOps = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content);

                slcSrch3No.ItemsSource = tmpOps.OrderByDescending(x => x.INTX_A).ToList();
                slcSrch3No.Focus();

            }
            catch (Exception)
            {
                IsBusy = false;
            }

        }

        /// <summary>
        /// Same steps as srchx3Pub_Clicked, with operation code 66 instead of 62.
        /// </summary>
        private async void srchx3Sp_Clicked(object sender, EventArgs e)
        {
            await srchx3Sp.ScaleTo(2, 100, Easing.CubicInOut);

            await Task.Delay(100);

            await srchx3Sp.ScaleTo(1, 100, Easing.CubicIn);


            try
            {
                xOpX = 66;
                intA = Convert.ToInt32(EntAccID.Text);
                intE = Helpers.Settings.svSYSpub_PubPageUser;

                string StrSpName = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString()
                    + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                    + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                    + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                IsBusy = true;
                var content = await httpClient.GetStringAsync(StrSpName);
                IsBusy = false;

                List<sp_MobApp_ABC_Get> tmpOps = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content);

                slcSrch3No.ItemsSource = tmpOps.OrderByDescending(x => x.INTX_A).ToList();
                slcSrch3No.Focus();

            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }
    }
}
