/*
 * Handles the part of a Xamarin.Forms page that sets word ranges for two groups, A and B, copies
 * or moves words between two server-side lists, and loads the words of a chosen aya, all through
 * GET requests to App.AzureBackendUrl. Reads go to /api/SpAdABCGet and writes go to
 * /api/SpQuraanABCSET. Each request picks its operation with xOpX and passes its arguments as URL
 * segments taken from the page's shared fields (intA–intG, strA–strG, strNotX, datA, datB and
 * anaStep). Each request sets only the slots it needs, so the other slots carry whatever an
 * earlier request left there. The raw replies for list 1 and list 2 are kept in ListViewAStreem
 * and ListViewBStreem, and btnAya2shw_Clicked later counts the list 2 reply. IsBusy is set true
 * before each request and false after it, and most catch blocks also reset it.
 */
using System.Collections.Generic;
using System;
using System.Linq;  

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuraanWordsAna.Helpers;
using Newtonsoft.Json;
using QuraanWordsAna.Models;
using System.Net.Http;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_4 : ContentPage
    {

        /// <summary>
        /// For each of FWOxRFGA, TWOxRTGA, FWOxRFGB and TWOxRTGB that is still 0, selects a default
        /// entry in the matching picker. The two "from" values are also set to 1. The only await is
        /// the Task.Delay at the end. So when btnAya2shw_Clicked calls this without awaiting, every
        /// assignment here has already run before the caller goes on.
        /// </summary>
        private async System.Threading.Tasks.Task GetWxQR()
        {
            // Group A's start value, its aya entry and GASuraFW are all set to 1 before
            // GetWOxRbyFGA is called, and only after that is the picker moved to its first entry.
            if(FWOxRFGA == 0)
            {
                FWOxRFGA = 1;
                GAentSuraFAya.Text = "1";
                GASuraFW = 1;
                GetWOxRbyFGA();

                // IsSavedGAF is true only while SelectedIndex is being assigned. Picker raises
                // SelectedIndexChanged synchronously during that assignment, so a handler that
                // reads the flag sees true for changes made here and false for changes made by the
                // user.
                IsSavedGAF = true;
                GAslcSuraF.SelectedIndex = 0;
                IsSavedGAF = false;
            }

            if (TWOxRTGA == 0)
            {                
                IsSavedGAF = true;
                // Index 113 is the picker's 114th entry. Only the picker is set here, and TWOxRTGA
                // itself is not assigned in this method.
                GAslcSuraT.SelectedIndex = 113;
                IsSavedGAF = false;
            }

            if (FWOxRFGB == 0)
            {
                // Unlike group A, only the field and the picker are set for group B. No aya entry
                // or lookup is touched.
                FWOxRFGB = 1;              

                IsSavedGAF = true;
                GBslcSuraF.SelectedIndex = 0;
                IsSavedGAF = false;
            }

            if (TWOxRTGB == 0)
            {
               
                IsSavedGAF = true;
                GBslcSuraT.SelectedIndex = 113;
                IsSavedGAF = false;
            }
            
            await System.Threading.Tasks.Task.Delay(10);
        }



        /// <summary>
        /// Runs the search. Operation 67 builds a readable label for each range end, then operation
        /// 70 asks for the matching data. If any data comes back, Op_page_5_show opens with the
        /// ranges and labels. The button first grows to twice its size and shrinks back, which
        /// takes about 350 ms (100 + 150 + 100) before any request starts.
        /// </summary>
        private async void btnAya2shw_Clicked(object sender, EventArgs e)
        {            
            await btnAya2shw.ScaleTo(2, 100, Easing.CubicInOut);
            await System.Threading.Tasks.Task.Delay(150);
            await btnAya2shw.ScaleTo(1, 100, Easing.CubicIn);


            try
            {
                // SCntFB is the row count of the last list 2 reply stored by the arrow handlers,
                // and it decides whether group B is looked up below. For "[]" it becomes 0. A null
                // stream throws, and an empty one also throws because DeserializeObject gives null
                // and Count then fails; in both cases SCntFB keeps its earlier value.
                var item = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>
                                   (ListViewBStreem);
                SCntFB = item.Count();
            }
            catch (Exception)
            {
                IsBusy = false;
            }
            // Not awaited. As noted on GetWxQR, its defaults are already in place when the next
            // line runs.
            GetWxQR();

            try
            {
                // FilSpAtxt is cleared before the request, so a failure leaves it empty. The end
                // label is later appended to that empty string, so a failed start lookup with end
                // label "y" gives " || y".
                FilSpAtxt = "";
                // Operation 67 uses a single value in intA. intB–intE and the str and dat slots
                // still hold what earlier requests left, and they go into the URL unchanged.
                xOpX = 67;
                intA = FWOxRFGA;
                var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" +
                    intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" +
                    strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" +
                     datA + "/" + datB + "/" + anaStep;
                IsBusy = true;
                var result = await httpClient.GetStringAsync(uri); 
                  IsBusy = false;

                var item = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(result);

                // Only the first row's STRX_C is used. An empty list makes item[0] throw, and that
                // ends in the alert below.
                FilSpAtxt = item[0].STRX_C;
            }
            catch (Exception )
            {
                IsBusy = false;
                await DisplayAlert(" ABC67_FWOxRFGA خطأ", " لم تعرف نطاق البحث ", "ok");
            }


            try
            {
                xOpX = 67;
                intA = TWOxRTGA;
                var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" +
                    intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" +
                    strA + "/" + strB + "/" + strC +  "/" + strD + "/" + strE + "/" +
                     datA + "/" + datB + "/" + anaStep;
                IsBusy = true;
                var result = await httpClient.GetStringAsync(uri); 
                  IsBusy = false;

                var item = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(result);
                // The end label is joined to the start label, so with labels "x" and "y" FilSpAtxt
                // reads "x || y". If this request fails, FilSpAtxt keeps only the start label.
                FilSpAtxt = FilSpAtxt + " || " + item[0].STRX_C;
            }
            catch (Exception )
            {
                IsBusy = false;
                await DisplayAlert("خطأ ABC67_TWOxRTGA", "  لم تعرف نطاق البحث ", "ok");
            }

            // Group B is looked up only when list 2 had at least one row. Otherwise its label is
            // "-", while FWOxRFGB and TWOxRTGB are still passed on unchanged.
            if (SCntFB > 0)
            {
                try
                {
                    FilSpBtxt = "";

                    xOpX = 67;
                    intA = FWOxRFGB;
                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" +
                        intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" +
                        strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" +
                         datA + "/" + datB + "/" + anaStep;
                    IsBusy = true;
                    var result = await httpClient.GetStringAsync(uri);
                  IsBusy = false;

                    var item = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(result);
                    FilSpBtxt = item[0].STRX_C; 
                }

                catch (Exception )
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ ABC67_FWOxRFGB ", " لم تعرف نطاق البحث ", "ok");
                }


                try
                {
                    xOpX = 67;
                    intA = TWOxRTGB;
                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" +
                        intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" +
                        strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" +
                         datA + "/" + datB + "/" + anaStep;
                    IsBusy = true;
                    var result = await httpClient.GetStringAsync(uri);
                  IsBusy = false;

                    var item = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(result);

                    FilSpBtxt = FilSpBtxt + " || " + item[0].STRX_C;
                }
                catch (Exception )
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ ABC67_TWOxRTGB ", " لم تعرف نطاق البحث ", "ok");
                }
            }
            else
            {
                FilSpBtxt = "-"; 
            }
            try
            {
                // Operation 70 needs six numbers. The five int slots take tmpAccNo, SrchFilNo and
                // three range ends, and the sixth, TWOxRTGB, travels as text in strB. These
                // assignments stay in the shared fields after this handler returns.
                Settings.svDF_ShwAyaNList = true; 
                xOpX = 70;
                intA = tmpAccNo;
                intB = SrchFilNo;
                intC = FWOxRFGA;
                intD = TWOxRTGA;
                intE = FWOxRFGB;
                strB = TWOxRTGB.ToString();

                var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" +
                   intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" +
                   strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" +
                    datA + "/" + datB + "/" + anaStep;
                IsBusy = true;
                var result = await httpClient.GetStringAsync(uri); 
                IsBusy = false;
                // The raw reply is saved in Settings before the emptiness check, so an empty reply
                // also replaces the stored stream.
                Settings.svDF_OpVS_Streem = result;

                // A null reply, empty text or an empty JSON array all count as no data. In that
                // case the alert is shown and no page is opened.
                if (result == null || result == "" || result == "[]")
                {
                    await DisplayAlert("خطأ", " البيانات غير متوفرة , تأكد من تحديد نطاق البحث ", "ok");
                }
                else
                {                    

                    // Op_page_5_show receives the file details, the four range ends, tmpAccNo and
                    // both label strings built above.
                    await Navigation.PushModalAsync(new QuraanWordsAna.Views.Op_page_5_show
                    (SrchFilNam, SrchFilNotX, SrchFilNotXBy, SrchFilLinkTyp,
                    SrchPublshd, true, SrchFilNo, FWOxRFGA, TWOxRTGA,
                    FWOxRFGB, TWOxRTGB, 38, tmpAccNo, 1, FilSpAtxt , FilSpBtxt ));
                }
                // tmpAccNo is reset to Settings.svSYS_AccNo after every request here that does not
                // throw, whether or not a page was opened. If the request throws, tmpAccNo keeps
                // its value.
                tmpAccNo = Settings.svSYS_AccNo;




            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }
      


        /// <summary>
        /// Copies or moves the marked words from list 1 to list 2, then reloads both lists. The
        /// first prompt asks about copying. Only if the user declines does a second prompt ask
        /// about moving, so answering no twice changes nothing on the server but still reloads the
        /// lists.
        /// </summary>
        private async void arrowDown_Clicked(object sender, EventArgs e)
        {

            await arrowDown.ScaleTo(2, 100, Easing.CubicInOut);
            await System.Threading.Tasks.Task.Delay(100);
            await arrowDown.ScaleTo(1, 100, Easing.CubicIn);

            if (await DisplayAlert("تنبيه", "هل تريد بالتاكيد تحديد الكلمات "
                     + " في المجموعة الأولى "
                         + " ونسخها الى المجموعة الأخرى..؟", "نعم", "لا"))
            {
                FileAB = 1;
                try
                {
                    // Operation 47 is the copy: intC names the source list and intD the target.
                    // The SET endpoint takes anaStep right after the operation number, while the
                    // GET endpoint takes it last, so the two URL shapes are not interchangeable.
                    xOpX = 47;
                    intA = Settings.svSYS_AccNo;
                    intB = SrchFilNo;
                    intC = FileAB; // list 1
                    intD = 2; //save in list 2
                    var uri = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno + "/" + xOpX + "/" + anaStep + "/" +
                        intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + intF + "/" + intG + "/" +
                        strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" +
                        datA + "/" + datB;
                    IsBusy = true;
                    var result = await httpClient.GetStringAsync(uri);
                    IsBusy = false;
                    // The reply is expected to be a number. Non-numeric text makes Convert.ToInt32
                    // throw, the catch absorbs it, and the lists reload either way.
                    var AddItem = Convert.ToInt32(result);

                }
                catch (Exception)
                {
                    IsBusy = false;
                }

            }
            else
  if (await DisplayAlert("تنبيه", "هل تريد نقلها - ( بدون الاحتفاظ بنسخة منها ) " +
                         "- الى المجموعة الأخرى..؟", "نعم", "لا"))
            {
                FileAB = 1;
                try
                {
                    // Operation 46 is the move that the second prompt offers. It uses the same
                    // source and target slots as the copy above.
                    xOpX = 46;
                    intA = Settings.svSYS_AccNo;
                    intB = SrchFilNo;
                    intC = FileAB; // list 1
                    intD = 2; //save in list 2
                    var uri = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno + "/" + xOpX + "/" + anaStep + "/" +
                      intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + intF + "/" + intG + "/" +
                      strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" +
                      datA + "/" + datB;

                    IsBusy = true;
                    var result = await httpClient.GetStringAsync(uri); 
                    IsBusy = false;
                    var DelItem = Convert.ToInt32(result);

                }
                catch (Exception)
                {
                    IsBusy = false;
                }

            }

            // Both lists and their counts are cleared first, so a failed or empty reload leaves
            // them empty (count 0) instead of showing old rows.
            ItemsListViewA.ItemsSource = null; SrchCntFindA = "0";
            ItemsListViewB.ItemsSource = null; SrchCntFindB = "0";

            try
            {
                // Operation 36 reads one list, chosen by intC (1 here, 2 below). intD is not
                // reset, so after a copy or move this URL still carries the target list number in
                // that slot.
                xOpX = 36;
                intA = Settings.svSYS_AccNo;
                intB = SrchFilNo;
                intC = 1;
                var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" +
                    intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" +
                    strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" +
                     datA + "/" + datB + "/" + anaStep;
                IsBusy = true;
                var result = await httpClient.GetStringAsync(uri);
                IsBusy = false;

                // ListViewAStreem holds the raw reply, even when the reply is empty.
                ListViewAStreem = result;

                if (result != null && result != "" && result != "[]")
                {
                    var item = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>
                                       (ListViewAStreem);

                    // Rows are shown sorted by STRX_A, and the count label takes the form " ( n
                    // )", for example " ( 12 )" for twelve rows.
                    ItemsListViewA.ItemsSource = item.OrderBy(x => x.STRX_A).ToList();
                    SrchCntFindA = " ( " + item.Count().ToString() + " )";

                }
            }
            catch (Exception)
            {
                IsBusy = false;
            }
            try
            {
                xOpX = 36;
                intA = Settings.svSYS_AccNo;
                intB = SrchFilNo;
                intC = 2;

                ItemsListViewB.ItemsSource = null;

                var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" +
                    intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" +
                    strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" +
                     datA + "/" + datB + "/" + anaStep;
                IsBusy = true;
                var result = await httpClient.GetStringAsync(uri);
                IsBusy = false;

                // btnAya2shw_Clicked counts the rows of this stored reply. A stored "[]" therefore
                // gives it a count of 0 and makes it skip group B.
                ListViewBStreem = result;
                // On an empty reply the list stays cleared, and SrchCntFindB stays at the 0 set
                // above.
                if (result != null && result != "" && result != "[]")
                {
                    var item = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>
                                             (ListViewBStreem);

                    ItemsListViewB.ItemsSource = item.OrderBy(x => x.STRX_A).ToList();
                    SrchCntFindB = " ( " + item.Count().ToString() + " )";

                }
            }
            catch (Exception)
            {
                IsBusy = false;
            }



        }


        /// <summary>
        /// Mirrors arrowDown_Clicked in the other direction, with list 2 as the source and list 1
        /// as the target. It uses the same copy-then-move prompts, the same operations 47 and 46,
        /// and the same reload of both lists afterwards.
        /// </summary>
        private async void arrowUp_Clicked(object sender, EventArgs e)
        {

            await arrowUp.ScaleTo(2, 100, Easing.CubicInOut);
            await System.Threading.Tasks.Task.Delay(100);
            await arrowUp.ScaleTo(1, 100, Easing.CubicIn);


            if (await DisplayAlert("تنبيه", "هل تريد بالتاكيد تحديد الكلمات "
                         + " في المجموعة "
                             + " ونسخها الى المجموعة الأولى "
                         + "مع الاحتفاظ بالكلمات في المجموعتين ..؟", "نعم", "لا"))
            {
                // FileAB = 2 makes list 2 the source, and intD = 1 sends the words to list 1.
                FileAB = 2;
                try
                {
                    xOpX = 47;
                    intA = Settings.svSYS_AccNo;
                    intB = SrchFilNo;
                    intC = FileAB; // list 2
                    intD = 1; //save in list 1
                    var uri = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno + "/" + xOpX + "/" + anaStep + "/" +
                        intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + intF + "/" + intG + "/" +
                       strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" +
                       datA + "/" + datB;
                    IsBusy = true;
                    var result = await httpClient.GetStringAsync(uri);
                    IsBusy = false;
                    var AddItem = Convert.ToInt32(result);

                }
                catch (Exception)
                {
                    IsBusy = false;
                }

            }
            else
            if (await DisplayAlert("تنبيه", "هل تريد نقلها - ( بدون الاحتفاظ بنسخة منها ) " +
                        "- الى المجموعة الأولى ..؟", "نعم", "لا"))
            {
                FileAB = 2;
                try
                {
                    xOpX = 46;
                    intA = Settings.svSYS_AccNo;
                    intB = SrchFilNo;
                    intC = FileAB; // list 2
                    intD = 1; //save in list 1
                    var uri = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno + "/" + xOpX + "/" + anaStep + "/" +
                      intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + intF + "/" + intG + "/" +
                      strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" +
                      datA + "/" + datB;

                    IsBusy = true;
                    var result = await httpClient.GetStringAsync(uri);
                    IsBusy = false;

                    var DelItem = Convert.ToInt32(result);

                }
                catch (Exception)
                {
                    IsBusy = false;
                }

            }

            ItemsListViewA.ItemsSource = null; SrchCntFindA = "0";
            ItemsListViewB.ItemsSource = null; SrchCntFindB = "0";

            try
            {
                // List 1 is reloaded first, then list 2, both with operation 36. ListViewBStreem
                // is refreshed here too, so the next search sees the new list 2 count.
                xOpX = 36;
                intA = Settings.svSYS_AccNo;
                intB = SrchFilNo;
                intC = 1;

                var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" +
                    intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" +
                    strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" +
                     datA + "/" + datB + "/" + anaStep;
                IsBusy = true;
                var result = await httpClient.GetStringAsync(uri);
                IsBusy = false;

                ListViewAStreem = result;

                if (result != null && result != "" && result != "[]")
                {
                    var item = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>
                                       (ListViewAStreem);

                    ItemsListViewA.ItemsSource = item.OrderBy(x => x.STRX_A).ToList();
                    SrchCntFindA = " ( " + item.Count().ToString() + " )";

                }
            }
            catch (Exception)
            {
                IsBusy = false;
            }
            try
            {
                xOpX = 36;
                intA = Settings.svSYS_AccNo;
                intB = SrchFilNo;
                intC = 2;

                ItemsListViewB.ItemsSource = null;

                var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" +
                    intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" +
                    strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" +
                     datA + "/" + datB + "/" + anaStep;
                IsBusy = true;
                var result = await httpClient.GetStringAsync(uri);
                IsBusy = false;

                ListViewBStreem = result;
                if (result != null && result != "" && result != "[]")
                {
                    var item = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>
                                             (ListViewBStreem);

                    ItemsListViewB.ItemsSource = item.OrderBy(x => x.STRX_A).ToList();
                    SrchCntFindB = " ( " + item.Count().ToString() + " )";

                }
            }
            catch (Exception)
            {
                IsBusy = false;
            }

        }

        /// <summary>
        /// Asks for the words of one aya at group B's end position, using operation 246 with the
        /// sura number in intA and the aya in intB. ImgtSuraFW and xOpX are set before parsing, so
        /// they keep their new values even when parsing fails and no request is sent.
        /// </summary>
        private void ImgGBentSuraTW_Clicked(object sender, EventArgs e)
        {
            ImgtSuraFW = 4;
            xOpX = 246;
            // Convert.ToInt16 accepts only -32768 to 32767. Empty or non-numeric text throws here,
            // and the handler then returns without a request.
            try
            {
                // A null Text does not throw, because Convert.ToInt16 returns 0 for a null string,
                // and the request is then sent with 0.
                intA = Convert.ToInt16(EntGBslcSuraT.Text);
                intB = Convert.ToInt16(GBentSuraTAya.Text);
            }
            catch (Exception)
            {
                return;
            }
            // GetImgAyaWordS reads xOpX, intA and intB from the shared fields, so they must be set
            // before this call.
            GetImgAyaWordS();
        }

        [Obsolete]
        private void GBentSuraTW_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                // On Android leaving the field also applies the value, as for the other range
                // fields. On other platforms only Completed does. Null text throws and is
                // swallowed by the catch.
                if (GBentSuraTW.Text.Length > 0
                     && Device.OS == TargetPlatform.Android)
                {
                    GetWOxRbyTGB();
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Applies the entered value through GetWOxRbyTGB when there is text. A null Text throws on
        /// Length, and the empty catch ignores it.
        /// </summary>
        private void GBentSuraTW_Completed(object sender, EventArgs e)
        {
            try
            {
                if (GBentSuraTW.Text.Length > 0)
                {
                    GetWOxRbyTGB();
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// GBsuraTaya returns a Task that is not awaited here. It catches its own exceptions
        /// inside, so nothing escapes from the discarded task.
        /// </summary>
        private void GBentSuraTAya_Completed(object sender, EventArgs e)
        {
            try
            {
                if (GBentSuraTAya.Text.Length > 0)
                {
                    GBsuraTaya();
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Counterpart of GBentSuraTAya_Completed that runs only on Android, when the field loses
        /// focus.
        /// </summary>
        [Obsolete]
        private void GBentSuraTAya_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (GBentSuraTAya.Text.Length > 0
                     && Device.OS == TargetPlatform.Android)
                {
                    GBsuraTaya();
                }

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// DoGBslcSuraT runs first, then the picker moves to the typed number minus one, so "5"
        /// selects index 4. Non-numeric text throws after DoGBslcSuraT has already run, and the
        /// picker stays as it was.
        /// </summary>
        private void EntGBslcSuraT_Completed(object sender, EventArgs e)
        {
            try
            {
                if (EntGBslcSuraT.Text.Length > 0)
                {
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

        /// <summary>
        /// Counterpart of EntGBslcSuraT_Completed that runs only on Android, when the field loses
        /// focus.
        /// </summary>
        [Obsolete]
        private void EntGBslcSuraT_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (EntGBslcSuraT.Text.Length > 0
                     && Device.OS == TargetPlatform.Android)
                {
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

        /// <summary>
        /// Sends whatever operation and arguments the caller left in xOpX and the shared slots, and
        /// stores the raw reply in Res246Streem. The rows are then shown in ItemsListViewAyaW
        /// sorted by INTX_A. Because the method is async void, callers cannot await it, and the
        /// list fills after they return.
        /// </summary>
        private async void GetImgAyaWordS()
        {
            try
            {

                var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" +
                    intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" +
                    strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" +
                     datA + "/" + datB + "/" + anaStep;
                IsBusy = true;
                var result = await httpClient.GetStringAsync(uri);

                Res246Streem = result;
                IsBusy = false;

                // The list is emptied before the new rows are set. If deserialization or sorting
                // throws (an empty reply deserializes to null), the list stays empty and the alert
                // shows the exception text.
                ItemsListViewAyaW.ItemsSource = null;

                var item2 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>
                                   (Res246Streem);

                ItemsListViewAyaW.ItemsSource = item2.OrderBy(x => x.INTX_A).ToList();

                ShwListAyaW = true;


            }
            catch (Exception e)
            {
                await DisplayAlert("خطأ  " , " لم تحدد الاية "+e, "ok");
            }
        }

        /// <summary>
        /// Uses operation 19 to look up a value for group B's end sura and aya, stores the first
        /// row's INTX_A in SuraDataWcnt and GBSuraTW, and then calls GetWOxRbyTGB. GetWOxRbyTGB
        /// also runs after an empty reply or an empty sura field, with GBSuraTW unchanged. Only an
        /// exception skips it.
        /// </summary>
        private async System.Threading.Tasks.Task GBsuraTaya()
        {
            try
            {
                // Only an empty string skips the request. A null Text passes this test, and
                // Convert.ToInt32 turns it into 0. Non-numeric text throws, which also skips
                // GetWOxRbyTGB.
                if (EntGBslcSuraT.Text != "")
                {

                    xOpX = 19;
                    intA = Convert.ToInt32(EntGBslcSuraT.Text);
                    intB = Convert.ToInt32(GBentSuraTAya.Text);

                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" +
                        intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" +
                        strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" +
                        datA + "/" + datB + "/" + anaStep;
                    IsBusy = true;
                    var result = await httpClient.GetStringAsync(uri);
                    IsBusy = false;

                    if (result == null || result == "" || result == "[]")
                    {
                        IsBusy = false;
                    }
                    else
                    {
                        var item = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>
                                     (result);

                        // Only the first row is read, and its INTX_A goes through Convert.ToInt32
                        // before it is stored in both fields.
                        SuraDataWcnt = Convert.ToInt32(item[0].INTX_A);
                        GBSuraTW = SuraDataWcnt;
                    }


                }

                GetWOxRbyTGB();
            }
            catch (Exception)
            {
            }
        }


    }
}
