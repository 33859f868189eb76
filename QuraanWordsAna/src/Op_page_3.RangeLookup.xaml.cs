/*
 * Lets the user bound a word search by a start and end point or by a single point plus a count,
 * each point given as sura, aya and word numbers. Each point goes to the backend's SpAdABCGet
 * route as operation 29, and the first returned row's INTX_A is kept as an ordinal for the search
 * limits SrchFWOxR and SrchTWOxR. Every request is built from the same shared fields (xOpX, intA
 * to intE, strA to strE, datA, datB, anaStep), and each method overwrites only the ones it needs,
 * so the others keep whatever an earlier call left in them. LoadItemsCommand loads saved searches
 * as operation 28, the find handlers load word matches as operation 31, and
 * slcAZtyp_SelectedIndexChanged resets the page for a search mode. XaddParm turns the current mode
 * into the six Srch3 parameters, and GetMXPoz widens a single point into a range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_3 : ContentPage
    {
        /// <summary>
        /// Resolves the start point from EntslcSuraF, entSuraFAya and entSuraFW into FWOxRF, the
        /// entFWOxR entry and SrchFWOxR; nothing happens if any of the three is empty, and a
        /// non-numeric entry throws inside Convert.ToInt32 and is swallowed by the catch. Being
        /// async void, its callers continue before the answer arrives.
        /// </summary>
        public async void GetWOxRbyF()
        {
            try
            {
                // A null Text passes this test, and Convert.ToInt32 of a null string yields 0, so
                // an unset entry is sent as 0.
                if (EntslcSuraF.Text != "" && entSuraFAya.Text != "" && entSuraFW.Text != "")
                {
                    xOpX = 29;
                    intA = Convert.ToInt32(EntslcSuraF.Text); intB = Convert.ToInt32(entSuraFAya.Text); intC = Convert.ToInt32(entSuraFW.Text);
                    // The route takes all fifteen values in a fixed order; for sura 2, aya 255,
                    // word 1 the path segment after the school number reads 29/2/255/1 followed by
                    // intD, intE and the rest as they currently stand.
                    var uXri = App.AzureBackendUrl + "/api/" + "SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" +
                        intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                    // The busy flag is cleared as soon as the response arrives, before parsing, so
                    // a parse failure still leaves it off.
                    IsBusy = true; var content = await httpClient.GetStringAsync(uXri); IsBusy = false;
                    if ((content != null) && content != "" && content != "[]")
                    {
                        // Only the first row is read. The "[]" check above keeps an empty list
                        // from reaching rows[0].
                        List<sp_MobApp_ABC_Get> rows = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content); entFWOxR.Text = (rows[0].INTX_A).ToString(); FWOxRF = Convert.ToInt32(rows[0].INTX_A);
                        SrchFWOxR = FWOxRF;
                    }
                    else { IsBusy = false; }
                }
            }
            catch (Exception) { IsBusy = false; }
        }
        /// <summary>
        /// Same lookup as GetWOxRbyF for the end point, writing TWOxRT, the entTWOxR entry and
        /// SrchTWOxR.
        /// </summary>
        public async void GetWOxRbyT()
        {
            try
            {
                if (EntslcSuraT.Text != "" && entSuraTAya.Text != "" && entSuraTW.Text != "")
                {
                    xOpX = 29;
                    intA = Convert.ToInt32(EntslcSuraT.Text); intB = Convert.ToInt32(entSuraTAya.Text); intC = Convert.ToInt32(entSuraTW.Text);
                    var uXri = App.AzureBackendUrl + "/api/" + "SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" +
                        intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                    IsBusy = true; var content = await httpClient.GetStringAsync(uXri); IsBusy = false;
                    if ((content != null) && content != "" && content != "[]")
                    {
                        List<sp_MobApp_ABC_Get> rows = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content); entTWOxR.Text = (rows[0].INTX_A).ToString(); TWOxRT = Convert.ToInt32(rows[0].INTX_A);
                        SrchTWOxR = TWOxRT;
                    }
                    else { IsBusy = false; }
                }
            }
            catch (Exception) { IsBusy = false; }
        }
        /// <summary>
        /// Single-point lookup for the position mode; it is skipped while IsSavedXWOxRX is set, and
        /// it writes the ordinal to XWOxRX and SrchFWOxR without touching any entry. GetMXPoz later
        /// builds the range from XWOxRX.
        /// </summary>
        public async void GetWOxRbyX()
        {
            if (!IsSavedXWOxRX)
            {
                try
                {
                    if (EntslcSuraX.Text != "" && entSuraXAya.Text != "" && entSuraXW.Text != "")
                    {
                        xOpX = 29;
                        intA = Convert.ToInt32(EntslcSuraX.Text); intB = Convert.ToInt32(entSuraXAya.Text); intC = Convert.ToInt32(entSuraXW.Text);
                        var uXri = App.AzureBackendUrl + "/api/" + "SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" +
                            intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        IsBusy = true; var content = await httpClient.GetStringAsync(uXri); IsBusy = false;
                        if ((content != null) && content != "" && content != "[]")
                        {
                            List<sp_MobApp_ABC_Get> rows = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content); XWOxRX = Convert.ToInt32(rows[0].INTX_A); SrchFWOxR = XWOxRX;
                        }
                        else { IsBusy = false; }
                    }
                }
                catch (Exception) { IsBusy = false; }
            }
        }
        /// <summary>
        /// Loads the saved searches for the account in Settings.svSYS_AccNo, caching the raw JSON
        /// in Settings.svDF_ABC_28_Streem before parsing it. Only rows whose INTX_F is 3 are
        /// listed, highest INTX_A first, and the picker is hidden while its source is replaced.
        /// </summary>
        async void LoadItemsCommand()
        {
            SrchFilNo = Settings.svDF_Srch3No; SrchFilNam = Settings.svDF_Srch3Nam;
            try
            {
                xOpX = 28; intA = Settings.svSYS_AccNo;//حركة البحث
                IsBusy = true;
                var uXri = App.AzureBackendUrl + "/api/" + "SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" +
                  intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                Settings.svDF_ABC_28_Streem = await httpClient.GetStringAsync(uXri); slcSrch3No.IsVisible = false;
                List<sp_MobApp_ABC_Get> qXrx = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_28_Streem);
                slcSrch3No.ItemsSource = qXrx.Where(x => x.INTX_F == 3).OrderByDescending(x => x.INTX_A).ToList();
                // SrchFilNo is read from Settings again after the list is set, so it reflects the
                // stored choice rather than any change made while loading.
                SrchFilNo = Settings.svDF_Srch3No; slcSrch3No.IsVisible = true;
                IsBusy = false;
            }
            catch (Exception) { IsBusy = false; }
            // Runs after the try block even when the request failed: with no saved search chosen
            // (0), every range entry and ordinal is cleared and each picker goes back to index 0.
            if (SrchFilNo == 0) { SrchFilNo = 0; Settings.svDF_Srch3No = 0; entTWOxR.Text = ""; entFWOxR.Text = ""; entXWOxR.Text = ""; TWOxRT = 0; FWOxRF = 0; XWOxRX = 0;
                entSuraXAya.Text = ""; entSuraXW.Text = ""; EntslcSuraX.Text = ""; slcSuraX.SelectedIndex = 0; entSuraTAya.Text = ""; entSuraTW.Text = ""; EntslcSuraT.Text = ""; slcSuraT.SelectedIndex = 0; entSuraFAya.Text = ""; entSuraFW.Text = "";
                EntslcSuraF.Text = ""; slcSuraF.SelectedIndex = 0; slcAZtyp.SelectedIndex = 0; }
        }
        /// <summary>
        /// Copies the chosen sura number from the row's INTX_A and, unless IsSavedGAF is set,
        /// starts at aya 1 word 1 and resolves it. When the picker is cleared to -1, SelectedItem
        /// is null, the property access throws and the catch ends the handler.
        /// </summary>
        void slcSuraF_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                sp_MobApp_ABC_Get rvdA = slcSuraF.SelectedItem as sp_MobApp_ABC_Get; EntslcSuraF.Text = (rvdA.INTX_A).ToString();
                if (IsSavedGAF == false) { entSuraFAya.Text = "1"; entSuraFW.Text = "1"; GetWOxRbyF(); }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Fills the six Srch3 values from the mode in EntslcAZtyp. Mode 1 copies the start and end
        /// triples; mode 2 uses the single point as the start, sets Srch3SuraT to 0, puts the
        /// direction AddPozPrp (0 backward, 1 forward) in Srch3SuraTAya and the count from
        /// entFindPoz in Srch3SuraTW. Modes 0, 3 and 4 zero everything; any other text leaves the
        /// previous values. Conversion errors are not caught here and reach the caller.
        /// </summary>
        public void XaddParm()
        {
            if (EntslcAZtyp.Text == "0")
            {
                Srch3SuraF = 0; Srch3SuraFAya = 0; Srch3SuraFW = 0; Srch3SuraT = 0; Srch3SuraTAya = 0; Srch3SuraTW = 0;
            }
            else if (EntslcAZtyp.Text == "1")
            {
                Srch3SuraF = Convert.ToInt32(EntslcSuraF.Text); Srch3SuraFAya = Convert.ToInt32(entSuraFAya.Text); Srch3SuraFW = Convert.ToInt32(entSuraFW.Text);
                Srch3SuraT = Convert.ToInt32(EntslcSuraT.Text); Srch3SuraTAya = Convert.ToInt32(entSuraTAya.Text); Srch3SuraTW = Convert.ToInt32(entSuraTW.Text);
            }
            else if (EntslcAZtyp.Text == "2")
            {
                Srch3SuraF = Convert.ToInt32(EntslcSuraX.Text); Srch3SuraFAya = Convert.ToInt32(entSuraXAya.Text); Srch3SuraFW = Convert.ToInt32(entSuraXW.Text);
                Srch3SuraT = 0; Srch3SuraTAya = AddPozPrp; Srch3SuraTW = Convert.ToInt32(entFindPoz.Text);
            }
            else if (EntslcAZtyp.Text == "3") { Srch3SuraF = 0; Srch3SuraFAya = 0; Srch3SuraFW = 0; Srch3SuraT = 0; Srch3SuraTAya = 0; Srch3SuraTW = 0; }
            else if (EntslcAZtyp.Text == "4") { Srch3SuraF = 0; Srch3SuraFAya = 0; Srch3SuraFW = 0; Srch3SuraT = 0; Srch3SuraTAya = 0; Srch3SuraTW = 0; }
        }
        /// <summary>
        /// A mode change wipes the search text, the saved-search choice in both the fields and
        /// Settings, every range entry, ordinal and saved flag, then shows the inputs for the new
        /// mode. Setting the three sura pickers to -1 re-raises their handlers, which stop on the
        /// null item.
        /// </summary>
        void slcAZtyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ShwListV = false; FindShwX = true; SrthTyp = 0; SrchFilNam = ""; Settings.svDF_Srch3Nam = ""; SrchFilNo = 0; Settings.svDF_Srch3No = 0; entFind.Text = ""; slcFindX.SelectedIndex = -1; ShwXpik = false;
                EntslcFindX.Text = ""; entSuraXW.Text = ""; entSuraXAya.Text = ""; entFindPoz.Text = ""; entFWOxR.Text = ""; entSuraFW.Text = ""; entSuraFAya.Text = ""; EntslcSuraF.Text = "";
                entSuraTW.Text = ""; entSuraTAya.Text = ""; EntslcSuraT.Text = ""; entTWOxR.Text = ""; entXWOxR.Text = ""; slcSuraX.SelectedIndex = -1; slcSuraF.SelectedIndex = -1; slcSuraT.SelectedIndex = -1;
                XWOxRX = 0; XWOxRZ = 0; TWOxRT = 0; FWOxRF = 0; ShwPoz = false; IsSavedGAF = false; IsSavedGAT = false; IsSavedXWOxRX = false;
                // EntslcAZtyp keeps the mode as text, and XaddParm and the find handlers compare
                // against it. Modes 3 and 4 switch the find box to a numeric keyboard and leave
                // SrthTyp at 0.
                EntslcAZtyp.Text = (slcAZtyp.SelectedIndex).ToString(); entFind.Keyboard = Keyboard.Plain;
                if (EntslcAZtyp.Text == "0") { ShwSuraID = false; ShwPoz = false; entFind.Placeholder = "جزء من كلمة"; SrthTyp = 0; }
                else if (EntslcAZtyp.Text == "1") { entFind.Placeholder = "اختياري - جزء من كلمة"; ShwSuraID = true; ShwPoz = false; SrthTyp = 1; }
                else if (EntslcAZtyp.Text == "2") { entFind.Placeholder = "اختياري - جزء من كلمة"; ShwSuraID = false; ShwPoz = true; SrthTyp = 2; }
                else if (EntslcAZtyp.Text == "3") { entFind.Placeholder = "الكلمة رقم"; entFind.Keyboard = Keyboard.Numeric; ShwSuraID = false; ShwPoz = false; SrthTyp = 0; }
                else if (EntslcAZtyp.Text == "4") { entFind.Placeholder = "الحرف رقم"; entFind.Keyboard = Keyboard.Numeric; ShwSuraID = false; ShwPoz = false; SrthTyp = 0; }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Plays a grow-and-shrink animation on the button, then closes this modal page; a failing
        /// pop is ignored.
        /// </summary>
        private async void arr2back_Clicked(object sender, EventArgs e)
        {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut); await Task.Delay(150);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);
            try { await Navigation.PopModalAsync(); }
            catch (Exception) { }
        }
        /// <summary>
        /// With internet access, fetches the guide text for PGnAM into
        /// Settings.svDF_AppUseGuideStreem before opening AAPageInfo with PGnAM and PgShwNam;
        /// without it, an alert is shown and nothing is fetched.
        /// </summary>
        private async void PgInfo_Clicked(object sender, EventArgs e)
        {
            await PgInfo.ScaleTo(2, 100, Easing.CubicInOut); await Task.Delay(300);
            await PgInfo.ScaleTo(1, 100, Easing.CubicIn);
            if (Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
            {
                try
                {
                    IsBusy = true;
                    Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAppUseGuide/" + App.GuideSys + "/" + PGnAM); IsBusy = false;
                    await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam));
                }
                catch (Exception) { IsBusy = false; }
            }
            else { IsBusy = false; await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق"); }
        }
        /// <summary>
        /// Opens Op_page_1 for the tapped row's INTX_A. Clearing the selection afterwards lets the
        /// same row be tapped again; the resulting null selection event returns at the type test.
        /// </summary>
        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                if (!(e.SelectedItem is sp_MobApp_ABC_Get item)) { return; }
                await Navigation.PushModalAsync(new Op_page_1(Convert.ToInt32(item.INTX_A)));
                ItemsListView.SelectedItem = null;
            }
            catch (Exception) { }
        }
        /// <summary>
        /// In every mode but 3 and 4, sends the find text as strA with operation 31, fills slcFindX
        /// with the matches sorted by STRX_A, shows it and focuses it. An empty answer shows an
        /// alert instead, and the picker keeps its old list.
        /// </summary>
        private async void entFind_Completed(object sender, EventArgs e)
        {
            if (!(EntslcAZtyp.Text == "3") && !(EntslcAZtyp.Text == "4"))
            {
                try
                {
                    xOpX = 31; strA = entFind.Text;
                    var uXri = App.AzureBackendUrl + "/api/" + "SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" +
                              intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                    IsBusy = true;
                    var content = await httpClient.GetStringAsync(uXri);
                    if ((content == null) || (content == "") || (content == "[]")) { IsBusy = false; await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok"); }
                    else
                    {
                        List<sp_MobApp_ABC_Get> rows = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content);
                        slcFindX.ItemsSource = rows.OrderBy(x => x.STRX_A).ToList();
                        IsBusy = false; ShwXpik = true; slcFindX.Focus();
                    }
                }
                catch (Exception) { IsBusy = false; }
            }
        }
        /// <summary>
        /// Repeats the Completed request when the box loses focus, only on iOS. The attribute lets
        /// the method read the obsolete Device.OS without a compiler warning.
        /// </summary>
        [Obsolete]
        private async void entFind_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                if (!(EntslcAZtyp.Text == "3") && !(EntslcAZtyp.Text == "4"))
                {
                    try
                    {
                        xOpX = 31; strA = entFind.Text;
                        var uXri = App.AzureBackendUrl + "/api/" + "SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" +
                                  intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        IsBusy = true;
                        var content = await httpClient.GetStringAsync(uXri);
                        if ((content == null) || (content == "") || (content == "[]")) { IsBusy = false; await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok"); }
                        else
                        {
                            List<sp_MobApp_ABC_Get> rows = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content);
                            slcFindX.ItemsSource = rows.OrderBy(x => x.STRX_A).ToList();
                            IsBusy = false; ShwXpik = true; slcFindX.Focus();
                        }
                    }
                    catch (Exception) { IsBusy = false; }
                }
            }
        }
        /// <summary>
        /// Turns the single point XWOxRX and the count N in entFindPoz into a range that includes
        /// the point. Backward: for XWOxRX 100 and N 5 the start is 100 - 5 + 1 = 96 and the end
        /// 100; if the difference is below 0, only the start is set to 0 and the end keeps its
        /// value. Forward: the start is 100 and the end 100 + 5 - 1 = 104. A non-numeric count
        /// throws, is swallowed and leaves the previous limits.
        /// </summary>
        public void GetMXPoz()
        {
            try
            {
                if (entFindPoz.Text != "" || entFindPoz.Text != null)
                {
                    if (AddPozPrp == 0)
                    {
                        if (((XWOxRX) - Convert.ToInt32(entFindPoz.Text)) < 0) { XWOxRZ = 0; SrchFWOxR = XWOxRZ; }
                        else { XWOxRZ = ((XWOxRX) - Convert.ToInt32(entFindPoz.Text)) + 1; SrchTWOxR = XWOxRX; SrchFWOxR = XWOxRZ; }
                    }
                    else if (AddPozPrp == 1)
                    { XWOxRZ = ((XWOxRX) + Convert.ToInt32(entFindPoz.Text)) - 1; SrchTWOxR = XWOxRZ; SrchFWOxR = XWOxRX; }
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Enlarges this button and returns the forward button to normal size, so the larger one
        /// shows the active direction, then recomputes the range backward.
        /// </summary>
        private async void plMin_Clicked(object sender, EventArgs e)
        {
            await plMin.ScaleTo(1.5, 50, Easing.CubicInOut); await Task.Delay(100);
            await plPls.ScaleTo(1, 50, Easing.CubicIn);
            AddPozPrp = 0;
            GetMXPoz();
        }
        /// <summary>
        /// Mirror of plMin_Clicked for the forward direction, setting AddPozPrp to 1 before
        /// recomputing.
        /// </summary>
        private async void plPls_Clicked(object sender, EventArgs e)
        {
            await plPls.ScaleTo(1.5, 50, Easing.CubicInOut); await Task.Delay(100);
            await plMin.ScaleTo(1, 50, Easing.CubicIn);
            AddPozPrp = 1;
            GetMXPoz();
        }

        /// <summary>
        /// Records the end sura and, unless IsSavedGAT is set, asks the backend for that sura with
        /// operation 20 and fills the aya and word entries from the first row's INTX_C and INTX_D.
        /// This overwrites intA, which later requests reuse.
        /// </summary>
        private async void slcSuraT_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                sp_MobApp_ABC_Get rvdA = slcSuraT.SelectedItem as sp_MobApp_ABC_Get; EntslcSuraT.Text = (rvdA.INTX_A).ToString();
                if (IsSavedGAT == false)
                {
                    try
                    {
                        xOpX = 20; intA = Convert.ToInt32(rvdA.INTX_A);
                        var uXri = App.AzureBackendUrl + "/api/" + "SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" +
                        strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;
                        IsBusy = true; var content = await httpClient.GetStringAsync(uXri); IsBusy = false;
                        if ((content == null) || (content == "") || (content == "[]"))
                        { IsBusy = false; }
                        else
                        {
                            List<sp_MobApp_ABC_Get> rows = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content);
                            entSuraTAya.Text = (rows[0].INTX_C).ToString(); entSuraTW.Text = (rows[0].INTX_D).ToString();
                        }
                    }
                    catch (Exception) { }
                    // Runs even when the operation 20 request failed, so the end point resolves
                    // with whatever aya and word the entries hold; if either is empty, GetWOxRbyT
                    // does nothing.
                    GetWOxRbyT();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Records the single-point sura and resolves it with the current aya and word entries;
        /// right after a mode change these are empty, so nothing is looked up until they are
        /// filled.
        /// </summary>
        private void slcSuraX_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                sp_MobApp_ABC_Get rvdA = slcSuraX.SelectedItem as sp_MobApp_ABC_Get; EntslcSuraX.Text = (rvdA.INTX_A).ToString(); GetWOxRbyX();
            }
            catch (Exception) { }
        }
    }
}
