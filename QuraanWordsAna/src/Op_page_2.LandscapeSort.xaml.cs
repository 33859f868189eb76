/*
 * Shows the page's cached JSON rows (PgCurStreem) in ItemsListView, sorted by the mode held in
 * EntslcXtypX and the order held in EntslcAZtyp. Each time it sets the row count, the ListCnt
 * label and the five column totals. AZOrdRunFORLndScp runs the full mode dispatch.
 * slcAZtyp_SelectedIndexChanged re-sorts the rows only by the picker's choice. Both parse the
 * whole string again on each call instead of keeping an earlier list.
 */
using QuraanWordsAna.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Essentials;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Rg.Plugins.Popup.Services;
using Newtonsoft.Json;
using QuraanWordsAna.Views;
using System.Net.Http.Headers;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_2 : ContentPage
    {
        public void AZOrdRunFORLndScp()
        {
            // Totals and captions are reset first, so a failed parse later leaves zeros and empty
            // captions rather than the previous list's values.
            ListTotB = 0;
            ListTotC = 0;
            ListTotD = 0;
            ListTotF = 0;
            ListTotE = 0;
            ListTotZCap = "";
            ListTotXCap = "";

            try
            {
                // Mode "0" shows rows by INTX_I, clears IsBusy and returns, so the
                // ascending/descending order choice below never applies to it.
                if (EntslcXtypX.Text == "0")
                {

                    ListTotZCap = "احرف";
                    ListTotXCap = "كلمات";
                    var items = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem)

                        ;
                    ItemsListView.ItemsSource = null;
                    ItemsListView.ItemsSource = items.OrderBy(x => x.INTX_I).ToList();
                    ListRCcnt = items.Count();
                    ListCnt.Text = "( " + items.Count().ToString() + " )";
                    ListTotB = items.Sum(x => x.INTX_B);
                    ListTotC = items.Sum(x => x.INTX_C);
                    ListTotD = items.Sum(x => x.INTX_D);
                    ListTotF = items.Sum(x => x.INTX_F);
                    ListTotE = items.Sum(x => x.INTX_E);
                    IsBusy = false;
                    return;
                }
                else if (EntslcXtypX.Text == "1")
                {
                    ListTotZCap = "نصف 2";
                    ListTotXCap = "نصف 1";
                }
                else if (EntslcXtypX.Text == "5")
                {
                    ListTotZCap = "";
                    ListTotXCap = "";
                }
                else if (EntslcXtypX.Text == "6")
                {
                    ListTotZCap = "";
                    ListTotXCap = "";
                    // Mode "6" sorts by INTX_I. It falls through to the order-based sort when
                    // APIspOrd is not 1. A parse failure only clears IsBusy and then also falls
                    // through.
                    try
                    {
                        var items = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem)
                     ;
                        ItemsListView.ItemsSource = null; ;
                        ItemsListView.ItemsSource = items.OrderBy(x => x.INTX_I).ToList();
                        ListRCcnt = items.Count();
                        ListCnt.Text = "( " + items.Count().ToString() + " )";
                        ListTotB = items.Sum(x => x.INTX_B);
                        ListTotC = items.Sum(x => x.INTX_C);
                        ListTotD = items.Sum(x => x.INTX_D);
                        ListTotF = items.Sum(x => x.INTX_F);
                        ListTotE = items.Sum(x => x.INTX_E);
                        if (APIspOrd == 1)
                        {
                            return;
                        }
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                    }

                }
                else if (Convert.ToInt32(EntslcXtypX.Text) > 10)
                {
                    ListTotZCap = "";
                    ListTotXCap = "";
                    var items = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem)
                 ;
                    ItemsListView.ItemsSource = null; ;
                    // For example, mode "12" passes the >10 test, and rows are ordered by INTX_I,
                    // then INTX_H, then INTX_G.
                    ItemsListView.ItemsSource = items.OrderBy(x => x.INTX_I).ThenBy(x => x.INTX_H).ThenBy(x => x.INTX_G).ToList(); ;
                    ListRCcnt = items.Count();
                    ListCnt.Text = "( " + items.Count().ToString() + " )";
                    ListTotB = items.Sum(x => x.INTX_B);
                    ListTotC = items.Sum(x => x.INTX_C);
                    ListTotD = items.Sum(x => x.INTX_D);
                    ListTotF = items.Sum(x => x.INTX_F);
                    ListTotE = items.Sum(x => x.INTX_E);
                    IsBusy = false;
                    if (APIspOrd == 1)
                    {
                        return;
                    }
                }

                // The list is parsed afresh here, so a fall-through branch's ordering is replaced
                // by the one below.
                var itemS = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);

                // An order value other than "0" or "1" leaves the list and totals as the earlier
                // branch set them.
                if (EntslcAZtyp.Text == "0")
                {
                    ItemsListView.ItemsSource = null;
                    ItemsListView.ItemsSource = itemS.OrderBy(x => x.STRX_Q).ToList(); ;

                    ListRCcnt = itemS.Count();
                    ListCnt.Text = "( " + itemS.Count().ToString() + " )";
                    // Each total is a plain sum over all rows. For example, two rows with INTX_B
                    // of 3 and 4 give ListTotB = 7.
                    ListTotB = itemS.Sum(x => x.INTX_B);
                    ListTotC = itemS.Sum(x => x.INTX_C);
                    ListTotD = itemS.Sum(x => x.INTX_D);
                    ListTotF = itemS.Sum(x => x.INTX_F);
                    ListTotE = itemS.Sum(x => x.INTX_E);
                }
                else if (EntslcAZtyp.Text == "1")
                {
                    ItemsListView.ItemsSource = null;
                    // Descending by INTX_I, with ties broken alphabetically by STRX_Q.
                    ItemsListView.ItemsSource = itemS.OrderByDescending(x => x.INTX_I).ThenBy(x => x.STRX_Q).ToList();
                    ListRCcnt = itemS.Count();
                    ListCnt.Text = "( " + itemS.Count().ToString() + " )";
                    ListTotB = itemS.Sum(x => x.INTX_B);
                    ListTotC = itemS.Sum(x => x.INTX_C);
                    ListTotD = itemS.Sum(x => x.INTX_D);
                    ListTotF = itemS.Sum(x => x.INTX_F);
                    ListTotE = itemS.Sum(x => x.INTX_E);
                }
            }
            catch (Exception)
            {

            }

        }


        /// <summary>
        /// Picker handler that keeps EntslcAZtyp in step with slcAZtyp, so AZOrdRunFORLndScp later
        /// uses the same order.
        /// </summary>
        private void slcAZtyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // With no selection the index is -1, which matches neither branch. The count and
                // totals below are still recomputed.
                EntslcAZtyp.Text = slcAZtyp.SelectedIndex.ToString();

                var itemS = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);

                if (EntslcAZtyp.Text == "0")
                {
                    // The icon shows the chosen direction next to the picker.
                    ImgslcAZtyp4Scp.Source = "OrderAsc.png";
                    ItemsListView.ItemsSource = itemS.OrderBy(x => x.STRX_Q).ToList();
                }
                else if (EntslcAZtyp.Text == "1")
                {
                    ImgslcAZtyp4Scp.Source = "OrderDesc.png";
                    ItemsListView.ItemsSource = itemS.OrderByDescending(x => x.INTX_I).ThenBy(x => x.STRX_Q).ToList();
                }
                // Count and totals come from the unsorted parsed list. Sorting does not change
                // sums, so they match the displayed rows.
                ListRCcnt = itemS.Count();
                ListCnt.Text = "( " + itemS.Count().ToString() + " )";
                ListTotB = itemS.Sum(x => x.INTX_B);
                ListTotC = itemS.Sum(x => x.INTX_C);
                ListTotD = itemS.Sum(x => x.INTX_D);
                ListTotF = itemS.Sum(x => x.INTX_F);
                ListTotE = itemS.Sum(x => x.INTX_E);
            }
            catch (Exception)
            {

            }
        }
    }
}
