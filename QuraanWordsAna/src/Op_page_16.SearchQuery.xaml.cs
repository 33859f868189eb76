/*
 * Drives a two-sided word search page. Groups A and B each take a text fragment and a from/to
 * range, send them as path segments of one backend GET, and show the returned rows, sorted by
 * INTX_A, in their own list view with a row count. Every request uses the same URL pattern built
 * from shared fields (xOpX, intA…intE, strA…strE, datA, datB, anaStep), so each handler sets the
 * fields it needs just before composing the URL, and those values stay set afterwards. A saved
 * search picked from slcSrchNo restores ranges, texts and checkbox states, looks up a label for
 * each range bound and reruns both searches, while refx clears everything for a new search. The
 * raw JSON of the last A and B results is cached so the list toggle can rebind without a request,
 * and tapping a row opens Op_page_1 for that row's INTX_A.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Net.Http;
using QuraanWordsAna.Helpers;
using Rg.Plugins.Popup.Services;
using QuraanWordsAna.Views;
using QuraanWordsAna.Models;
using Newtonsoft.Json;
using System.Linq;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_16 : ContentPage
    {
        /// <summary>
        /// Toggles the saved ShwABList setting and mirrors it into the page's ShwABList. Switching
        /// on reruns both searches when ChkA and ChkB agree, or when they differ and the user picks
        /// the second button ("لا..."); picking "نعم" skips the requests so the choices can be
        /// unified first. Switching off rebuilds both lists from the cached JSON of the last
        /// searches, with no network call.
        /// </summary>
        private async void btnShowStatus_Clicked(object sender, EventArgs e)
        {
            // Grows the button to twice its size over 100 ms, holds 150 ms, then shrinks it back;
            // the toggle below runs only after this animation finishes.
            await btnShowStatus.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await btnShowStatus.ScaleTo(1, 100, Easing.CubicIn);

            if (Settings.svSYS_ShwABList == false)
            {
                Settings.svSYS_ShwABList = true;
                ShwABList = Settings.svSYS_ShwABList;
                // DisplayAlert returns true for its first button; because of the short-circuit,
                // the alert appears only when the two checkboxes differ.
                if (ChkA.IsChecked == ChkB.IsChecked
                    || await DisplayAlert("تنبيه", "اخترت خيارا مختلفا بتجميع الكلمات ( بدون تكرار ) للمجموعتين .. هل تريد اعادة التحديد وتوحيد الخيار للمجموعتين ..؟", "نعم", "لا.. فأنا أعرف ما أقوم به") == false)
                {
                    // Neither call is awaited, so A and B run side by side; each builds its URL
                    // from the shared fields before its first await, so B's assignments do not
                    // reach A's request.
                    Get242DataA();
                    Get242DataB();
                }
            }
            else if (Settings.svSYS_ShwABList == true)
            {
                Settings.svSYS_ShwABList = false;
                ShwABList = Settings.svSYS_ShwABList;

                try
                {
                    // ListViewAStreem holds the raw JSON of the last A search; if it is null,
                    // empty or not a list, deserializing or ordering throws and the empty catch
                    // leaves list A as it was.
                    var jsonstreemX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewAStreem);
                    // Setting ItemsSource to null first makes the list view drop its old items
                    // before the freshly sorted list is bound.
                    ItemsListViewA.ItemsSource = null;
                    ItemsListViewA.ItemsSource = jsonstreemX.OrderBy(x => x.INTX_A).ToList();
                }
                catch (Exception)
                {
                }
                // Same rebuild for list B from ListViewBStreem, in its own try so a failure on A
                // does not stop it.
                try
                {
                    var jsonstreemX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewBStreem);
                    ItemsListViewB.ItemsSource = null;
                    ItemsListViewB.ItemsSource = jsonstreemX.OrderBy(x => x.INTX_A).ToList();
                }
                catch (Exception)
                {
                }
            }

        }

        /// <summary>
        /// Runs when the B entry is completed: resets B's count label, demands a nonzero from and
        /// to bound, records FileAB = 2, and refuses an empty or null text with an alert and
        /// refocus before starting the B search. With FWOxRFGB = 5 and TWOxRTGB = 0, only the range
        /// alert shows and no request is made.
        /// </summary>
        [Obsolete]
        private async void entFindB_Completed(object sender, EventArgs e)
        {


            SrchCntFindB = "-";

            if (FWOxRFGB == 0 || TWOxRTGB == 0)
            {
                await DisplayAlert("تنبيه", " يجب تحديد نطاق البحث أولا... ", "ok");
            }
            else
            {
                FileAB = 2;
                try
                {
                    if (entFindB.Text == "" || entFindB.Text == null)
                    {
                        await DisplayAlert("تنبيه", "لم تقم بتحديد جزء من كلمة المراد البحث عن الكلمات المتضمنة لاختيار أحدها", "موافق");
                        entFindB.Focus();
                        return;
                    }
                    else
                    {
                        // Not awaited; Get242DataB catches its own exceptions, so request failures
                        // do not reach the catch here.
                        Get242DataB();
                    }
                }
                catch (Exception)
                {
                    IsBusy = false;
                }
            }

        }
        /// <summary>
        /// Mirror of the B handler for group A: count reset, nonzero FWOxRFGA and TWOxRTGA
        /// required, FileAB = 1, non-empty text required, then the A search.
        /// </summary>
        private async void entFindA_Completed(object sender, EventArgs e)
        {


            SrchCntFindA = "-";

            if (FWOxRFGA == 0 || TWOxRTGA == 0)
            {
                await DisplayAlert("تنبيه", " يجب تحديد نطاق البحث أولا... ", "ok");
            }
            else
            {
                FileAB = 1;
                try
                {
                    if (entFindA.Text == "" || entFindA.Text == null)
                    {
                        await DisplayAlert("تنبيه", "لم تقم بتحديد جزء من كلمة المراد البحث عن الكلمات المتضمنة لاختيار أحدها", "موافق");
                        entFindA.Focus();
                        return;
                    }
                    else
                    {
                        Get242DataA();
                    }
                }
                catch (Exception)
                {
                    IsBusy = false;
                }
            }

        }

        /// <summary>
        /// Runs the A word search. ChkA picks the operation code (242 unchecked, 247 checked), and
        /// the entry text and A range go into strA, intA and intB, which together with the other
        /// shared fields form the GET path. The reply is parsed, sorted ascending by INTX_A, bound
        /// to ItemsListViewA, and its row count written to SrchCntFindA; for example, 37 rows give
        /// " ( 37 )". Any exception, including a null entry text or a failed request, only clears
        /// IsBusy.
        /// </summary>
        private async Task Get242DataA()
        {
            try
            {

                // Empty text sends nothing and leaves the list and count as they are.
                if (entFindA.Text.Length > 0)
                {
                    if (ChkA.IsChecked == false) { xOpX = 242; }
                    else if (ChkA.IsChecked == true) { xOpX = 247; }
                    strA = entFindA.Text;
                    intA = FWOxRFGA;
                    intB = TWOxRTGA;

                    // The fifteen values after the base path follow one fixed order, and the entry
                    // text is inserted exactly as typed.
                    var requestUri = App.AzureBackendUrl
                              + "/api/SpAdABCGet/"
                              + App.SchoXno.ToString() + "/"
                                  + xOpX.ToString() + "/"
                                  + intA.ToString() + "/"
                                  + intB.ToString() + "/"
                                  + intC.ToString() + "/"
                                  + intD.ToString() + "/"
                                  + intE.ToString() + "/"
                                  + strA + "/"
                                  + strB + "/"
                                  + strC + "/"
                                  + strD + "/"
                                  + strE + "/"
                                  + datA + "/"
                                  + datB + "/"
                                  + anaStep.ToString();


                    // IsBusy brackets only the request; the catch also clears it when the request
                    // throws.
                    IsBusy = true;

                    var jsonstreem = await httpClient.GetStringAsync(requestUri);
                    // The reply is cached before it is checked, so even an empty reply replaces
                    // the cache that the list toggle reads.
                    ListViewAStreem = jsonstreem;
                    IsBusy = false;

                    // Null, an empty string or an empty JSON array count as no data: an alert
                    // shows and ItemsListViewA keeps its previous items.
                    if (jsonstreem == null || jsonstreem == "" || jsonstreem == "[]")
                    {
                        await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                        return;
                    }
                    else
                    {
                        var jsonstreemX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewAStreem);
                        ItemsListViewA.ItemsSource = null;
                        ItemsListViewA.ItemsSource = jsonstreemX.OrderBy(x => x.INTX_A).ToList();

                        SrchCntFindA = " ( " + jsonstreemX.Count().ToString() + " )";
                    }



                }
            }
            catch (Exception)
            {
                IsBusy = false;

            }
        }
        /// <summary>
        /// Same steps as Get242DataA for group B, using ChkB, entFindB, FWOxRFGB and TWOxRTGB,
        /// ListViewBStreem, ItemsListViewB and SrchCntFindB.
        /// </summary>
        private async Task Get242DataB()
        {
            try
            {

                if (entFindB.Text.Length > 0)
                {
                    if (ChkB.IsChecked == false) { xOpX = 242; }
                    else if (ChkB.IsChecked == true) { xOpX = 247; }
                    strA = entFindB.Text;
                    intA = FWOxRFGB;
                    intB = TWOxRTGB;

                    var requestUri = App.AzureBackendUrl
                              + "/api/SpAdABCGet/"
                              + App.SchoXno.ToString() + "/"
                                  + xOpX.ToString() + "/"
                                  + intA.ToString() + "/"
                                  + intB.ToString() + "/"
                                  + intC.ToString() + "/"
                                  + intD.ToString() + "/"
                                  + intE.ToString() + "/"
                                  + strA + "/"
                                  + strB + "/"
                                  + strC + "/"
                                  + strD + "/"
                                  + strE + "/"
                                  + datA + "/"
                                  + datB + "/"
                                  + anaStep.ToString();


                    IsBusy = true;

                    var jsonstreem = await httpClient.GetStringAsync(requestUri);
                    ListViewBStreem = jsonstreem;
                    IsBusy = false;

                    if (jsonstreem == null || jsonstreem == "" || jsonstreem == "[]")
                    {
                        await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                        return;
                    }
                    else
                    {
                        var jsonstreemX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewBStreem);
                        ItemsListViewB.ItemsSource = null;
                        ItemsListViewB.ItemsSource = jsonstreemX.OrderBy(x => x.INTX_A).ToList();

                        SrchCntFindB = " ( " + jsonstreemX.Count().ToString() + " )";
                    }



                }
            }
            catch (Exception)
            {
                IsBusy = false;

            }
        }



        /// <summary>
        /// Prepares a pick from the saved searches: clears the file name and notes, hides the list,
        /// copies the stored account number into tmpAccNo, animates the button and focuses
        /// slcSrchNo; the choice itself is handled in slcSrchNo_SelectedIndexChanged.
        /// </summary>
        private async void refxSp_Clicked(object sender, EventArgs e)
        {
            SrchFilNam = "";
            ShwListV = false;
            SrchFilNotX = "-";
            SrchFilNotXBy = "-";
            tmpAccNo = Settings.svSYS_AccNo;
            try
            {
                await refxSp.ScaleTo(2, 100, Easing.CubicInOut);
                await Task.Delay(150);
                await refxSp.ScaleTo(1, 100, Easing.CubicIn);
                slcSrchNo.Focus();


            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Loads the public saved searches into slcSrchNoPub using operation 245 with intB = 16,
        /// sorted by INTX_A from high to low. When PubSrchCnt exceeds 1000, for example 1500, the
        /// user is asked first and "لا" returns before any request; at exactly 1000 no question is
        /// asked. The other URL fields keep whatever earlier handlers left in them, and intB stays
        /// 16 afterwards.
        /// </summary>
        private async void refxPub_Clicked(object sender, EventArgs e)
        {
            SrchFilNam = "";
            SrchFilNotX = "-";
            SrchFilNotXBy = "-";
            await refxPub.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await refxPub.ScaleTo(1, 100, Easing.CubicIn);

            if (PubSrchCnt > 1000)
            {
                if (await DisplayAlert("تنبيه", "عدد المشاركات العامة كبير جدا .. ( ~ " + PubSrchCnt.ToString() + " ) قد يستغرق وقتا طويلا ... هل تريد عرضها على اية حال ..؟", "نعم", "لا") == false)
                {
                    return;
                }
            }

            ShwListV = false;

            try
            {
                xOpX = 245;
                intB = 16;

                var requestUri = App.AzureBackendUrl
                          + "/api/SpAdABCGet/"
                          + App.SchoXno.ToString() + "/"
                              + xOpX.ToString() + "/"
                              + intA.ToString() + "/"
                              + intB.ToString() + "/"
                              + intC.ToString() + "/"
                              + intD.ToString() + "/"
                              + intE.ToString() + "/"
                              + strA + "/"
                              + strB + "/"
                              + strC + "/"
                              + strD + "/"
                              + strE + "/"
                              + datA + "/"
                              + datB + "/"
                              + anaStep.ToString();

                IsBusy = true;

                var jsonstreem = await httpClient.GetStringAsync(requestUri);
                IsBusy = false;

                var json = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(jsonstreem);
                // An empty JSON array yields an empty picker; a reply that does not parse into a
                // list ends in the catch.
                slcSrchNoPub.ItemsSource = json.OrderByDescending(x => x.INTX_A).ToList();
                slcSrchNoPub.Focus();

            }
            catch (Exception)
            {
                IsBusy = false;

            }
        }



        /// <summary>
        /// Restores a saved search chosen in slcSrchNo: the picked row supplies the published flag,
        /// the four range bounds (STRX_N to STRX_Q), both search texts and both checkbox states.
        /// For each bound it requests operation 67 with intA set to that bound, and joins the first
        /// row's STRX_C for each from/to pair with " || " into FilSpAtxt and FilSpBtxt.
        /// </summary>
        private async void slcSrchNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With tmpCtmp equal to 0, the saved search loads without asking. Otherwise the user
            // must first confirm replacing what is on screen; "لا" leaves the screen as it was.
            if (tmpCtmp != 0 && await DisplayAlert("تنبيه", "هل تريد جلب بيانات البحث المحدد واستبداله بأي بيانات قد تكون موجودة في شاشة البحث الحالية..؟", "نعم", "لا") == false)
                return;
            SrchFilNam = "";

            try
            {
                // If the selected item is null or not an sp_MobApp_ABC_Get, the next line throws
                // and the outer catch shows the restore alert.
                var item = slcSrchNo.SelectedItem as sp_MobApp_ABC_Get;
                SrchPublshd = Convert.ToInt32(item.INTX_B);
                FWOxRFGA = Convert.ToInt32(item.STRX_N);
                TWOxRTGA = Convert.ToInt32(item.STRX_O);
                FWOxRFGB = Convert.ToInt32(item.STRX_P);
                TWOxRTGB = Convert.ToInt32(item.STRX_Q);
                entFindA.Text = item.STRX_D;
                entFindB.Text = item.STRX_E;
                // Each of the four lookups has its own try, so a failing bound shows its own alert
                // while the rest still run. Labels "X" and "Y" give "X || Y"; if the from lookup
                // fails and the to lookup returns "Y", FilSpAtxt ends as " || Y".
                try
                {
                    FilSpAtxt = "";
                    // Operation 67 reads its bound from intA; intB and the other fields carry what
                    // earlier handlers left, such as 16 after refxPub or the last to-bound after a
                    // search.
                    xOpX = 67;
                    intA = FWOxRFGA;
                    var requestUri = App.AzureBackendUrl
                              + "/api/SpAdABCGet/"
                              + App.SchoXno.ToString() + "/"
                                  + xOpX.ToString() + "/"
                                  + intA.ToString() + "/"
                                  + intB.ToString() + "/"
                                  + intC.ToString() + "/"
                                  + intD.ToString() + "/"
                                  + intE.ToString() + "/"
                                  + strA + "/"
                                  + strB + "/"
                                  + strC + "/"
                                  + strD + "/"
                                  + strE + "/"
                                  + datA + "/"
                                  + datB + "/"
                                  + anaStep.ToString();

                    IsBusy = true;

                    var jsonstreem = await httpClient.GetStringAsync(requestUri);
                    IsBusy = false;

                    var jsonsura = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(jsonstreem);

                    // Only the first row is used; an empty array makes this index throw into the
                    // catch.
                    FilSpAtxt = jsonsura[0].STRX_C;


                }
                catch (Exception)
                {
                    IsBusy = false;
                    await DisplayAlert(" ABC67_FWOxRFGA خطأ", " لم تعرف نطاق البحث ", "ok");
                }

                // FilSpAtxt is not reset here, so this appends the end label to whatever the
                // previous block left.
                try
                {
                    xOpX = 67;
                    intA = TWOxRTGA;

                    var requestUri = App.AzureBackendUrl
                              + "/api/SpAdABCGet/"
                              + App.SchoXno.ToString() + "/"
                                  + xOpX.ToString() + "/"
                                  + intA.ToString() + "/"
                                  + intB.ToString() + "/"
                                  + intC.ToString() + "/"
                                  + intD.ToString() + "/"
                                  + intE.ToString() + "/"
                                  + strA + "/"
                                  + strB + "/"
                                  + strC + "/"
                                  + strD + "/"
                                  + strE + "/"
                                  + datA + "/"
                                  + datB + "/"
                                  + anaStep.ToString();

                    IsBusy = true;

                    var jsonstreem = await httpClient.GetStringAsync(requestUri);
                    IsBusy = false;

                    var jsonsura = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(jsonstreem);

                    FilSpAtxt = FilSpAtxt + " || " + jsonsura[0].STRX_C;


                }
                catch (Exception)
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ ABC67_TWOxRTGA", "  لم تعرف نطاق البحث ", "ok");
                }

                // Same pair of lookups for group B, building FilSpBtxt.
                try
                {
                    FilSpBtxt = "";
                    xOpX = 67;
                    intA = FWOxRFGB;

                    var requestUri = App.AzureBackendUrl
                              + "/api/SpAdABCGet/"
                              + App.SchoXno.ToString() + "/"
                                  + xOpX.ToString() + "/"
                                  + intA.ToString() + "/"
                                  + intB.ToString() + "/"
                                  + intC.ToString() + "/"
                                  + intD.ToString() + "/"
                                  + intE.ToString() + "/"
                                  + strA + "/"
                                  + strB + "/"
                                  + strC + "/"
                                  + strD + "/"
                                  + strE + "/"
                                  + datA + "/"
                                  + datB + "/"
                                  + anaStep.ToString();

                    IsBusy = true;

                    var jsonstreem = await httpClient.GetStringAsync(requestUri);
                    IsBusy = false;

                    var jsonsura = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(jsonstreem);

                    FilSpBtxt = jsonsura[0].STRX_C;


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

                    var requestUri = App.AzureBackendUrl
                              + "/api/SpAdABCGet/"
                              + App.SchoXno.ToString() + "/"
                                  + xOpX.ToString() + "/"
                                  + intA.ToString() + "/"
                                  + intB.ToString() + "/"
                                  + intC.ToString() + "/"
                                  + intD.ToString() + "/"
                                  + intE.ToString() + "/"
                                  + strA + "/"
                                  + strB + "/"
                                  + strC + "/"
                                  + strD + "/"
                                  + strE + "/"
                                  + datA + "/"
                                  + datB + "/"
                                  + anaStep.ToString();

                    IsBusy = true;

                    var jsonstreem = await httpClient.GetStringAsync(requestUri);
                    IsBusy = false;

                    var jsonsura = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(jsonstreem);

                    FilSpBtxt = FilSpBtxt + " || " + jsonsura[0].STRX_C;


                }
                catch (Exception)
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ ABC67_TWOxRTGB ", " لم تعرف نطاق البحث ", "ok");
                }

                // The file number and name are written both to the page and to Settings.
                SrchFilNo = Convert.ToInt32(item.INTX_A);
                SrchFilNam = item.STRX_A;
                Settings.svDF_SrchFilNo = Convert.ToInt32(item.INTX_A);
                Settings.svDF_SrchFilNam = item.STRX_A;
                SrchFilNotX = item.STRX_B;

                // STRX_L and STRX_M map 0 to unchecked and 1 to checked; any other number leaves
                // the checkbox as it was, and a value that cannot be converted throws into the
                // outer catch.
                if (Convert.ToInt16(item.STRX_L) == 0)
                {
                    ChkA.IsChecked = false;
                }
                else if (Convert.ToInt16(item.STRX_L) == 1)
                {
                    ChkA.IsChecked = true;
                }
                if (Convert.ToInt16(item.STRX_M) == 0)
                {
                    ChkB.IsChecked = false;
                }
                else if (Convert.ToInt16(item.STRX_M) == 1)
                {
                    ChkB.IsChecked = true;
                }
                GetArchFilBack();
            }
            catch (Exception)
            {
                IsBusy = false;
                await DisplayAlert(" slcSrchNo خطأ", " لم يتمكن من استعادة البيانات ", "ok");
            }
            // These sit after the try/catch, so both searches start even when restoring failed,
            // using whatever texts and ranges were set by then.
            Get242DataA();
            Get242DataB();

        }

        /// <summary>
        /// Starts a new search once the user confirms with "نعم": clears the file number in the
        /// page and Settings, resets counts, name, notes and texts, zeroes the four range bounds in
        /// page and Settings, empties the bound words, hides and unbinds both lists, and resets the
        /// sura, aya and word inputs of both groups. Answering "لا" changes nothing more, though
        /// the account number has already been copied and the button animated.
        /// </summary>
        [Obsolete]
        private async void refx_Clicked(object sender, EventArgs e)
        {
            tmpAccNo = Settings.svSYS_AccNo;
            await refx.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await refx.ScaleTo(1, 100, Easing.CubicIn);

            try
            {
                if (await DisplayAlert("تنبيه", "هل تريد بالتاكيد فتح بحث جديد..؟", "نعم", "لا") == true)
                {

                    SrchFilNo = 0;
                    Settings.svDF_SrchFilNo = 0;
                    SrchCntFindA = "-";
                    SrchCntFindB = "-";
                    
                    SrchFilNam = "- - - ";
                    SrchFilNotX = "-";
                    SrchFilNotXBy = "-";
                    entFindA.Text = "";
                    entFindB.Text = "";

                ImgtSuraFW = 0;
                Settings.svSYS_FWOxRFGA = 0;
                Settings.svSYS_TWOxRTGA = 0;
                Settings.svSYS_FWOxRFGB = 0;
                Settings.svSYS_TWOxRTGB = 0;

                FWOxRFGA = 0;
                TWOxRTGA = 0;
                FWOxRFGB = 0;
                TWOxRTGB = 0;

                FWOxRFGAWRD = "";
                TWOxRTGAWRD = "";
                FWOxRFGBWRD = "";
                TWOxRTGBWRD = "";

                ShwListV = false;
                FindAShwX = false; FindBShwX = false;

                ItemsListViewA.ItemsSource = null;
                ItemsListViewB.ItemsSource = null;

                GASuraFW = 0;
                GASuraTW = 0;
                GBSuraFW = 0;
                GBSuraTW = 0;

                // The IsSaved flags are true while the inputs and pickers below are cleared and
                // are set back to false once they are cleared.
                IsSavedGBF = true;
                IsSavedGBT = true;
                IsSavedGAF = true;
                IsSavedGAT = true;

                GAentSuraFAya.Text = "";
                GAentSuraFW.Text = "";
                EntGAslcSuraF.Text = "";
                // Index 0 selects the picker's first entry rather than leaving it with no
                // selection.
                GAslcSuraF.SelectedIndex = 0;

                GAentSuraTAya.Text = "";
                GAentSuraTW.Text = "";
                EntGAslcSuraT.Text = "";
                GAslcSuraT.SelectedIndex = 0;

                GBentSuraFAya.Text = "";
                GBentSuraFW.Text = "";
                EntGBslcSuraF.Text = "";
                GBslcSuraF.SelectedIndex = 0;

                GBentSuraTAya.Text = "";
                GBentSuraTW.Text = "";
                EntGBslcSuraT.Text = "";
                GBslcSuraT.SelectedIndex = 0;
                IsSavedGBF = false;
                IsSavedGBT = false;
                IsSavedGAF = false;
                IsSavedGAT = false;

                // The picker entry texts are cleared a second time, after the flags are lowered.
                EntGAslcSuraF.Text = "";
                EntGAslcSuraT.Text = "";
                EntGBslcSuraF.Text = "";
                EntGBslcSuraT.Text = "";

            }
            }
            catch (Exception)
            {
                IsBusy = false;

            }

        }

        /// <summary>
        /// Opens Op_page_1 modally for the tapped row of list A, passing its INTX_A converted to an
        /// integer. A null selection returns early, and any other failure, such as INTX_A not
        /// converting, is swallowed.
        /// </summary>
        private async void OnItemSelectedA(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                var item = e.SelectedItem as sp_MobApp_ABC_Get;
                if (item == null)
                {
                    return;
                }
                await Navigation.PushModalAsync(new Op_page_1(Convert.ToInt32(item.INTX_A)));
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Same as OnItemSelectedA, for rows of list B.
        /// </summary>
        private async void OnItemSelectedB(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                var item = e.SelectedItem as sp_MobApp_ABC_Get;
                if (item == null)
                {
                    return;
                }
                await Navigation.PushModalAsync(new Op_page_1(Convert.ToInt32(item.INTX_A)));
            }
            catch (Exception)
            {
            }
        }

    }
}
