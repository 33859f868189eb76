/************************************************ Op_page_4.xaml.cs *****************************************
===========================================================================================================
                    تفاصيل البحث عن الكلمات المتشابهة اكثر من سابقاتها بالسور
===========================================================================================================
 Name                 Type                 Description
 ================================================================================================= 
 svSYS_AccNo          int                  رقم الحساب  
 svSYS_FWOxRFGA       int                  نطاق البحث من الكلمة المرجعية
 svSYS_TWOxRTGA       int                  نطاق البحث الى الكلمة المرجعية
 svSYS_FWOxRFGB       int                  نطاق البحث من الكلمة تحت الفحص
 svSYS_TWOxRTGB       int                  نطاق البحث من الكلمة تحت الفحص
----------------------------------------------------------------------------------------------------------- 
  API => SpAdABCGet ==>
     XopX = 36         ListView                       عرض الكلمات القرانية
     XopX = 38         QuraanWordsAna.Models.sp_MobApp_ABC_Get   تفاصيل البحث
     XopX = 20         Selected                       اختيار سورة 
     XopX = 29         GetWOxRbyFG                    اختيار جزء كلمة
     XopX = 67         FilSpAtxt                      قراءة نص التنبيه
     XopX = 21         EnW/M/L Settings               سجل البحث
  API => SpQuraanABCSET ==>
     XopX = 18         OnItemSelectedB                حذف الكلمة من البحث
-----------------------------------------------------------------------------------------------------------

*/
///

