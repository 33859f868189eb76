/*
 * Partial page class that drives an operation menu: it pulls counts and lists from the backend's
 * SpAdABCGet endpoint, records the chosen operation through SpQuraanABCSET, and opens the matching
 * page. Every request URL joins App.SchoXno, xOpX and the shared fields intA to intE, strA to
 * strE, datA, datB and anaStep with slashes. Each step therefore sets the fields it needs just
 * before building its URL, and values left by one handler carry into the next. ShdAnaRef fills the
 * counts that the reference and search buttons test before loading large lists. Fetched responses
 * are kept as raw strings in Helpers.Settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuraanWordsAna.Models;
using Newtonsoft.Json;
using Xamarin.CommunityToolkit.UI.Views;
using System.Threading.Tasks;
using QuraanWordsAna.Helpers;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_0 : ContentPage
    {



        /// <summary>
        /// Recomputes six counts in six independent try blocks, sent one after another. A failure
        /// in one block leaves that count at zero and the remaining blocks still run. Because the
        /// method is async void, callers cannot await it: the count fields fill in as each response
        /// arrives and read zero until then.
        /// </summary>
        public async void ShdAnaRef() //ReCalculate References Counts 
        {
            try
            {
                // Op 27 is sent with whatever intA holds at this moment; intA is first set from
                // EntAccID in the next block.
                xOpX = 27;
                // Both the saved setting and the field are zeroed before the request, so a failed
                // request or a bad response leaves zero rather than the previous count.
                Helpers.Settings.svSYS_PubWOxRefNo = 0;
                PubWOxRefCnt = 0;

                // Segment order is fixed: SchoXno, xOpX, intA to intE, strA to strE, datA, datB,
                // anaStep. Every SpAdABCGet call on this page uses the same order.
                string x27_PubWOxRefNoUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                // GetStringAsync throws on a failed connection or a non-success status, sending
                // control to the catch with the count still zero.
                var x27_PubWOxRefNoItm = await httpClient.GetStringAsync(x27_PubWOxRefNoUri);
                var x27_PubWOxRefNoLst = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(x27_PubWOxRefNoItm);
                // The count is INTX_A of the first row. An empty list throws here, the catch
                // absorbs it, and the count stays at zero. For example, a first row with INTX_A 42
                // sets both PubWOxRefCnt and the setting to 42.
                PubWOxRefCnt = Convert.ToInt32(x27_PubWOxRefNoLst[0].INTX_A);
                Helpers.Settings.svSYS_PubWOxRefNo = PubWOxRefCnt;
            }
            catch (Exception)
            {
                // Only clears the busy flag; the error is dropped and the method moves on to the
                // next count.
                IsBusy = false;
            }

            try
            {

                Helpers.Settings.svSYS_SpWOxRefNo = 0;
                SpWOxRefCnt = 0;

                xOpX = 25;
                // Non-numeric EntAccID text throws a FormatException here, after xOpX has already
                // changed to 25. Op 25 is then skipped, and intA keeps its earlier value for op
                // 41.
                intA = Convert.ToInt32(EntAccID.Text);
                string x25_SpWOxRefNoUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                var x25_SpWOxRefNoItm = await httpClient.GetStringAsync(x25_SpWOxRefNoUri);
                var x25_SpWOxRefNoLst = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(x25_SpWOxRefNoItm);
                // Same first-row INTX_A rule as op 27; this value feeds the personal reference
                // count.
                SpWOxRefCnt = Convert.ToInt32(x25_SpWOxRefNoLst[0].INTX_A);
                Helpers.Settings.svSYS_SpWOxRefNo = SpWOxRefCnt;
            }
            catch (Exception)
            {
                IsBusy = false;
            }

            try // PubSrchNo;
            {
                // Op 41 reuses the intA set from EntAccID in the previous block, or the older
                // value if that block failed before assigning it.
                xOpX = 41;
                Helpers.Settings.svSYS_PubSrchNo = 0;
                PubSrchCnt = 0;

                string x41_PubSrchNoUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                var x41_PubSrchNoItm = await httpClient.GetStringAsync(x41_PubSrchNoUri);
                var x41_PubSrchNoLst = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(x41_PubSrchNoItm);
                PubSrchCnt = Convert.ToInt32(x41_PubSrchNoLst[0].INTX_A);
                Helpers.Settings.svSYS_PubSrchNo = PubSrchCnt;
            }
            catch (Exception)
            {
                IsBusy = false;
            }

            try  // SpSrchNo
            {
                Helpers.Settings.svSYS_SpSrchNo = 0;
                SpSrchCnt = 0;

                xOpX = 65;
                // From here on, intA holds the saved account number; op 60 below reuses it.
                intA = Helpers.Settings.svSYS_AccNo;
                string x65_SpSrchNoUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                var x65_SpSrchNoItm = await httpClient.GetStringAsync(x65_SpSrchNoUri);
                var x65_SpSrchNoLst = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(x65_SpSrchNoItm);
                SpSrchCnt = Convert.ToInt32(x65_SpSrchNoLst[0].INTX_A);
                Helpers.Settings.svSYS_SpSrchNo = SpSrchCnt;
            }
            catch (Exception)
            {
                IsBusy = false;
            }

            try
            {
                //  PubSrch3Cnt
                xOpX = 60;
                // Op 60 sets no intA of its own, so it is sent with the account number assigned
                // for op 65.
                Helpers.Settings.svSYS_PubSrch3Cnt = 0;
                PubSrch3Cnt = 0;

                string x60_PubSrch3CntUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                var x60_PubSrch3CntItm = await httpClient.GetStringAsync(x60_PubSrch3CntUri);
                var x60_PubSrch3CntLst = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(x60_PubSrch3CntItm);
                PubSrch3Cnt = Convert.ToInt32(x60_PubSrch3CntLst[0].INTX_A);
                Helpers.Settings.svSYS_PubSrch3Cnt = PubSrch3Cnt;
            }
            catch (Exception)
            {
                IsBusy = false;
            }

            try //SpSrch3Cnt;
            {
                Helpers.Settings.svSYS_SpSrch3Cnt = 0;
                SpSrch3Cnt = 0;

                xOpX = 61;
                // intA is reassigned even though it already holds the account number, so this
                // block does not depend on the one before it.
                intA = Helpers.Settings.svSYS_AccNo;
                string x61_SpSrch3CntUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                var x61_SpSrch3CntItm = await httpClient.GetStringAsync(x61_SpSrch3CntUri);
                var x61_SpSrch3CntLst = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(x61_SpSrch3CntItm);
                SpSrch3Cnt = Convert.ToInt32(x61_SpSrch3CntLst[0].INTX_A);
                Helpers.Settings.svSYS_SpSrch3Cnt = SpSrch3Cnt;
            }
            catch (Exception)
            {
                IsBusy = false;
            }

        }


        /// <summary>
        /// Runs when a row in ItemsListView is chosen. It stores the row's fields, saves the choice
        /// to the backend, prefetches the data for the chosen operation type, and then opens that
        /// type's page. The row's INTX_B is the operation type: it selects both the branch and the
        /// page name.
        /// </summary>
        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)  // op  selection !
        {

            // Clearing the selection at the end raises this event again with a null item; this
            // pattern test returns early for that case and for a row of any other type.
            if (!(e.SelectedItem is sp_MobApp_ABC_Get item)) { return; }
            EntOpTYPno.Text = item.INTX_B.ToString();
            Helpers.Settings.svDF_OpraTYPNamShW = item.STRX_A.ToString();
            // INTX_C is narrowed to a 16-bit value. A value outside the Int16 range makes Convert
            // throw, and this line sits outside any try.
            Helpers.Settings.svSYS_UsrAllowChange = Convert.ToInt16(item.INTX_C);

            try // op selection
            {  // op selection
                // Op 24 goes to SpQuraanABCSET, whose URL order differs from the SpAdABCGet calls:
                // anaStep comes right after xOpX, and the list adds intF, intG, strF, strG and
                // strNotX.
                xOpX = 24;
                intA = Convert.ToInt32(EntAccID.Text);      //Account Number
                // intB and intE keep these values after the save. Every prefetch below, and later
                // requests from other handlers, therefore carry the selected type and the
                // public-page user value.
                intB = Convert.ToInt32(item.INTX_B);  // Selected op Type
                intE = Helpers.Settings.svSYSpub_PubPageUser;       // 2 public setting  don't need permission 
                string x24_OpSelectUri = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno + "/" + xOpX + "/" + anaStep + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + intF + "/" + intG + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB;
                IsBusy = true;
                // The response is not read. The catch below is empty, so a failed save is silent
                // and navigation still goes ahead.
                var x24_OpSelectitm = await httpClient.GetStringAsync(x24_OpSelectUri);  //save
                IsBusy = false;
            }
            catch (Exception)
            { }


            IsBusy = true;
            if (item.INTX_B == 1) // Search
            {
                IsBusy = false;

                // Type 1 opens Op_page_1 directly with CurWOxR and fetches nothing first.
                await Navigation.PushModalAsync(new Op_page_1(CurWOxR));
            }
            else
            {
                // Each branch awaits its fetches before the page is built, so the Settings strings
                // already hold the new responses when the page's constructor runs. A failed fetch
                // leaves its setting holding whatever it held before.
                if (item.INTX_B == 2)  //x10 type 2
                {
                    try
                    {     // op Object Get
                        xOpX = 10;
                        // Op 10 is used by types 2, 6, 7 and 9; between those calls only intA and
                        // the target setting differ, so type 2 sends 2 here.
                        intA = 2;                                     //num case uof op Type 

                        IsBusy = true;
                        string x10_XTyp2_StreemUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        // Stores the raw JSON string; it is not parsed on this page.
                        Helpers.Settings.svDF_XTyp10x2_Streem = await httpClient.GetStringAsync(x10_XTyp2_StreemUri);
                        IsBusy = false;

                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                    }
                }
                else
                if (item.INTX_B == 3)  // strx_a Uhf_Letter
                {
                    // Types 3, 4, 5 and 16 all make this same op 28 request with the account
                    // number and store the result in svDF_ABC_28_Streem.
                    try
                    {
                        xOpX = 28;
                        IsBusy = true;
                        intA = Helpers.Settings.svSYS_AccNo;
                        string x28_StreemUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        Helpers.Settings.svDF_ABC_28_Streem = await httpClient.GetStringAsync(x28_StreemUri);
                        IsBusy = false;
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                    }
                }
                else
                if (item.INTX_B == 4) // strx_a Uhf_Letter
                {
                    try
                    {
                        xOpX = 28;
                        IsBusy = true;
                        intA = Helpers.Settings.svSYS_AccNo;
                        string x28_StreemUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        Helpers.Settings.svDF_ABC_28_Streem = await httpClient.GetStringAsync(x28_StreemUri);
                        IsBusy = false;
                    }
                    catch (Exception)
                    { 
                        IsBusy = false;
                    }
                }
                else
                if (item.INTX_B == 5) // strx_a Uhf_Letter
                {
                    try
                    {
                        xOpX = 28;
                        IsBusy = true;
                        intA = Helpers.Settings.svSYS_AccNo;
                        string x28_StreemUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        Helpers.Settings.svDF_ABC_28_Streem = await httpClient.GetStringAsync(x28_StreemUri);
                        IsBusy = false;
                    }
                    catch (Exception)
                    { IsBusy = false; }
                }
                else
                if (item.INTX_B == 6)
                {       // X10 type 7
                    // Type 6 makes three requests in order: op 10 with intA 7, op 10 with intA 8,
                    // then op 141 with the account number. Each block sets intA itself, so none
                    // depends on the one before.
                    try
                    {
                        xOpX = 10;
                        intA = 7;                                   //num case uof op Type  
                        IsBusy = true;
                        string x10_XTyp7_StreemUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        Helpers.Settings.svDF_XTyp10x7_Streem = await httpClient.GetStringAsync(x10_XTyp7_StreemUri);
                        IsBusy = false;
                    }
                    catch (Exception)
                    { IsBusy = false; }


                    try
                    {
                        xOpX = 10;
                        intA = 8;                                     //num case uof op Type  
                        IsBusy = true;
                        string x10_XTyp8_StreemUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        Helpers.Settings.svDF_XTyp10x8_Streem = await httpClient.GetStringAsync(x10_XTyp8_StreemUri);
                        IsBusy = false;
                    }
                    catch (Exception)
                    { IsBusy = false; }

                    try
                    {
                        xOpX = 141;
                        IsBusy = true;
                        intA = Helpers.Settings.svSYS_AccNo;
                        string x141_StreemUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        Helpers.Settings.svDF_ABC_141_Streem = await httpClient.GetStringAsync(x141_StreemUri);
                        IsBusy = false;
                    }
                    catch (Exception)
                    { IsBusy = false; }
                }
                else
                if (item.INTX_B == 7)
                {
                    // Type 7 fills the same op 28 setting as types 3 to 5, then the op 10 intA 8
                    // setting that type 6 also fills, then op 148.
                    try
                    {
                        xOpX = 28;
                        IsBusy = true;
                        intA = Helpers.Settings.svSYS_AccNo;
                        string x28_StreemUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        Helpers.Settings.svDF_ABC_28_Streem = await httpClient.GetStringAsync(x28_StreemUri);
                        IsBusy = false;
                    }
                    catch (Exception)
                    { IsBusy = false; }


                    try
                    {
                        xOpX = 10;
                        intA = 8;                                     //num case uof op Type  
                        IsBusy = true;
                        string x10_XTyp8_StreemUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        Helpers.Settings.svDF_XTyp10x8_Streem = await httpClient.GetStringAsync(x10_XTyp8_StreemUri);
                        IsBusy = false;
                    }
                    catch (Exception)
                    { IsBusy = false; }

                    try
                    {
                        xOpX = 148;
                        IsBusy = true;
                        intA = Helpers.Settings.svSYS_AccNo;
                        string x148_StreemUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        Helpers.Settings.svDF_ABC_148_Streem = await httpClient.GetStringAsync(x148_StreemUri);
                        IsBusy = false;
                    }
                    catch (Exception)
                    { IsBusy = false; }

                }
                else
                if (item.INTX_B == 9)
                {   //X10 type 9

                    // Type 9 fetches only op 10 with intA 9.
                    try
                    {
                        xOpX = 10;
                        intA = 9;                                     //num case uof op Type  
                        IsBusy = true;
                        string x10_XTyp9_StreemUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        Helpers.Settings.svDF_XTyp10x9_Streem = await httpClient.GetStringAsync(x10_XTyp9_StreemUri);
                        IsBusy = false;
                    }
                    catch (Exception)
                    { IsBusy = false; }
                }
                else
                if (item.INTX_B == 13) // strx_a Uhf_Letter
                {
                    // Type 13 fetches op 149 with the account number into its own setting.
                    try
                    {
                        xOpX = 149;
                        IsBusy = true;
                        intA = Helpers.Settings.svSYS_AccNo;
                        string x149_StreemUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        Helpers.Settings.svDF_ABC_149_Streem = await httpClient.GetStringAsync(x149_StreemUri);
                        IsBusy = false;
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                    }
                }
                else
                if (item.INTX_B == 16) // strx_a Uhf_Letter
                {
                    try
                    {
                        xOpX = 28;
                        IsBusy = true;
                        intA = Helpers.Settings.svSYS_AccNo;
                        string x28_StreemUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        Helpers.Settings.svDF_ABC_28_Streem = await httpClient.GetStringAsync(x28_StreemUri);
                        IsBusy = false;
                    }
                    catch (Exception)
                    { IsBusy = false; }
                }

                // Every type except 1 reaches this point. That includes types with no prefetch
                // branch, such as 8 or 10, which open their page with nothing fetched.
                IsBusy = false;
                try
                {
                    // The page name is the type number appended to a fixed prefix: INTX_B 6 gives
                    // QuraanWordsAna.Views.Op_page_6. Type.GetType returns null when no such type
                    // exists; CreateInstance then throws ArgumentNullException, which lands in the
                    // catch and shows the alert.
                    var pageType =
                     Type.GetType("QuraanWordsAna.Views." + "Op_page_" + item.INTX_B);
                    // The type needs a public parameterless constructor; if that constructor
                    // throws, control also ends in the alert.
                    var page = Activator.CreateInstance(pageType);

                    // An instance that is not a Page is dropped, with no navigation and no alert.
                    if (page is Page opPage)
                    {
                        await Navigation.PushModalAsync(opPage);
                    }
                }
                catch (Exception)
                {

                    await DisplayAlert("تنبيه!!", " العملية غير موجودة أو أنك لم تقم بتنزيل أخر تحديث", "موافق");
                }
            }


            // Clears the highlight so the same row can be chosen again. This raises the event once
            // more with a null item, which the type test at the top handles.
            ItemsListView.SelectedItem = null;
        }


        /// <summary>
        /// Plays the scale pulse, then closes this modal page. The pulse is awaited in full, so the
        /// pop starts about 350 ms after the tap (100 + 150 + 100).
        /// </summary>
        async void arr2back_Clicked(System.Object sender, System.EventArgs e)
        {
            var animtionButton = arr2back;

            await animtionButton.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await animtionButton.ScaleTo(1, 100, Easing.CubicIn);

            try
            {
                // Any error from the pop is dropped by the empty catch.
                await Navigation.PopModalAsync();
            }
            catch (Exception)
            { }

        }

        /// <summary>
        /// Fetches the usage guide for this page, keyed by App.GuideSys and PGnAM, stores it in
        /// svDF_AppUseGuideStreem, then opens AAPageInfo with the page name and its display name.
        /// The pause here is 300 ms, twice that of the other buttons.
        /// </summary>
        async void PgInfo_Clicked(object sender, System.EventArgs e)
        {
            var animtinButton = PgInfo;
            await animtinButton.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await animtinButton.ScaleTo(1, 100, Easing.CubicIn);

            // Connectivity only reports network state. A request can still fail while online; the
            // catch then clears the busy flag and opens nothing.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    IsBusy = true;
                    Helpers.Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAppUseGuide/" + App.GuideSys.ToString() + "/" + PGnAM);
                    IsBusy = false;
                    // The page is pushed only after the guide string is stored, so it is already
                    // in Settings when AAPageInfo is built.
                    await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam));
                }
                catch (Exception)
                { IsBusy = false; }

            }
            else
            {
                IsBusy = false;
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
            }

        }


        /// <summary>
        /// Loads the user's own references (op 6) and shows them in APopupRefXList, passing
        /// Op_page_101 as the page name along with the title string.
        /// </summary>
        async void refxSp_Clicked(System.Object sender, System.EventArgs e)
        {
            var animtionButton = refxSp;
            await animtionButton.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await animtionButton.ScaleTo(1, 100, Easing.CubicIn);

            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    IsBusy = true;
                    xOpX = 6;  // spref
                    // Unlike the other handlers, the account number goes into intB here while intA
                    // keeps its last value. intB stays changed for later requests, including those
                    // in ShdAnaRef.
                    intB = Convert.ToInt32(EntAccID.Text);
                    IsBusy = true;
                    string x6SpRefUri1 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                    // The stream is nulled before the request, so a failed request leaves the
                    // setting null rather than holding the previous list, and no popup opens.
                    Helpers.Settings.svDF_ABC_R_Streem = null;
                    Helpers.Settings.svDF_ABC_R_Streem = await httpClient.GetStringAsync(x6SpRefUri1);
                    IsBusy = false;
                    String x4PgName1 = "Op_page_101";
                    String x4Title1 = "مرجعياتي";

                    await Navigation.PushModalAsync(new APopupRefXList(x4Title1, x4PgName1, true));
                }
                catch (Exception)
                { IsBusy = false; }
            }
            else
            {
                IsBusy = false;
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
            }

        }


        /// <summary>
        /// Loads public references (op 7) into the same svDF_ABC_R_Streem setting the personal list
        /// uses, then opens APopupRefXList with Op_page_102.
        /// </summary>
        async void refxPub_Clicked(System.Object sender, System.EventArgs e)
        {
            var animtionButton = refxPub;
            await animtionButton.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await animtionButton.ScaleTo(1, 100, Easing.CubicIn);
            // The test is strictly greater: a count of 1001 asks for confirmation, 1000 does not.
            // The count comes from ShdAnaRef; if that has not run, or op 27 failed, it is zero and
            // no prompt appears.
            if (PubWOxRefCnt > 1000)
            {
                var logoutpopyesno =
                        await DisplayAlert("تنبيه", "عدد المشاركات العامة كبير جدا .. ( ~ " + PubWOxRefCnt.ToString() + " ) قد يستغرق وقتا طويلا ... هل تريد عرضها على اية حال ..؟", "نعم", "لا");
                // Choosing the second button returns before any network check or request.
                if (logoutpopyesno == false)
                { return; }
            }

            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    IsBusy = true;
                    // Op 7 sends the account number in intA and the public-page user value in
                    // intE. intB still holds whatever the last handler left, such as the selected
                    // type or the account number from the personal button.
                    xOpX = 7;  // Pubref
                    intA = Convert.ToInt32(EntAccID.Text);
                    intE = Helpers.Settings.svSYSpub_PubPageUser;
                    IsBusy = true;
                    string x7_PubRefUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                    Helpers.Settings.svDF_ABC_R_Streem = null;
                    Helpers.Settings.svDF_ABC_R_Streem = await httpClient.GetStringAsync(x7_PubRefUri);
                    IsBusy = false;
                    String x4PgName2 = "Op_page_102";
                    String x4Title2 = "مرجعيات عامة";

                    await Navigation.PushModalAsync(new APopupRefXList(x4Title2, x4PgName2, true));

                }
                catch (Exception)
                { IsBusy = false; }
            }
            else
            {
                IsBusy = false;
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
            }

        }

        /// <summary>
        /// Loads the user's own comparative searches (op 64) into slcSrchNoPub instead of opening
        /// a page. It warns on SpSrchCnt over 1000, as the public searches button does on its count.
        /// </summary>
        async void srchxSp_Clicked(object sender, System.EventArgs e)
        {

            var animtinButton = srchxSp;
            await animtinButton.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await animtinButton.ScaleTo(1, 100, Easing.CubicIn);

            // The count tested here is the one op 65 stores in ShdAnaRef; it reads zero until that
            // request succeeds.
            if (SpSrchCnt > 1000)
            {
                var logoutpopyesno =
                        await DisplayAlert("تنبيه", "عدد الأبحاث المقارنة كبير جدا .. ( ~ " + SpSrchCnt.ToString() + " ) قد يستغرق وقتا طويلا ... هل تريد عرضها على اية حال ..؟", "نعم", "لا");
                if (logoutpopyesno == false)
                { return; }
            }

            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                // IsBusy is set before the request and cleared once the response arrives but
                // before parsing, so the indicator does not cover deserialization or sorting.
                IsBusy = true;
                try
                {   // load all
                    xOpX = 64;
                    // Non-numeric EntAccID text throws here; the catch clears the busy flag and
                    // slcSrchNoPub keeps its previous items.
                    intA = Convert.ToInt32(EntAccID.Text);
                    intE = Helpers.Settings.svSYSpub_PubPageUser;
                    string x64_AllSrchPubSpUri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                    IsBusy = true;
                    var x64_AllSrchStreem = await httpClient.GetStringAsync(x64_AllSrchPubSpUri);
                    IsBusy = false;
                    var x64_AllSrchPData = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(x64_AllSrchStreem);
                    // When Op43vs1op0vt2 equals 1, only rows whose INTX_D is 0 are kept; any other
                    // value keeps every row. Either way rows are sorted by INTX_A descending, so
                    // values 3, 9, 5 list as 9, 5, 3.
                    if (Op43vs1op0vt2 == 1) // Pub
                    {
                        slcSrchNoPub.ItemsSource = x64_AllSrchPData
                       .Where(x => x.INTX_D == 0)
                       .OrderByDescending(x => x.INTX_A)
                       .ToList();
                    }
                    else
                    {
                        slcSrchNoPub.ItemsSource = x64_AllSrchPData
                                  .OrderByDescending(x => x.INTX_A)
                                  .ToList();
                    }

                    // Focus is set after the new items are assigned, so it acts on the freshly
                    // loaded list.
                    slcSrchNoPub.Focus();
                }
                catch (Exception)
                { IsBusy = false; }
            }
            else
            {
                // When offline, no request is sent and slcSrchNoPub keeps its previous items.
                IsBusy = false;
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
            }


        }


    }
}
