/*
 * Runs data queries for this page against a web API and fills its lists and pickers from the JSON
 * that comes back. Each request is a GET to the SpAdABCGet route. Its path carries an operation
 * code (135 for the typed query, 141 for saved items) followed by the shared fields intA–intE,
 * strA–strE, datA, datB and anaStep, so a call also sends whatever values earlier steps left in
 * those fields. Responses are lists of sp_MobApp_ABC_Get rows, parsed with Newtonsoft.Json, sorted
 * and bound to list views or pickers. GetSavedData caches its response in Settings so GetSavedXtyp
 * can rebind it without a request, and the picker-filling methods read another cached Settings
 * string the same way.
 */
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;


namespace QuraanWordsAna.Views
{
    public partial class Op_page_6 : ContentPage
    {
        /// <summary>
        /// Sends the query described by the editor fields, then shows the rows, their count and the
        /// sum of INTX_F. Failures end in an alert instead of propagating.
        /// </summary>
        private async Task SendExecQuAsync()
        {
            try
            {
                // Clears the old rows first, so a failed query leaves the list empty instead of
                // showing stale results.
                ItemsListViewSQLqu.ItemsSource = null;

                await Task.Delay(300);

                try
                {

                    xOpX = 135;
                    // Only the lengths of the five entry texts are sent, not the texts themselves:
                    // an entry holding "abc" gives intA = 3. A null Text throws here and ends in
                    // the error alert.
                    intA = EntCapA.Text.Length;
                    intB = EntCapB.Text.Length;
                    intC = EntCapC.Text.Length;
                    intD = EntCapD.Text.Length;
                    intE = EntCapE.Text.Length;

                    strA = SQLstrA;
                    
                    // An empty order choice is sent as "-" so the URL never has an empty segment
                    // between two slashes.
                    if(sQslcXTypORD == "")
                    {
                        strB = "-";
                    }
                    else
                    {
                        strB = sQslcXTypORD;
                    }

                    strC = "-";
                    strD = Uri.EscapeDataString(SQLstrD);
                    strE = Uri.EscapeDataString(SQLstrE);

                    IsBusy = true;

                    string strURI = string.Empty;

                    // Every parameter is a positional path segment, and the order SchoXno, xOpX,
                    // intA to intE, strA to strE, datA, datB, anaStep must not change. The WHERE and
                    // SELECT texts are escaped, so a "/" typed in a condition stays in its segment.
                    strURI = App.AzureBackendUrl + "/api/"
                    + "SpAdABCGet"
                    + "/"
                    + App.SchoXno.ToString()
                    + "/"
                    + xOpX.ToString()
                    + "/"
                    + intA.ToString()
                    + "/"
                    + intB.ToString()
                    + "/"
                    + intC.ToString()
                    + "/"
                    + intD.ToString()
                    + "/"
                    + intE.ToString()
                    + "/"
                    + strA
                    + "/"
                    + strB
                    + "/"
                    + strC
                    + "/"
                    + strD
                    + "/"
                    + strE
                    + "/"
                    + datA
                    + "/"
                    + datB
                    + "/"
                    + anaStep.ToString();

                    // A non-success HTTP status or a network failure throws here and goes to the
                    // catch below.
                    string strMObile = await httpClient.GetStringAsync(strURI);

                    // Keeps the raw JSON in PgCurStreem as well as the parsed rows.
                    PgCurStreem = strMObile;

                    List<sp_MobApp_ABC_Get> QuEvlSmryLst = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);

                    // Binds a sorted copy ordered by INTX_I, then STRX_Q; the unsorted list is
                    // still used for the count and the sum.
                    ItemsListViewSQLqu.ItemsSource = QuEvlSmryLst.OrderBy(x => x.INTX_I).ThenBy(x => x.STRX_Q).ToList();

                    int iLstCnt;
                    iLstCnt = QuEvlSmryLst.Count();

                    ListCnt.Text = "( " + iLstCnt.ToString() + " )";

                    // The total has its own try, so a failure while summing leaves SumLst at its
                    // previous value and the rows stay shown.
                    try
                    {
                        if (QuEvlSmryLst.Sum(p => p.INTX_F).Equals(DBNull.Value))
                        {
                            SumLst = 0;
                        }
                        else
                        {
                            SumLst = Convert.ToInt32(QuEvlSmryLst.Sum(p => p.INTX_F));
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Both pickers go back to their first item after each successful query.
                    slcXTypWRA.SelectedIndex = 0;
                    slcXTypWRB.SelectedIndex = 0;

                    ShwDataList = true;

                    // Swaps the query panel for the results list.
                    StkSQLqu.IsVisible = false;
                    ShwDataList = true;

                    IsBusy = false;
                    IsBusy = false;

                }
                catch (Exception)
                {
                    // Turns the busy state off before awaiting the alert, so the indicator does
                    // not stay on behind the dialog.
                    IsBusy = false;

                    await DisplayAlert("خطأ", "غير قادر على تنفيذ الاستعلام ,,, تأكد من صحة المحددات", "موافق");
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Being async void, callers cannot await this method or see its errors, so every exception
        /// is caught here. It sends operation 141 with the account number as intA. intB–intE and
        /// strA–strE keep whatever the last call set, for example the values from SendExecQuAsync.
        /// </summary>
        public async void GetSavedData()
        {
            try
            {
                xOpX = 141;
                intA = QuraanWordsAna.Helpers.Settings.svSYS_AccNo;

                IsBusy = true;

                string strURI = string.Empty;

                strURI = App.AzureBackendUrl + "/api/"
                + "SpAdABCGet"
                + "/"
                + App.SchoXno.ToString()
                + "/"
                + xOpX.ToString()
                + "/"
                + intA.ToString()
                + "/"
                + intB.ToString()
                + "/"
                + intC.ToString()
                + "/"
                + intD.ToString()
                + "/"
                + intE.ToString()
                + "/"
                + strA
                + "/"
                + strB
                + "/"
                + strC
                + "/"
                + strD
                + "/"
                + strE
                + "/"
                + datA
                + "/"
                + datB
                + "/"
                + anaStep.ToString();

                // The response is cached in Settings before parsing, so GetSavedXtyp can rebuild
                // the picker from the same text later.
                QuraanWordsAna.Helpers.Settings.svDF_ABC_141_Streem = await httpClient.GetStringAsync(strURI);

                List<sp_MobApp_ABC_Get> QuEvlSmryLst = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(QuraanWordsAna.Helpers.Settings.svDF_ABC_141_Streem);

                // Items are ordered with the highest INTX_A first.
                slcXsavdX.ItemsSource = QuEvlSmryLst.OrderByDescending(x => x.INTX_A).ToList();

                IsBusy = false;
            }
            catch (Exception)
            {
                // On failure the picker keeps its previous items and no alert is shown.
                IsBusy = false;
            }

        }

        /// <summary>
        /// Rebinds slcXsavdX from the text cached by GetSavedData without a request. If nothing is
        /// cached or the text does not parse, the exception is swallowed and the picker is left as
        /// it was.
        /// </summary>
        public void GetSavedXtyp()
        {
            try
            {
                List<sp_MobApp_ABC_Get> QuEvlSmryLst = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(QuraanWordsAna.Helpers.Settings.svDF_ABC_141_Streem);

                slcXsavdX.ItemsSource = QuEvlSmryLst.OrderByDescending(x => x.INTX_A).ToList();

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills slcXtypX and ItemsListVPikr from the cached svDF_XTyp10x7_Streem text, filtered by
        /// two pickers in which an index of -1 means no filter on that field.
        /// </summary>
        public void GetslcXtypX()
        {
            try
            {

                // Picker indexes are compared directly with INTX_B and INTX_C, so the item order
                // in slcPlstyp and slcMaxMintyp must match those codes. For example, slcPlstyp at
                // 2 with slcMaxMintyp unselected takes the second branch and keeps only rows where
                // INTX_B == 2.
                if ((slcMaxMintyp.SelectedIndex == -1) & (slcPlstyp.SelectedIndex == -1))
                {
                    List<sp_MobApp_ABC_Get> QuEvlSmryLst = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(QuraanWordsAna.Helpers.Settings.svDF_XTyp10x7_Streem);

                    slcXtypX.ItemsSource = QuEvlSmryLst.OrderBy(x => x.INTX_F).ThenBy(x => x.INTX_A).ToList();

                    ItemsListVPikr.ItemsSource = QuEvlSmryLst.OrderBy(x => x.INTX_F).ThenBy(x => x.INTX_A).ToList();
                }
                else if (slcMaxMintyp.SelectedIndex == -1)
                {
                    List<sp_MobApp_ABC_Get> QuEvlSmryLst = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(QuraanWordsAna.Helpers.Settings.svDF_XTyp10x7_Streem);

                    slcXtypX.ItemsSource = QuEvlSmryLst.Where(x => x.INTX_B == slcPlstyp.SelectedIndex).OrderBy(x => x.INTX_F).ThenBy(x => x.INTX_A).ToList();

                    ItemsListVPikr.ItemsSource = QuEvlSmryLst.Where(x => x.INTX_B == slcPlstyp.SelectedIndex).OrderBy(x => x.INTX_F).ThenBy(x => x.INTX_A).ToList();
                }
                else if (slcPlstyp.SelectedIndex == -1)
                {
                    List<sp_MobApp_ABC_Get> QuEvlSmryLst = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(QuraanWordsAna.Helpers.Settings.svDF_XTyp10x7_Streem);

                    slcXtypX.ItemsSource = QuEvlSmryLst.Where(x => x.INTX_C == slcMaxMintyp.SelectedIndex).OrderBy(x => x.INTX_F).ThenBy(x => x.INTX_A).ToList();

                    ItemsListVPikr.ItemsSource = QuEvlSmryLst.Where(x => x.INTX_C == slcMaxMintyp.SelectedIndex).OrderBy(x => x.INTX_F).ThenBy(x => x.INTX_A).ToList();
                }
                else
                {
                    List<sp_MobApp_ABC_Get> QuEvlSmryLst = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(QuraanWordsAna.Helpers.Settings.svDF_XTyp10x7_Streem);

                    slcXtypX.ItemsSource = QuEvlSmryLst.Where(x => (x.INTX_B == slcPlstyp.SelectedIndex & x.INTX_C == slcMaxMintyp.SelectedIndex)).OrderBy(x => x.INTX_F).ThenBy(x => x.INTX_A).ToList();

                    ItemsListVPikr.ItemsSource = QuEvlSmryLst.Where(x => (x.INTX_B == slcPlstyp.SelectedIndex & x.INTX_C == slcMaxMintyp.SelectedIndex)).OrderBy(x => x.INTX_F).ThenBy(x => x.INTX_A).ToList();
                }

                // After every refilter the selection and the prompt text are reset, so a model
                // chosen earlier no longer shows as selected.
                slcXtypX.SelectedIndex = -1;

                CurXtypXSlcd = "المس هنا لاختيار نموذج";

                btnXtypX.Text = "المس هنا لاختيار نموذج";

                ItemsListVPikr.SelectedItem = null;

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Does the first, unfiltered fill of slcXtypX only, leaving ItemsListVPikr unchanged, and
        /// takes the seven captions from the first row.
        /// </summary>
        public void GetslcXtypX1st()
        {
            try
            {

                List<sp_MobApp_ABC_Get> QuEvlSmryLst = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(QuraanWordsAna.Helpers.Settings.svDF_XTyp10x7_Streem);

                slcXtypX.ItemsSource = QuEvlSmryLst.OrderBy(x => x.INTX_F).ThenBy(x => x.INTX_A).ToList();

                slcXtypX.SelectedIndex = -1;

                CurXtypXSlcd = "المس هنا لاختيار نموذج";

                // An empty list throws here. The picker items and reset done above stay in place,
                // while XtpCap_1 to XtpCap_7 keep their old values.
                XtpCap_1 = QuEvlSmryLst[0].STRX_B;
                XtpCap_2 = QuEvlSmryLst[0].STRX_C;
                XtpCap_3 = QuEvlSmryLst[0].STRX_D;
                XtpCap_4 = QuEvlSmryLst[0].STRX_E;
                XtpCap_5 = QuEvlSmryLst[0].STRX_F;
                XtpCap_6 = QuEvlSmryLst[0].STRX_G;
                XtpCap_7 = QuEvlSmryLst[0].STRX_H;

            }
            catch (Exception)
            {
            }

        }

    }
}