using System;
using System.Collections.Generic;                 // List
using System.Linq;                                // LINQ
using Xamarin.Forms;                              // All the Xamarin.Forms  
using Xamarin.Forms.Xaml;                         // [XamlCompilation(XamlCompilationOptions.Compile)]
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuraanWordsAna.Models;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.ViewModels;
using System.Threading.Tasks;
using Xamarin.Essentials;
///
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Extensions;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_4: ContentPage
    {
        /*********************************************** Change B-AYAH ***********************************************/
        /// <summary>
        /// اختيار من قائمة الكلمات القرانية المدخلة (ب) 
        /// XopX = 18 / XopX = 36
        /// حذف الكلمة من البحث وتحديث القائمة
        /// </summary>
        private async void OnItemSelectedB(object sender, SelectedItemChangedEventArgs e)
        {
            // Handles a tap on a row of list B. After the user confirms, it asks the server to
            // drop that word from the saved search (step 18), then reloads list B and its count
            // (step 36). If the user declines, the list is left as it was.
            QuraanWordsAna.Models.sp_MobApp_ABC_Get item;
            // FileAB = 2 marks group B. It is sent as intC in both the delete request and the
            // reload request, so the server acts on the B word list. It is set before the try and
            // keeps this value after the handler returns.
            FileAB = 2;
            try
                {
                    // The selection arrives as an object, and a failed cast gives null, which
                    // returns at once. This early return matters because clearing SelectedItem at
                    // the end of this handler raises the event again with a null item.
                    item = e.SelectedItem as QuraanWordsAna.Models.sp_MobApp_ABC_Get;              // Get Record
                    if (item == null) { return; }
                    ///
                    bool answer = await DisplayAlert("تنبيه","هل تريد بالتاكيد حذف الكلمة من البحث ..؟", "نعم", "لا");     // Delete record
                    // DisplayAlert returns true only for the first (accept) button. On false
                    // nothing is deleted or reloaded, but the selection is still cleared further
                    // down.
                    if (answer)
                    {
                    // The list and its count are emptied before the server call. If either call
                    // throws, or the group is left empty, it stays empty (count 0).
                    ItemsListViewB.ItemsSource = null; SrchCntFindB = "0";
                    try
                    {
                        /*********************************************************/
                        /* SpQuraanABCSET                                        */
                        /* XopX = 18                                             */
                        /* intA = @AccNo AccNo                                   */
                        /* intB = @SrchFilNo     SrchFilNo                       */
                        /* intC = @FileAB        FileAB                          */
                        /* strA = Wrod      حذف الكلمة   StrAWord                 */
                        /*********************************************************/
                        xOpX = 18;
                        // xOpX, intA…intG, strA…strG and the date fields are page-wide and shared
                        // by every request on this page. Only the fields set here change; the rest
                        // carry whatever the last request left in them. Each URL is built from
                        // their values before its first await, so a field changed during a request
                        // does not alter that request.
                        intA = Helpers.Settings.svSYS_AccNo;
                        intB = SrchFilNo;
                        intC = FileAB;
                        strA = item.STRX_A;                                                        // STRX_A = الكلمة القرانية

                        // Every value becomes one path segment in a fixed order that the
                        // SpQuraanABCSET route reads by position: school number, step, anaStep,
                        // seven ints, seven strings, strNotX and two dates. Adding or moving a
                        // field shifts every segment after it. Here anaStep comes third, while
                        // every SpAdABCGet URL in this class puts it last.
                        string _itm88_url = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno.ToString() +
                                                            "/" + xOpX.ToString() +
                                                            "/" + anaStep.ToString() +
                                                            "/" + intA.ToString() +
                                                            "/" + intB.ToString() +
                                                            "/" + intC.ToString() +
                                                            "/" + intD.ToString() +
                                                            "/" + intE.ToString() +
                                                            "/" + intF.ToString() +
                                                            "/" + intG.ToString() +
                                                            "/" + strA +
                                                            "/" + strB +
                                                            "/" + strC +
                                                            "/" + strD +
                                                            "/" + strE +
                                                            "/" + strF +
                                                            "/" + strG +
                                                            "/" + strNotX +
                                                            "/" + datA +
                                                            "/" + datB;
                        // IsBusy is set true before each request and false after it. Each catch
                        // also clears it, so a failed call does not leave the page marked busy.
                        IsBusy = true;
                        // GetStringAsync throws on a failed connection or a non-success status.
                        // Either one jumps to the inner catch, so the reload below is skipped and
                        // list B stays empty.
                        var contentItem = await httpClient.GetStringAsync(_itm88_url);        //* End Call API
                        IsBusy = false;

                        // The converted value is discarded; the call only checks that the reply is
                        // integer text. Non-numeric text throws FormatException into the inner
                        // catch, so list B is not reloaded and its count stays "0".
                        Convert.ToInt32(contentItem);
                        /************************************************************* Streem B *****************************************************************/
                        /*********************************************************/
                        /* SpAdABCGet                                            */
                        /* XopX = 36                                             */
                        /* intA = @AccNo                                         */
                        /* intB = @SrchFilNo                                     */
                        /* intC = @FileAB             SrchFileName               */
                        /*********************************************************/
                        xOpX = 36;
                        // Step 36 reloads group B for the same account and search file. strA still
                        // holds the deleted word from step 18 and is sent in this URL as well,
                        // together with intD, intE and the string fields left by earlier calls.
                        intA = Helpers.Settings.svSYS_AccNo;
                        intB = SrchFilNo;
                        intC = FileAB;

                        // SpAdABCGet URLs carry the school number and then fourteen segments:
                        // step, intA to intE, strA to strE, datA, datB and anaStep. All such URLs
                        // in this class use this order.
                        string _itm88_urlb = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() +
                                                            "/" + xOpX.ToString() +
                                                            "/" + intA.ToString() +
                                                            "/" + intB.ToString() +
                                                            "/" + intC.ToString() +
                                                            "/" + intD.ToString() +
                                                            "/" + intE.ToString() +
                                                            "/" + strA +
                                                            "/" + strB +
                                                            "/" + strC +
                                                            "/" + strD +
                                                            "/" + strE +
                                                            "/" + datA +
                                                            "/" + datB +
                                                            "/" + anaStep.ToString();
                        IsBusy = true;
                        var contentItemB = await httpClient.GetStringAsync(_itm88_urlb);        //* End Call API
                        IsBusy = false;
                        // The raw JSON is kept in ListViewBStreem, and the deserialization below
                        // reads that field rather than the local. The assignment must therefore
                        // come before it.
                        ListViewBStreem = contentItemB;
                        /************************************************************* Streem B *****************************************************************/
                        /********************************************************************************************/
                        //  عرض قائير النتائج
                        /********************************************************************************************/

                        ///
                        if (contentItemB == "" || contentItemB == null || contentItemB == "[]")
                        { await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok"); }
                        else
                        {
                            // This is reached only for a reply that is not empty and not "[]". If
                            // the JSON does not fit a list of sp_MobApp_ABC_Get, the exception
                            // goes to the inner catch and the list stays empty. An empty reply
                            // instead shows the error alert and leaves the count at "0".
                            var itemsB = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewBStreem);
                            ///
                            ItemsListViewB.ItemsSource = itemsB.OrderBy(x => x.STRX_A).ToList();        // Orderbyaya
                            // Search Count
                            SrchCntFindB = " ( " + itemsB.Count().ToString() + " )";
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure in the delete or the reload ends here without a message. The
                        // list and count keep the emptied state that was set before this try.
                        IsBusy = false;
                    }
                }
                    // Clearing the selection lets the same row be tapped again. It also raises
                    // ItemSelected with a null item, which the null check above turns into an
                    // immediate return. It runs on both the yes and no paths, but not when an
                    // exception reaches the outer catch.
                    ItemsListViewB.SelectedItem = null;
                    
            }
            catch (Exception)
            {
                // The outer catch covers the cast, the confirmation alert and the clearing of the
                // selection. Failures there are silent.
                IsBusy = false;
            }

        } //  OnItemSelectedB 
        /*********************************************** Change B-AYAH ***********************************************/
        /// <summary>
        /// 
        /// XopX = 38
        /// انتقال لصفحة تفاصيل النتائج                                                     
        /// اختيار من عرض النتائج
        /// </summary>
        private async void slcSrchNoPub_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Takes the chosen result row and turns its range fields into readable text for
                // two ranges, then opens the detail page for it. A null selection makes aa null,
                // so the first field read throws into the outer catch and nothing else runs.
                QuraanWordsAna.Models.sp_MobApp_ABC_Get aa = slcSrchNoPub.SelectedItem as QuraanWordsAna.Models.sp_MobApp_ABC_Get;
                // STRX_N to STRX_Q hold numbers as strings and feed FWOxRFGA, TWOxRTGA, FWOxRFGB
                // and TWOxRTGB. Convert.ToInt32 gives 0 for a null string and throws on
                // non-numeric text, which ends the whole handler through the outer catch.
                FWOxRFGA = Convert.ToInt32(aa.STRX_N);
                TWOxRTGA = Convert.ToInt32(aa.STRX_O);
                FWOxRFGB = Convert.ToInt32(aa.STRX_P);
                TWOxRTGB = Convert.ToInt32(aa.STRX_Q);
                // Get FWOxRFGA word                //
                try
                {
                    // FilSpAtxt is cleared first so the second lookup can append to it. Each of
                    // the four step-67 lookups has its own try, so one failure shows its own alert
                    // and the others still run.
                    FilSpAtxt = "";
                    xOpX = 67;
                    // Step 67 looks up a single range bound from intA alone. intB and intC are
                    // sent with whatever earlier requests left in them.
                    intA = FWOxRFGA;
                    var get_item = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() +
                                                               "/" + xOpX.ToString() +
                                                               "/" + intA.ToString() +
                                                               "/" + intB.ToString() +
                                                               "/" + intC.ToString() +
                                                               "/" + intD.ToString() +
                                                               "/" + intE.ToString() +
                                                               "/" + strA +
                                                               "/" + strB +
                                                               "/" + strC +
                                                               "/" + strD +
                                                               "/" + strE +
                                                               "/" + datA +
                                                               "/" + datB +
                                                               "/" + anaStep.ToString();
                    IsBusy = true;
                    // The reply is expected to be a JSON list whose first row carries the bound's
                    // text in STRX_C.
                    var contentItem = await httpClient.GetStringAsync(get_item);        //* End Call API
                    IsBusy = false;
                    var WordItems = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(contentItem);
                    // Only the first row is read. An empty array makes the index throw, which
                    // shows the error alert naming this bound.
                    FilSpAtxt = WordItems[0].STRX_C;
                }
                catch (Exception)
                {
                    // A failure leaves FilSpAtxt as "", so the end-bound text below is appended to
                    // an empty string.
                    IsBusy = false;
                    await DisplayAlert(" ABC67_FWOxRFGA خطأ", " لم تعرف نطاق البحث ", "ok");
                }
                //  Get TWOxRTGA word                //
                try
                {
                    xOpX = 67;
                    // FilSpAtxt is not reset here: the end bound of range A is appended to the
                    // start bound's text.
                    intA = TWOxRTGA;
                    var get_itemT = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() +
                                                               "/" + xOpX.ToString() +
                                                               "/" + intA.ToString() +
                                                               "/" + intB.ToString() +
                                                               "/" + intC.ToString() +
                                                               "/" + intD.ToString() +
                                                               "/" + intE.ToString() +
                                                               "/" + strA +
                                                               "/" + strB +
                                                               "/" + strC +
                                                               "/" + strD +
                                                               "/" + strE +
                                                               "/" + datA +
                                                               "/" + datB +
                                                               "/" + anaStep.ToString();
                    IsBusy = true;
                    var contentItemT = await httpClient.GetStringAsync(get_itemT);      //* End Call API
                    IsBusy = false;
                    var WordItemsT = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(contentItemT);
                    // For example, if the start lookup gives "X" and the end lookup gives "Y",
                    // FilSpAtxt becomes "X || Y". If the start lookup failed, it becomes " || Y".
                    FilSpAtxt = FilSpAtxt + " || " + WordItemsT[0].STRX_C;
                }
                catch (Exception)
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ ABC67_TWOxRTGA", "  لم تعرف نطاق البحث ", "ok");
                }
                // Get FWOxRFGB word                //
                try
                {
                    // Range B follows the same two-lookup pattern, building FilSpBtxt from
                    // FWOxRFGB and TWOxRTGB.
                    FilSpBtxt = "";
                    xOpX = 67;
                    intA = FWOxRFGB;
                    var getitem = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() +
                                                               "/" + xOpX.ToString() +
                                                               "/" + intA.ToString() +
                                                               "/" + intB.ToString() +
                                                               "/" + intC.ToString() +
                                                               "/" + intD.ToString() +
                                                               "/" + intE.ToString() +
                                                               "/" + strA +
                                                               "/" + strB +
                                                               "/" + strC +
                                                               "/" + strD +
                                                               "/" + strE +
                                                               "/" + datA +
                                                               "/" + datB +
                                                               "/" + anaStep.ToString();
                    IsBusy = true;
                    var contentItem = await httpClient.GetStringAsync(getitem);        //* End Call API
                    IsBusy = false;
                    var WordItems = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(contentItem);
                    FilSpBtxt = WordItems[0].STRX_C;
                }
                catch (Exception)
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ ABC67_FWOxRFGB ", " لم تعرف نطاق البحث ", "ok");
                }
                //  Get TWOxRTGB word                //
                try
                {
                    xOpX = 67;
                    intA = TWOxRTGB;
                    var get_itemT = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() +
                                                               "/" + xOpX.ToString() +
                                                               "/" + intA.ToString() +
                                                               "/" + intB.ToString() +
                                                               "/" + intC.ToString() +
                                                               "/" + intD.ToString() +
                                                               "/" + intE.ToString() +
                                                               "/" + strA +
                                                               "/" + strB +
                                                               "/" + strC +
                                                               "/" + strD +
                                                               "/" + strE +
                                                               "/" + datA +
                                                               "/" + datB +
                                                               "/" + anaStep.ToString();
                    IsBusy = true;
                    var contentItemT = await httpClient.GetStringAsync(get_itemT);      //* End Call API
                    IsBusy = false;
                    var WordItemsT = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(contentItemT);
                    // FilSpBtxt ends as "start || end" in the same way as FilSpAtxt. If this
                    // lookup fails, only the start text remains.
                    FilSpBtxt = FilSpBtxt + " || " + WordItemsT[0].STRX_C;
                }
                catch (Exception)
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ ABC67_TWOxRTGB ", " لم تعرف نطاق البحث ", "ok");
                }
                // Step 38 fetches the result details for the chosen row. It runs even when some
                // range lookups above failed; in that case the range texts passed on are partial
                // or empty.
                try
                {
                    // شاشة العرض
                    xOpX = 38;
                    // INTX_C, INTX_A and STRX_N to STRX_P are sent as ints, while STRX_Q, the end
                    // bound of range B, is sent as the string strB. These assignments overwrite
                    // the shared fields, so intA to intE and strB keep these values for later
                    // requests on the page.
                    intA = Convert.ToInt32(aa.INTX_C);            // حساب البحث
                    intB = Convert.ToInt32(aa.INTX_A);            // رقم العنصر
                    intC = Convert.ToInt32(aa.STRX_N);            // عند تحديد جزء      FWOxRFGA
                    intD = Convert.ToInt32(aa.STRX_O);            // عند تحديد جزء      TWOxRTGA
                    intE = Convert.ToInt32(aa.STRX_P);            // عند تحديد جزء      FWOxRFGB
                    strB = aa.STRX_Q;                            // كلمات البحث المولفة منطقيا أو منفردة

                    var get_item = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() +
                                                           "/" + xOpX.ToString() +
                                                           "/" + intA.ToString() +
                                                           "/" + intB.ToString() +
                                                           "/" + intC.ToString() +
                                                           "/" + intD.ToString() +
                                                           "/" + intE.ToString() +
                                                           "/" + strA +
                                                           "/" + strB +
                                                           "/" + strC +
                                                           "/" + strD +
                                                           "/" + strE +
                                                           "/" + datA +
                                                           "/" + datB +
                                                           "/" + anaStep.ToString();
                    IsBusy = true;
                    // A failed request throws into the catch below, so the detail page is not
                    // opened and svDF_OpVS_Streem keeps its previous value.
                    var contentItem = await httpClient.GetStringAsync(get_item);        //* End Call API
                    IsBusy = false;
                    // The raw reply is stored in Helpers.Settings.svDF_OpVS_Streem before the
                    // empty check, so an empty or "[]" reply is stored too. On a non-empty reply
                    // the detail page is pushed modally with the row's fields, step 38, the
                    // constant 1, false and the two range texts.
                    Helpers.Settings.svDF_OpVS_Streem = contentItem;
                    ///
                    if (contentItem == "" || contentItem == null || contentItem == "[]")
                    { await DisplayAlert("خطأ", " البيانات غير متوفرة , تأكد من تحديد نطاق البحث ", "ok"); }
                    else
                    { await Navigation.PushModalAsync(new Views.Op_page_5_show(aa.STRX_A, aa.STRX_B, aa.STRX_C, Convert.ToInt32(aa.INTX_E),
                                                 Convert.ToInt32(aa.INTX_B), false, Convert.ToInt32(aa.INTX_A), Convert.ToInt32(aa.STRX_N),
                                                 Convert.ToInt32(aa.STRX_O), Convert.ToInt32(aa.STRX_P), Convert.ToInt32(aa.STRX_Q),
                                                 38, Convert.ToInt32(aa.INTX_C), 1, FilSpAtxt, FilSpBtxt));
                    }
                    // tmpAccNo takes the account number after either branch of the check above,
                    // but not when an exception was thrown earlier in this try.
                    tmpAccNo = Helpers.Settings.svSYS_AccNo;
                    /****************************************************************************************/
                }
                catch (Exception)
                {
                    // Failures in step 38 or in opening the detail page end here silently, with
                    // IsBusy cleared.
                    IsBusy = false;
                }
            }
            catch (Exception)
            {
                // This is reached when the selection is null or a range field in the row is not
                // numeric. No message is shown.
                IsBusy = false;
            }
        } //  slcSrchNoPub_SelectedIndexChanged
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Publish search settings
        /// XopX = 21
        /// </summary>
        [System.Obsolete]
        private async void btnPublish_Clicked(object sender, EventArgs e)
        {
            // Press animation: the button scales to 2 over 100 ms, holds 150 ms, then returns to 1
            // over 100 ms. The request starts only after the animation finishes.
            await btnPublish.ScaleTo(2, 100, Easing.CubicInOut);        // zoom in publish button
            await Task.Delay(150);                                      //
            await btnPublish.ScaleTo(1, 100, Easing.CubicIn);           // Put back the button to its original size
            GetWxQR();
            try
            {
                //  XopX = 21
                xOpX = 21;
                // Step 21 sets only the account and search file number. intC to intE and the
                // string fields carry over from earlier requests.
                intA = Helpers.Settings.svSYS_AccNo;
                intB = SrchFilNo;
                ///
                var local = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() +
                                                               "/" + xOpX.ToString() +
                                                               "/" + intA.ToString() +
                                                               "/" + intB.ToString() +
                                                               "/" + intC.ToString() +
                                                               "/" + intD.ToString() +
                                                               "/" + intE.ToString() +
                                                               "/" + strA +
                                                               "/" + strB +
                                                               "/" + strC +
                                                               "/" + strD +
                                                               "/" + strE +
                                                               "/" + datA +
                                                               "/" + datB +
                                                               "/" + anaStep.ToString();
                ///
                IsBusy = true;
                // The raw reply goes straight into Helpers.Settings.svDF_ABC_21_Streem with no
                // empty check. If the request throws, the catch runs and the popup is never shown.
                Helpers.Settings.svDF_ABC_21_Streem = await httpClient.GetStringAsync(local);             // end call API

                IsBusy = false;
                // The popup receives the account, the search file number and name, and the four
                // range bounds. The bounds are taken as they stand in the page fields, last set by
                // the GetWOxRby lookups or by a chosen result row.
                var popup_page = new Views.Op_page_4_upd(Helpers.Settings.svSYS_AccNo, SrchFilNo, SrchFilNam, FWOxRFGA, TWOxRTGA, FWOxRFGB, TWOxRTGB);
                // ScaleAnimation brings the popup in from the bottom and takes it out toward the
                // top.
                popup_page.Animation = new Rg.Plugins.Popup.Animations.ScaleAnimation
                {
                    PositionIn = MoveAnimationOptions.Bottom,
                    PositionOut = MoveAnimationOptions.Top
                };
                // The popup is pushed on the Rg.Plugins.Popup stack over this page. A failure
                // while pushing lands in the catch below.
                await PopupNavigation.PushAsync(popup_page);
                IsBusy = false;

            }   // end try 1              
            catch (Exception)
            {
                IsBusy = false;
            }
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// فتح الرابط
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnLinkOpn_Clicked(object sender, EventArgs e)
        {
            // Opens the address held in SrchFilNotXBy in the platform's preferred browser mode.
            // The call is not inside a try, so an invalid address is not caught by this handler.
            await Xamarin.Essentials.Browser.OpenAsync(SrchFilNotXBy, BrowserLaunchMode.SystemPreferred);
        }

        /*********************************************** Change A GBslcSuraF & GBslcSuraT  ***********************************************/
        /// <summary>
        /// Change Moshaf Surah from / Selected
        /// XopX = 29 --------------------------------
        /// exception: IsBusy = false;
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GBslcSuraF_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast and the field reads are outside the try, so a null selection throws from
            // this handler. INTX_A, the sura number, goes to the entry and STRX_A to the label.
            QuraanWordsAna.Models.sp_MobApp_ABC_Get item = GBslcSuraF.SelectedItem as QuraanWordsAna.Models.sp_MobApp_ABC_Get;
            EntGBslcSuraF.Text = item.INTX_A.ToString();
            LblGBslcSuraF.Text = item.STRX_A;
            ///
            /// Reset GBentSuraFAya (1), GBSuraFW (1), FWOxRFGB
            if (IsSavedGBF == false)                                    // input is not saved yet
            {
                // Runs only while IsSavedGBF is false: the aya entry resets to "1", GBSuraFW
                // resets to 1, and the start word of range B is looked up again.
                try
                {
                    GBentSuraFAya.Text = "1";
                    GBSuraFW = 1;
                    // GetWOxRbyFGB is started without await, so this handler returns before the
                    // lookup ends. The lookup reads the word number from GBentSuraFW's text, not
                    // from GBSuraFW, and handles its own errors.
                    GetWOxRbyFGB();
                }
                catch (Exception) { IsBusy = false; }
            }
        }// end GBslcSuraF_SelectedIndexChanged

        /// <summary>
        /// get quraan details
        /// </summary>
        /// <returns></returns>
        private async Task TskGBslcSuraT()
        {
            // Loads data for the sura typed in EntGBslcSuraT and sets the end of range B to that
            // sura's last aya and word count, then looks up the matching word id.
            try
            {
                // These are reset first. On an empty reply they stay at max aya 0, word count 0
                // and min aya 1, and the entries are left unchanged.
                SuraDataMaxAya = 0;
                SuraDataWcnt = 0;
                SuraDataMinAya = 1;
                ///--------------------------------------------------------------------------------------------

                /*  call API SpAdABCGet
                 *  fun = 20
                 *  get sura data
                 */
                xOpX = 20;
                // Convert.ToInt32 throws on empty or non-numeric entry text. The catch below
                // swallows the exception, so no request is made.
                intA = Convert.ToInt32(EntGBslcSuraT.Text);
                var local = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() +
                                                               "/" + xOpX.ToString() +
                                                               "/" + intA.ToString() +
                                                               "/" + intB.ToString() +
                                                               "/" + intC.ToString() +
                                                               "/" + intD.ToString() +
                                                               "/" + intE.ToString() +
                                                               "/" + strA +
                                                               "/" + strB +
                                                               "/" + strC +
                                                               "/" + strD +
                                                               "/" + strE +
                                                               "/" + datA +
                                                               "/" + datB +
                                                               "/" + anaStep.ToString();
                //
                IsBusy = true;
                // A failed request skips both the assignments and GetWOxRbyTGB.
                var contentItem = await httpClient.GetStringAsync(local);
                IsBusy = false;
                //
                if (contentItem == "" || contentItem == null || contentItem == "[]")
                { IsBusy = false; }
                else
                {
                    // Only the first row is read. For example, if it has INTX_C = 7 and INTX_D =
                    // 29, the aya entry shows "7" and GBSuraTW becomes 29.
                    var items = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(contentItem);
                    ///
                    SuraDataMaxAya = Convert.ToInt32(items[0].INTX_C);
                    SuraDataWcnt = Convert.ToInt32(items[0].INTX_D);
                    ///
                    SuraDataMinAya = 1;
                    // The aya entry is set here, but GBentSuraTW's text is not. GetWOxRbyTGB reads
                    // the word number from that entry, not from GBSuraTW.
                    GBentSuraTAya.Text = SuraDataMaxAya.ToString();
                    ///
                    GBSuraTW = SuraDataWcnt;
                }
                // This runs after either branch and is not awaited. On an empty reply it still
                // sends whatever the three end entries of range B already hold.
                GetWOxRbyTGB();
            }
            catch (Exception)
            {
                // Failures here are silent, with IsBusy cleared.
                IsBusy = false;
            }
        }    //  TskGBslcSuraT
        //---------------------------------------------
        private async void GBslcSuraT_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast and the field reads are outside any try, so a null selection throws from
            // this handler.
            QuraanWordsAna.Models.sp_MobApp_ABC_Get s = GBslcSuraT.SelectedItem as QuraanWordsAna.Models.sp_MobApp_ABC_Get;

            EntGBslcSuraT.Text = s.INTX_A.ToString();
            // SuraDataID holds the chosen sura number. GAslcSuraT also sets it, so it holds the
            // value from whichever of the two pickers changed last.
            SuraDataID = Convert.ToInt32(s.INTX_A);
            LblGBslcSuraT.Text = s.STRX_A;
            ///
            if (IsSavedGBT == false)
            {
                // Sura data is fetched only while IsSavedGBT is false. Otherwise only the entry
                // and the label change.
                await TskGBslcSuraT();
            }
        }// end GBslcSuraT_SelectedIndexChanged
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Sura To Selected
        /// XopX =  20 ---------------------------------------
        /// </summary>
        /// <returns></returns>
        private async Task TskGAslcSuraT()
        {
            // Does the same for range A: it fills GAentSuraTAya and GASuraTW, then looks up the
            // end word with GetWOxRbyTGA. SuraDataMaxAya, SuraDataWcnt and SuraDataMinAya are
            // shared with the group B version, so they hold the result of whichever ran last.
            try
            {
                SuraDataMaxAya = 0;
                SuraDataWcnt = 0;
                SuraDataMinAya = 1;
                ///--------------------------------------------------------------------------------------------

                /*  call API SpAdABCGet
                 *  fun = 20
                 *  get sura data
                 */
                xOpX = 20;
                // Throws on empty or non-numeric text in EntGAslcSuraT; the catch below swallows
                // it silently.
                intA = Convert.ToInt32(EntGAslcSuraT.Text);
                var local = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() +
                                                               "/" + xOpX.ToString() +
                                                               "/" + intA.ToString() +
                                                               "/" + intB.ToString() +
                                                               "/" + intC.ToString() +
                                                               "/" + intD.ToString() +
                                                               "/" + intE.ToString() +
                                                               "/" + strA +
                                                               "/" + strB +
                                                               "/" + strC +
                                                               "/" + strD +
                                                               "/" + strE +
                                                               "/" + datA +
                                                               "/" + datB +
                                                               "/" + anaStep.ToString();
                //
                IsBusy = true;
                var contentItem = await httpClient.GetStringAsync(local);
                IsBusy = false;
                //
                if (contentItem == "" || contentItem == null || contentItem == "[]")
                { IsBusy = false; }
                else
                {
                    // Only the first row is read: INTX_C becomes the aya shown in GAentSuraTAya
                    // and INTX_D becomes GASuraTW.
                    var items = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(contentItem);
                    ///
                    SuraDataMaxAya = Convert.ToInt32(items[0].INTX_C);
                    SuraDataWcnt = Convert.ToInt32(items[0].INTX_D);
                    ///
                    SuraDataMinAya = 1;
                    GAentSuraTAya.Text = SuraDataMaxAya.ToString();
                    ///
                    GASuraTW = SuraDataWcnt;
                }
                // This runs without await after either branch, so this task can complete before
                // the end word of range A is set.
                GetWOxRbyTGA();
            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }// end TskGAslcSuraT
        //---------------------------------------------
        /// <summary>
        /// Sura To selected changed
        /// XopX = 20
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void GAslcSuraT_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast and the field reads are outside any try, so a null selection throws from
            // this handler.
            QuraanWordsAna.Models.sp_MobApp_ABC_Get s = GAslcSuraT.SelectedItem as QuraanWordsAna.Models.sp_MobApp_ABC_Get;

            EntGAslcSuraT.Text = s.INTX_A.ToString();
            SuraDataID = Convert.ToInt32(s.INTX_A);
            LblGAslcSuraT.Text = s.STRX_A;
            // Only while IsSavedGAT is false is the sura data reloaded, and this handler awaits
            // that reload.
            if (IsSavedGAT == false)
            {
                await TskGAslcSuraT();
            }
        }// end GAslcSuraT_SelectedIndexChanged
        //-----------------------------------------------------------------------------
        /// <summary>
        /// Sura from selected changed
        /// XopX = 29
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GAslcSuraF_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unlike the group B handler, the cast and reads here are inside the try. A failure
            // clears IsBusy and shows an alert with the exception text; the alert is not awaited
            // because this handler is synchronous.
            try
            {
                QuraanWordsAna.Models.sp_MobApp_ABC_Get item = GAslcSuraF.SelectedItem as QuraanWordsAna.Models.sp_MobApp_ABC_Get;
                EntGAslcSuraF.Text = item.INTX_A.ToString();
                LblGAslcSuraF.Text = item.STRX_A;
                if (IsSavedGAF == false)                                    // input is not saved yet
                {
                    // Resets the aya entry to "1" and GASuraFW to 1, then starts the lookup for
                    // the start word of range A without awaiting it. The lookup reads
                    // GAentSuraFW's text, not GASuraFW.
                    GAentSuraFAya.Text = "1";
                    GASuraFW = 1;
                    GetWOxRbyFGA();
                }
            }
            catch (Exception Y) { IsBusy = false; DisplayAlert("err", " GAslcSuraF " + Y, "ok"); }
        }// end GAslcSuraF_SelectedIndexChanged
        //-----------------------------------------------------------------------------
        /// <summary>
        /// XopX = 29
        /// </summary>
        /// <returns></returns>
        public async Task GetWOxRbyFGA()
        {
            // Looks up the word-position record (step 29) for the sura, aya and word number in
            // range A's start entries, and keeps its id and word text.
            try
            {
                /* call API SpAdABCGet
                 * XopX = 29
                 * get data information from  EntGAslcSuraF ,GAentSuraFAya ,GAentSuraFW
                 */
                if (EntGAslcSuraF.Text != "" && GAentSuraFAya.Text != "" && GAentSuraFW.Text != "" &&
                    EntGAslcSuraF.Text != "0" && GAentSuraFAya.Text != "0" && GAentSuraFW.Text != "0")
                {
                    // This runs only when all three entries are neither "" nor "0". Otherwise the
                    // method returns without a request and FWOxRFGA stays unchanged. Text such as
                    // "00" or " 1" passes the check and is left to Convert.ToInt32.
                    xOpX = 29;
                    intA = Convert.ToInt32(EntGAslcSuraF.Text);
                    intB = Convert.ToInt32(GAentSuraFAya.Text);
                    intC = Convert.ToInt32(GAentSuraFW.Text);
                    // For example, sura 2, aya 255 and word 3 give .../29/2/255/3/ followed by
                    // intD, intE and the rest. anaStep is appended without ToString here, which
                    // string concatenation does on its own.
                    var local = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() +
                                                               "/" + xOpX.ToString() +
                                                               "/" + intA.ToString() +
                                                               "/" + intB.ToString() +
                                                               "/" + intC.ToString() +
                                                               "/" + intD.ToString() +
                                                               "/" + intE.ToString() +
                                                               "/" + strA +
                                                               "/" + strB +
                                                               "/" + strC +
                                                               "/" + strD +
                                                               "/" + strE +
                                                               "/" + datA +
                                                               "/" + datB +
                                                               "/" + anaStep;
                    //
                    IsBusy = true;
                    // A failed request throws into the catch, which shows the exception text.
                    var contentItem = await httpClient.GetStringAsync(local);
                    IsBusy = false;
                    //
                    if (contentItem == "" || contentItem == null || contentItem == "[]")
                    { IsBusy = false; }
                    else
                    {
                        // Only the first row is used: INTX_A becomes FWOxRFGA and is copied to
                        // svSYS_FWOxRFGA, and STRX_A is kept as FWOxRFGAWRD. An empty reply leaves
                        // all three unchanged.
                        var items = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(contentItem);
                        ///
                        FWOxRFGA = Convert.ToInt32(items[0].INTX_A);                //
                        Helpers.Settings.svSYS_FWOxRFGA = FWOxRFGA;              // Selected from
                        FWOxRFGAWRD = items[0].STRX_A;
                    }
                }
            }
            catch (Exception Y)
            {
                // This alert is shown from an async Task that its callers on this page start
                // without awaiting. It can therefore appear after the calling handler has
                // returned.
                IsBusy = false;
                await DisplayAlert("err", " GetWOxRbyFGA " + Y, "ok");
            }
        } // GetWOxRbyFGA
        //-----------------------------------------------------------------------------
        /// <summary>
        /// XopX = 29
        /// </summary>
        /// <returns></returns>
        public async Task GetWOxRbyTGA()
        {
            // Same lookup for the end of range A, using the GA To entries and the same guard. It
            // sets TWOxRTGA, svSYS_TWOxRTGA and TWOxRTGAWRD. Unlike the other three lookups, its
            // catch shows no message.
            try
            {
                /* call API SpAdABCGet
                 * XopX = 29
                 * get data information from  EntGAslcSuraT ,GAentSuraTAya ,GAentSuraTW
                 */
                if (EntGAslcSuraT.Text != "" && GAentSuraTAya.Text != "" && GAentSuraTW.Text != "" &&
                    EntGAslcSuraT.Text != "0" && GAentSuraTAya.Text != "0" && GAentSuraTW.Text != "0")
                {
                    xOpX = 29;
                    intA = Convert.ToInt32(EntGAslcSuraT.Text);
                    intB = Convert.ToInt32(GAentSuraTAya.Text);
                    intC = Convert.ToInt32(GAentSuraTW.Text);
                    var local = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() +
                                                               "/" + xOpX.ToString() +
                                                               "/" + intA.ToString() +
                                                               "/" + intB.ToString() +
                                                               "/" + intC.ToString() +
                                                               "/" + intD.ToString() +
                                                               "/" + intE.ToString() +
                                                               "/" + strA +
                                                               "/" + strB +
                                                               "/" + strC +
                                                               "/" + strD +
                                                               "/" + strE +
                                                               "/" + datA +
                                                               "/" + datB +
                                                               "/" + anaStep.ToString();
                    //
                    IsBusy = true;
                    // The URL is built before this await. Another handler that sets intA to intC
                    // meanwhile does not change this request.
                    var contentItem = await httpClient.GetStringAsync(local);
                    IsBusy = false;
                    ///
                    if (contentItem == "" || contentItem == null || contentItem == "[]")
                    { IsBusy = false; }
                    else
                    {
                        var items = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(contentItem);
                        ///
                        TWOxRTGA = Convert.ToInt32(items[0].INTX_A);
                        Helpers.Settings.svSYS_TWOxRTGA = TWOxRTGA;              // Selected To
                        TWOxRTGAWRD = items[0].STRX_A;
                    }
                }
            }
            catch (Exception)
            { IsBusy = false; }
        }// end GetWOxRbyTGA
        //-----------------------------------------------------------------------------
        /// <summary>
        /// XopX = 29
        /// </summary>
        /// <returns></returns>
        public async Task GetWOxRbyFGB()
        {
            // Start of range B, with the same guard and step 29 from the GB From entries. It sets
            // FWOxRFGB, svSYS_FWOxRFGB and FWOxRFGBWRD, and shows the exception text on failure.
            try
            {
                /* call API SpAdABCGet
                 * XopX = 29
                 * get data information from  EntGBslcSuraF ,GBentSuraFAya ,GBentSuraFW
                 */
                if (EntGBslcSuraF.Text != "" && GBentSuraFAya.Text != "" && GBentSuraFW.Text != "" &&
                    EntGBslcSuraF.Text != "0" && GBentSuraFAya.Text != "0" && GBentSuraFW.Text != "0")
                {
                    xOpX = 29;
                    intA = Convert.ToInt32(EntGBslcSuraF.Text);
                    intB = Convert.ToInt32(GBentSuraFAya.Text);
                    intC = Convert.ToInt32(GBentSuraFW.Text);
                    var local = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() +
                                                               "/" + xOpX.ToString() +
                                                               "/" + intA.ToString() +
                                                               "/" + intB.ToString() +
                                                               "/" + intC.ToString() +
                                                               "/" + intD.ToString() +
                                                               "/" + intE.ToString() +
                                                               "/" + strA +
                                                               "/" + strB +
                                                               "/" + strC +
                                                               "/" + strD +
                                                               "/" + strE +
                                                               "/" + datA +
                                                               "/" + datB +
                                                               "/" + anaStep.ToString();
                    //
                    IsBusy = true;
                    var contentItem = await httpClient.GetStringAsync(local);
                    IsBusy = false;
                    //
                    if (contentItem == "" || contentItem == null || contentItem == "[]")
                    { IsBusy = false; }
                    else
                    {
                        // Only the first row is read. An empty reply leaves FWOxRFGB and its
                        // setting unchanged.
                        var items = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(contentItem);
                        ///
                        FWOxRFGB = Convert.ToInt32(items[0].INTX_A);                //
                        Helpers.Settings.svSYS_FWOxRFGB = FWOxRFGB;              // Selected from
                        FWOxRFGBWRD = items[0].STRX_A;
                    }
                }
            }
            catch (Exception Y)
            {
                IsBusy = false;
                await DisplayAlert("err", " GetWOxRbyFGB " + Y, "ok");
            }
        } // GetWOxRbyFGB
        //-----------------------------------------------------------------------------
        /// <summary>
        /// XopX = 29
        /// </summary>
        /// <returns></returns>
        public async Task GetWOxRbyTGB()
        {
            // End of range B. Unlike the other three lookups, there is no check on the entry
            // texts: an empty entry makes Convert.ToInt32 throw before any request, and the catch
            // shows the exception text. A "0" entry is sent as 0.
            try
            {
                /* call API SpAdABCGet
                 * XopX = 29
                 * get data information from  EntGBslcSuraT ,GBentSuraTAya ,GBentSuraTW
                 */
                xOpX = 29;
                intA = Convert.ToInt32(EntGBslcSuraT.Text);
                intB = Convert.ToInt32(GBentSuraTAya.Text);
                intC = Convert.ToInt32(GBentSuraTW.Text);
                var local = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() +
                                                               "/" + xOpX.ToString() +
                                                               "/" + intA.ToString() +
                                                               "/" + intB.ToString() +
                                                               "/" + intC.ToString() +
                                                               "/" + intD.ToString() +
                                                               "/" + intE.ToString() +
                                                               "/" + strA +
                                                               "/" + strB +
                                                               "/" + strC +
                                                               "/" + strD +
                                                               "/" + strE +
                                                               "/" + datA +
                                                               "/" + datB +
                                                               "/" + anaStep.ToString();
                //
                IsBusy = true;
                // An empty reply or "[]" leaves TWOxRTGB, svSYS_TWOxRTGB and TWOxRTGBWRD
                // unchanged, with no message.
                var contentItem = await httpClient.GetStringAsync(local);
                IsBusy = false;
                ///
                if (contentItem == "" || contentItem == null || contentItem == "[]")
                {
                    IsBusy = false;
                }
                else
                {
                    // The first row's INTX_A becomes TWOxRTGB and is copied to svSYS_TWOxRTGB.
                    // STRX_A is kept as TWOxRTGBWRD.
                    var items = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(contentItem);
                    ///
                    TWOxRTGB = Convert.ToInt32(items[0].INTX_A);
                    Helpers.Settings.svSYS_TWOxRTGB = TWOxRTGB;              // Selected To
                    TWOxRTGBWRD = items[0].STRX_A;
                }
            }
            catch (Exception Y)
            {
                // Failures here include bad entry text and failed requests. Both clear IsBusy and
                // show the exception text.
                IsBusy = false;
                await DisplayAlert("err", " GetWOxRbyTGB " + Y, "ok");
            }
        }// end GetWOxRbyTGB
    }// end public partial class Op_page_4
}   // end namespace
