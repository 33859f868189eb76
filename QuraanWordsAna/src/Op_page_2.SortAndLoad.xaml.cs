/*
 * Loads word or letter statistics from the backend's SpAdABCGet endpoint and shows them in
 * ItemsListView, with a row count and five column totals. AZOrdRun picks an operation code from
 * the EntslcXtypX entry, builds the request from page fields shared with the rest of the page, and
 * stores the raw JSON in PgCurStreem. Some modes sort and display the rows themselves. Others fall
 * through to a shared step at the end, which parses PgCurStreem again and orders the rows by the
 * EntslcAZtyp entry.
 */
using System;
using QuraanWordsAna.Models;
using QuraanWordsAna.Views;
using Rg.Plugins.Popup.Services;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Collections.Generic;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration;
using Plugin.Settings;
using System.Linq;
using Xamarin.Forms.Xaml;
using Plugin.Settings.Abstractions;
using Newtonsoft.Json;

#pragma warning disable RCS1101 // Use implicit type.

namespace QuraanWordsAna.Views
{
    public partial class Op_page_2 : ContentPage
    {
        /// <summary>
        /// Because it is async void, callers cannot await it or see its exceptions. The outer catch
        /// swallows any failure that is not handled inside a branch.
        /// </summary>
        public async void AZOrdRun()
        {
            // Totals and captions are reset first, so a failed or declined load never shows
            // figures from the previous run.
            ListTotB = 0;
            ListTotC = 0;
            ListTotD = 0;
            ListTotF = 0;
            ListTotE = 0;
            ListTotZCap = "";
            ListTotXCap = "";
            try
            {
                // The list is emptied before any request. Awaiting the short delay hands control
                // back to the UI loop so the cleared list can be drawn.
                ItemsListView.ItemsSource = null;
                await Task.Delay(100);

                // Mode "0" uses operation code 9 and always returns inside its own block, so the
                // shared sort at the end never applies to it.
                if (EntslcXtypX.Text == "0")
                {
                    ListTotZCap = "احرف";
                    ListTotXCap = "كلمات";
                    try
                    {
                        IsBusy = true;

                        xOpX = 9;

                        // Each page field becomes one path segment in the fixed order shown, and
                        // every branch uses the same order. Integers are appended as decimal text
                        // and strings are appended unchanged.
                        PgCurStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep);

                        // An empty JSON array, an empty body or null all count as no data.
                        if (PgCurStreem == "[]" || PgCurStreem == "" || PgCurStreem == null)
                        {
                            IsBusy = false;
                            await DisplayAlert("خطأ", " لاتوجد بيانات ,,, قد لاتتوفر الاحصائية الحالية في مصدر التحليل المحدد , أو أن وقت الاتصال انتهى قبل الحصول على المعلومات فأعد المحاولة مرة أخرى", "موافق");
                            return;
                        }

                        var sp_MobApp_ABC_Get = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);

                        ItemsListView.ItemsSource = null;
                        // Rows are shown in ascending INTX_I order. ToList gives the ListView a
                        // concrete list.
                        ItemsListView.ItemsSource = sp_MobApp_ABC_Get.OrderBy(x => x.INTX_I).ToList();
                        ListRCcnt = sp_MobApp_ABC_Get.Count();
                        ListCnt.Text = "( " + sp_MobApp_ABC_Get.Count() + " )";

                        // Each total is the sum of that column over all rows. For example, rows
                        // with INTX_B of 3 and 4 give ListTotB 7.
                        ListTotB = sp_MobApp_ABC_Get?.Sum(x => x.INTX_B) ?? 0;
                        ListTotC = sp_MobApp_ABC_Get?.Sum(x => x.INTX_C) ?? 0;
                        ListTotD = sp_MobApp_ABC_Get?.Sum(x => x.INTX_D) ?? 0;
                        ListTotF = sp_MobApp_ABC_Get?.Sum(x => x.INTX_F) ?? 0;
                        ListTotE = sp_MobApp_ABC_Get?.Sum(x => x.INTX_E) ?? 0;

                        IsBusy = false;
                        return;

                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                        // A failure here ends the call after the alert, leaving the list cleared.
                        await DisplayAlert(" xOpX 9 خطأ", "  انتهى وقت الاتصال .. أعد المحاولة مرة أخرى", "موافق");
                        return;
                    }
                }
                else if (EntslcXtypX.Text == "1")
                {
                    // Mode "1" uses operation code 15 and never sorts here; its rows are placed
                    // only by the shared step below.
                    ListTotZCap = "نصف 2";
                    ListTotXCap = "نصف 1";
                    try
                    {
                        // If the user answers no, no request is sent and control still reaches the
                        // shared step, which parses whatever PgCurStreem already holds.
                        if (await DisplayAlert("تنبيه", "لقد اخترت عرض جميع الكلمات ... قد يستغرق وقتا حسب سرعة وجودة الاتصال بالانترنت ... هل تريد عرضها على أي حال ..؟", "نعم", "لا"))
                        {
                            xOpX = 15;

                            IsBusy = true;

                            PgCurStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep);

                            // Unlike mode "0", this check alerts but does not return, so control
                            // continues to the shared step. There, "[]" parses to an empty list.
                            if (PgCurStreem == "[]" || PgCurStreem == "" || PgCurStreem == null)
                            {
                                await DisplayAlert("خطأ", " لاتوجد بيانات ,,, قد لاتتوفر الاحصائية الحالية في مصدر التحليل المحدد , أو أن وقت الاتصال انتهى قبل الحصول على المعلومات فأعد المحاولة مرة أخرى", "موافق");
                            }

                            IsBusy = false;
                        }
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                        await DisplayAlert("خطأ", "  انتهى وقت الاتصال .. أعد المحاولة مرة أخرى", "موافق");
                        return;
                    }

                }
                else if (EntslcXtypX.Text == "5")
                {
                    // Mode "5" sends operation code 47 without asking first. Like mode "1", it
                    // relies on the shared step for display.
                    ListTotZCap = "";
                    ListTotXCap = "";
                    try
                    {
                        xOpX = 47;

                        IsBusy = true;

                        PgCurStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep);

                        if (PgCurStreem == "[]" || PgCurStreem == "" || PgCurStreem == null)
                        {
                            await DisplayAlert("خطأ", " لاتوجد بيانات ,,, قد لاتتوفر الاحصائية الحالية في مصدر التحليل المحدد , أو أن وقت الاتصال انتهى قبل الحصول على المعلومات فأعد المحاولة مرة أخرى", "موافق");
                        }

                        IsBusy = false;
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                        await DisplayAlert("خطأ", "  انتهى وقت الاتصال .. أعد المحاولة مرة أخرى", "موافق");
                        return;
                    }

                }
                else if (EntslcXtypX.Text == "6")
                {
                    ListTotZCap = "";
                    ListTotXCap = "";
                    try
                    {
                        // Declining here also skips the request and continues to the shared step
                        // with the previous PgCurStreem.
                        if (await DisplayAlert("تنبيه", "عدد الكلمات كبير 8000 ~ ... قد يستغرق وقتا حسب سرعة وجودة الاتصال بالانترنت ... هل تريد عرضها على أي حال ..؟", "نعم", "لا"))
                        {
                            // Operation code 48 is shown in ascending INTX_I order before the
                            // APIspOrd check.
                            xOpX = 48;

                            IsBusy = true;

                            PgCurStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep);

                            if (PgCurStreem == "[]" || PgCurStreem == "" || PgCurStreem == null)
                            {
                                IsBusy = false;
                                await DisplayAlert("خطأ", " لاتوجد بيانات ,,, قد لاتتوفر الاحصائية الحالية في مصدر التحليل المحدد , أو أن وقت الاتصال انتهى قبل الحصول على المعلومات فأعد المحاولة مرة أخرى", "موافق");
                                return;
                            }

                            var sp_MobApp_ABC_Get = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);

                            ItemsListView.ItemsSource = null;
                            ItemsListView.ItemsSource = sp_MobApp_ABC_Get.OrderBy(x => x.INTX_I).ToList();
                            ListRCcnt = sp_MobApp_ABC_Get.Count();
                            ListCnt.Text = "( " + sp_MobApp_ABC_Get.Count() + " )";

                            ListTotB = sp_MobApp_ABC_Get?.Sum(x => x.INTX_B) ?? 0;
                            ListTotC = sp_MobApp_ABC_Get?.Sum(x => x.INTX_C) ?? 0;
                            ListTotD = sp_MobApp_ABC_Get?.Sum(x => x.INTX_D) ?? 0;
                            ListTotF = sp_MobApp_ABC_Get?.Sum(x => x.INTX_F) ?? 0;
                            ListTotE = sp_MobApp_ABC_Get?.Sum(x => x.INTX_E) ?? 0;


                            IsBusy = false;

                            // When APIspOrd is 1 the INTX_I order is kept. Any other value lets
                            // control reach the shared step, which replaces the order when
                            // EntslcAZtyp is "0" or "1".
                            if (APIspOrd == 1)
                            {
                                return;
                            }


                            IsBusy = false;
                        }
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                        await DisplayAlert("خطأ", "  انتهى وقت الاتصال .. أعد المحاولة مرة أخرى", "موافق");
                        return;
                    }


                }
                else if (Convert.ToInt32(EntslcXtypX.Text) > 10)
                {
                    // Any numeric entry above 10, such as "12", takes this branch. Entries like
                    // "2" or "7" match no branch, send no request and go straight to the shared
                    // step. Non-numeric text makes Convert.ToInt32 throw here, and the outer catch
                    // ends the call silently.
                    ListTotZCap = "";
                    ListTotXCap = "";
                    try
                    {
                        // The operation code comes from APIxOpX instead of a fixed number, and
                        // intA takes the chapter number from EntslcSuraID.
                        xOpX = APIxOpX;
                        // A non-numeric chapter entry throws before the request is sent, and the
                        // inner catch ends the call after an alert.
                        intA = Convert.ToInt32(EntslcSuraID.Text);
                        // These assignments overwrite page fields that every other mode also
                        // sends. A later call in modes "0" to "6" therefore carries zeros and the
                        // letters A to E unless something else resets them.
                        intB = 0;
                        intC = 0;
                        intD = 0;
                        intE = 0;
                        strA = "A";
                        strB = "B";
                        strC = "C";
                        strD = "D";
                        strE = "E";

                        IsBusy = true;

                        PgCurStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep);

                        if (PgCurStreem == "[]" || PgCurStreem == "" || PgCurStreem == null)
                        {
                            IsBusy = false;
                            await DisplayAlert("خطأ", " لاتوجد بيانات ,,, قد لاتتوفر الاحصائية الحالية في مصدر التحليل المحدد , أو أن وقت الاتصال انتهى قبل الحصول على المعلومات فأعد المحاولة مرة أخرى", "موافق");
                            return;
                        }

                        var sp_MobApp_ABC_Get = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);

                        ItemsListView.ItemsSource = null;
                        // The sort has three keys: INTX_I first, then INTX_H, then INTX_G for rows
                        // that tie on the earlier keys.
                        ItemsListView.ItemsSource = sp_MobApp_ABC_Get.OrderBy(x => x.INTX_I).ThenBy(x => x.INTX_H).ThenBy(x => x.INTX_G).ToList();
                        ListRCcnt = sp_MobApp_ABC_Get.Count();
                        ListCnt.Text = "( " + sp_MobApp_ABC_Get.Count() + " )";

                        ListTotB = sp_MobApp_ABC_Get?.Sum(x => x.INTX_B) ?? 0;
                        ListTotC = sp_MobApp_ABC_Get?.Sum(x => x.INTX_C) ?? 0;
                        ListTotD = sp_MobApp_ABC_Get?.Sum(x => x.INTX_D) ?? 0;
                        ListTotF = sp_MobApp_ABC_Get?.Sum(x => x.INTX_F) ?? 0;
                        ListTotE = sp_MobApp_ABC_Get?.Sum(x => x.INTX_E) ?? 0;

                        IsBusy = false;

                        // This check works as in mode "6": APIspOrd of 1 keeps the three-key
                        // order, and any other value passes the rows to the shared re-sort.
                        if (APIspOrd == 1)
                        {
                            return;
                        }

                        IsBusy = false;

                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                        await DisplayAlert("خطأ", "  انتهى وقت الاتصال .. أعد المحاولة مرة أخرى", "موافق");
                        return;
                    }

                }



                // The shared step parses PgCurStreem again, independent of any list a branch
                // built. If the body cannot be turned into a list here, the exception reaches the
                // outer catch with no alert.
                var rows = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);

                // With "0" the rows are ordered by STRX_Q ascending. With any value other than "0"
                // or "1" nothing is assigned. The list then stays as a branch left it, or empty
                // for modes "1" and "5", since it was cleared at the start.
                if (EntslcAZtyp.Text == "0")
                {
                    // Count and totals are recomputed from the same rows, so they agree with the
                    // list whichever branch fetched it.
                    ItemsListView.ItemsSource = rows.OrderBy(x => x.STRX_Q).ToList();
                    ListRCcnt = rows.Count();
                    ListCnt.Text = "( " + rows.Count() + " )";

                    ListTotB = rows?.Sum(x => x.INTX_B) ?? 0;
                    ListTotC = rows?.Sum(x => x.INTX_C) ?? 0;
                    ListTotD = rows?.Sum(x => x.INTX_D) ?? 0;
                    ListTotF = rows?.Sum(x => x.INTX_F) ?? 0;
                    ListTotE = rows?.Sum(x => x.INTX_E) ?? 0;

                }
                else if (EntslcAZtyp.Text == "1")
                {
                    // With "1" the highest INTX_I comes first and ties are ordered by STRX_Q. For
                    // example, INTX_I values 5, 5 and 2 put both 5 rows first in STRX_Q order.
                    ItemsListView.ItemsSource = rows.OrderByDescending(x => x.INTX_I).ThenBy(x => x.STRX_Q).ToList();
                    ListRCcnt = rows.Count();
                    ListCnt.Text = "( " + rows.Count() + " )";

                    ListTotB = rows?.Sum(x => x.INTX_B) ?? 0;
                    ListTotC = rows?.Sum(x => x.INTX_C) ?? 0;
                    ListTotD = rows?.Sum(x => x.INTX_D) ?? 0;
                    ListTotF = rows?.Sum(x => x.INTX_F) ?? 0;
                    ListTotE = rows?.Sum(x => x.INTX_E) ?? 0;

                }
            }
            catch (Exception)
            {
            }

        }
    }
}

#pragma warning restore RCS1101 // Use implicit type.
