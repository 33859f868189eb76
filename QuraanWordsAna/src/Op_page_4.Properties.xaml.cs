/*
 * Holds the bindable state and several helpers for a content page. Most of the code is properties
 * whose setters notify XAML bindings, and the methods move values between those properties, the
 * page's controls and the persisted Helpers.Settings store. LoadItemsCommand and LoadItemsBack
 * read stored values (a search number and name, and a cached JSON list for the sura pickers) into
 * properties and four pickers. DelItemsCommand clears those properties, the controls and the
 * stored range values, but only when the stored search number is 0. ShdAnaRef fills two counts,
 * one from a web API call and one from another cached JSON list, and writes each to both a
 * property and a setting; Connectivity_ConnectivityChanged and AnimiStartX only animate views.
 * Most methods catch and discard exceptions, so a failure shows up only as values left unchanged
 * or cleared.
 */
using Plugin.Settings;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuraanWordsAna.Models;
using Newtonsoft.Json;

namespace QuraanWordsAna.Views {
    public partial class Op_page_4 : ContentPage {

        /// <summary>
        /// Every property below follows one pattern: the setter stores the value in its backing
        /// field, then calls OnPropertyChanged with the name from nameof so XAML bindings on this
        /// page refresh. The call is unconditional, so assigning an equal value still raises a
        /// notification. Because nameof is used, renaming a property keeps the notified name in
        /// step, but bindings in the markup must be renamed by hand.
        /// </summary>
        public int FontOpcMicroCapSz {
            get { return _fontOpcMicroCapSz; }
            set { _fontOpcMicroCapSz = value; OnPropertyChanged(nameof(FontOpcMicroCapSz)); }
        }
        public int FontOpcMicroCap {
            get { return _fontOpcMicroCap; }
            set { _fontOpcMicroCap = value; OnPropertyChanged(nameof(FontOpcMicroCap)); }
        }
        public int FontOpcMicro {
            get { return _fontOpcMicro; }
            set { _fontOpcMicro = value; OnPropertyChanged(nameof(FontOpcMicro)); }
        }
        public int FontOpcSmall {
            get { return _fontOpcSmall; }
            set { _fontOpcSmall = value; OnPropertyChanged(nameof(FontOpcSmall)); }
        }
        public int FontOpcMedium {
            get { return _fontOpcMedium; }
            set { _fontOpcMedium = value; OnPropertyChanged(nameof(FontOpcMedium)); }
        }
        public int FontOpcLarge {
            get { return _fontOpcLarge; }
            set { _fontOpcLarge = value; OnPropertyChanged(nameof(FontOpcLarge)); }
        }
        public int FontOpcTitle {
            get { return _fontOpcTitle; }
            set { _fontOpcTitle = value; OnPropertyChanged(nameof(FontOpcTitle)); }
        }
        public bool HidLndScp {
            get { return hidLndScp; }
            set { hidLndScp = value; OnPropertyChanged(nameof(HidLndScp)); }
        }
        public int FontOpcX2X {
            get { return _fontOpcX2X; }
            set { _fontOpcX2X = value; OnPropertyChanged(nameof(FontOpcX2X)); }
        }
        public int FontOpcX3X {
            get { return _fontOpcX3X; }
            set { _fontOpcX3X = value; OnPropertyChanged(nameof(FontOpcX3X)); }
        }
        public int FontOpcX5X {
            get { return _fontOpcX5X; }
            set { _fontOpcX5X = value; OnPropertyChanged(nameof(FontOpcX5X)); }
        }
        public int FontOpcX10X {
            get { return _fontOpcX10X; }
            set { _fontOpcX10X = value; OnPropertyChanged(nameof(FontOpcX10X)); }
        }
        public int FontOpcX15X {
            get { return _fontOpcX15X; }
            set { _fontOpcX15X = value; OnPropertyChanged(nameof(FontOpcX15X)); }
        }
        public int FontOpcX20X {
            get { return _fontOpcX20X; }
            set { _fontOpcX20X = value; OnPropertyChanged(nameof(FontOpcX20X)); }
        }
        public int FontOpcX25X {
            get { return _fontOpcX25X; }
            set { _fontOpcX25X = value; OnPropertyChanged(nameof(FontOpcX25X)); }
        }
        public int FontOpcX30X {
            get { return _fontOpcX30X; }
            set { _fontOpcX30X = value; OnPropertyChanged(nameof(FontOpcX30X)); }
        }
        public int FontOpcX50X {
            get { return _fontOpcX50X; }
            set { _fontOpcX50X = value; OnPropertyChanged(nameof(FontOpcX50X)); }
        }
        public int FontOpcX100X {
            get { return _fontOpcX100X; }
            set { _fontOpcX100X = value; OnPropertyChanged(nameof(FontOpcX100X)); }
        }
        /// <summary>
        /// Read by AnimiStartX; when false, the start animation is skipped entirely.
        /// </summary>
        public bool UsrAllowAnimiBegin {
            get { return _usrAllowAnimiBegin; }
            set { _usrAllowAnimiBegin = value; OnPropertyChanged(nameof(UsrAllowAnimiBegin)); }
        }

        /// <summary>
        /// Text counterparts of the integer FWOxRFGB, TWOxRTGB, FWOxRFGA and TWOxRTGA values
        /// further down; DelItemsCommand resets all four to empty strings.
        /// </summary>
        public string FWOxRFGBWRD {
            get { return fWOxRFGBWRD; }
            set { fWOxRFGBWRD = value; OnPropertyChanged(nameof(FWOxRFGBWRD)); }
        }
        public string TWOxRTGBWRD {
            get { return tWOxRTGBWRD; }
            set { tWOxRTGBWRD = value; OnPropertyChanged(nameof(TWOxRTGBWRD)); }
        }
        public string FWOxRFGAWRD {
            get { return fWOxRFGAWRD; }
            set { fWOxRFGAWRD = value; OnPropertyChanged(nameof(FWOxRFGAWRD)); }
        }
        public string TWOxRTGAWRD {
            get { return tWOxRTGAWRD; }
            set { tWOxRTGAWRD = value; OnPropertyChanged(nameof(TWOxRTGAWRD)); }
        }

        public bool ShwListWFnd {
            get { return shwListWFnd; }
            set { shwListWFnd = value; OnPropertyChanged(nameof(ShwListWFnd)); }
        }
        public bool ShwListAyaW {
            get { return shwListAyaW; }
            set { shwListAyaW = value; OnPropertyChanged(nameof(ShwListAyaW)); }
        }
        public int ImgtSuraFW {
            get { return imgtSuraFW; }
            set { imgtSuraFW = value; OnPropertyChanged(nameof(ImgtSuraFW)); }
        }
        public int SldrVm {
            get { return sldrVm; }
            set { sldrVm = value; OnPropertyChanged(nameof(SldrVm)); }
        }
        public int Op43vs1op0vt2 {
            get { return _op43vs1op0vt2; }
            set { _op43vs1op0vt2 = value; OnPropertyChanged(nameof(Op43vs1op0vt2)); }
        }
        public int FileAB {
            get { return fileAB; }
            set { fileAB = value; OnPropertyChanged(nameof(FileAB)); }
        }
        public int SrchFilNo {
            get { return srchFilNo; }
            set { srchFilNo = value; OnPropertyChanged(nameof(SrchFilNo)); }
        }
        public int SrchPublshd {
            get { return _srchPublshd; }
            set { _srchPublshd = value; OnPropertyChanged(nameof(SrchPublshd)); }
        }

        public string SrchFilNam {
            get { return srchFilNam; }
            set { srchFilNam = value; OnPropertyChanged(nameof(SrchFilNam)); }
        }
        public string SrchFilNotX {
            get { return srchFilNotX; }
            set { srchFilNotX = value; OnPropertyChanged(nameof(SrchFilNotX)); }
        }
        public string SrchFilNotXBy {
            get { return srchFilNotXBy; }
            set { srchFilNotXBy = value; OnPropertyChanged(nameof(SrchFilNotXBy)); }
        }
        public int SrchFilLinkTyp {
            get { return srchFilLinkTyp; }
            set { srchFilLinkTyp = value; OnPropertyChanged(nameof(SrchFilLinkTyp)); }
        }
        /// <summary>
        /// Held as strings, not numbers; DelItemsCommand writes the literal "0" into both when it
        /// resets the search.
        /// </summary>
        public string SrchCntFindB {
            get { return srchCntFindB; }
            set { srchCntFindB = value; OnPropertyChanged(nameof(SrchCntFindB)); }
        }
        public string SrchCntFindA {
            get { return srchCntFindA; }
            set { srchCntFindA = value; OnPropertyChanged(nameof(SrchCntFindA)); }
        }

        public string ListViewAStreem {
            get { return _listViewAStreem; }
            set { _listViewAStreem = value; OnPropertyChanged(nameof(ListViewAStreem)); }
        }
        public string ListViewBStreem {
            get { return _listViewBStreem; }
            set { _listViewBStreem = value; OnPropertyChanged(nameof(ListViewBStreem)); }
        }
        public string ListView37Streem {
            get { return _listView37Streem; }
            set { _listView37Streem = value; OnPropertyChanged(nameof(ListView37Streem)); }
        }
        public string PgCurStreem {
            get { return _pgCurStreem; }
            set { _pgCurStreem = value; OnPropertyChanged(nameof(PgCurStreem)); }
        }
        public string PgShwNam {
            get { return _pgShwNam; }
            set { _pgShwNam = value; OnPropertyChanged(nameof(PgShwNam)); }
        }
        /// <summary>
        /// Filled by ShdAnaRef from the first row of the web API reply and copied to
        /// Helpers.Settings.svSYS_PubSrchNo.
        /// </summary>
        public int PubSrchCnt {
            get { return _pubSrchCnt; }
            set { _pubSrchCnt = value; OnPropertyChanged(nameof(PubSrchCnt)); }
        }
        /// <summary>
        /// Filled by ShdAnaRef by counting cached rows; it is set to 0 first, so a failed count
        /// leaves zero rather than a stale number.
        /// </summary>
        public int SpSrchCnt {
            get { return _spSrchCnt; }
            set { _spSrchCnt = value; OnPropertyChanged(nameof(SpSrchCnt)); }
        }

        public bool ShwNotXzooM {
            get { return shwNotXzooM; }
            set { shwNotXzooM = value; OnPropertyChanged(nameof(ShwNotXzooM)); }
        }

        /// <summary>
        /// DelItemsCommand zeroes these four together with the Helpers.Settings svSYS_ values of
        /// the same names, keeping the bound and stored copies equal after a reset.
        /// </summary>
        public int FWOxRFGB {
            get { return fWOxRFGB; }
            set { fWOxRFGB = value; OnPropertyChanged(nameof(FWOxRFGB)); }
        }
        public int TWOxRTGB {
            get { return tWOxRTGB; }
            set { tWOxRTGB = value; OnPropertyChanged(nameof(TWOxRTGB)); }
        }
        public int FWOxRFGA {
            get { return fWOxRFGA; }
            set { fWOxRFGA = value; OnPropertyChanged(nameof(FWOxRFGA)); }
        }
        public int TWOxRTGA {
            get { return tWOxRTGA; }
            set { tWOxRTGA = value; OnPropertyChanged(nameof(TWOxRTGA)); }
        }

        public int SuraDataID {
            get { return suraDataID; }
            set { suraDataID = value; OnPropertyChanged(nameof(SuraDataID)); }
        }
        public int SuraDataMinAya {
            get { return suraDataMinAya; }
            set { suraDataMinAya = value; OnPropertyChanged(nameof(SuraDataMinAya)); }
        }
        public int SuraDataMaxAya {
            get { return suraDataMaxAya; }
            set { suraDataMaxAya = value; OnPropertyChanged(nameof(SuraDataMaxAya)); }
        }
        public int SuraDataWcnt {
            get { return suraDataWcnt; }
            set { suraDataWcnt = value; OnPropertyChanged(nameof(SuraDataWcnt)); }
        }
        /// <summary>
        /// Zeroed by DelItemsCommand alongside the matching GA and GB entry fields and pickers.
        /// </summary>
        public int GASuraFW {
            get { return gASuraFW; }
            set { gASuraFW = value; OnPropertyChanged(nameof(GASuraFW)); }
        }
        public int GASuraTW {
            get { return gASuraTW; }
            set { gASuraTW = value; OnPropertyChanged(nameof(GASuraTW)); }
        }
        public int GBSuraFW {
            get { return gBSuraFW; }
            set { gBSuraFW = value; OnPropertyChanged(nameof(GBSuraFW)); }
        }
        public int GBSuraTW {
            get { return gBSuraTW; }
            set { gBSuraTW = value; OnPropertyChanged(nameof(GBSuraTW)); }
        }
        public bool IsSavedGAF {
            get { return isSavedGAF; }
            set { isSavedGAF = value; OnPropertyChanged(nameof(IsSavedGAF)); }
        }
        public bool IsSavedGAT {
            get { return isSavedGAT; }
            set { isSavedGAT = value; OnPropertyChanged(nameof(IsSavedGAT)); }
        }
        public bool IsSavedGBF {
            get { return isSavedGBF; }
            set { isSavedGBF = value; OnPropertyChanged(nameof(IsSavedGBF)); }
        }
        public bool IsSavedGBT {
            get { return isSavedGBT; }
            set { isSavedGBT = value; OnPropertyChanged(nameof(IsSavedGBT)); }
        }
        public int ListCNT {
            get { return listCNT; }
            set { listCNT = value; OnPropertyChanged(nameof(ListCNT)); }
        }
        /// <summary>
        /// ShdAnaRef sets this to false when either of its two blocks throws.
        /// </summary>
        public bool IsBusy {
            get { return isBusy; }
            set { isBusy = value; OnPropertyChanged(nameof(IsBusy)); }
        }
        /// <summary>
        /// The name is lower-case, and nameof yields that exact spelling, so bindings in markup
        /// must use tmpAccNo as written.
        /// </summary>
        public int tmpAccNo {
            get { return _tmpAccNo; }
            set { _tmpAccNo = value; OnPropertyChanged(nameof(tmpAccNo)); }
        }

        public bool FindBShwX {
            get { return findBShwX; }
            set { findBShwX = value; OnPropertyChanged(nameof(FindBShwX)); }
        }
        public bool FindAShwX {
            get { return findAShwX; }
            set { findAShwX = value; OnPropertyChanged(nameof(FindAShwX)); }
        }
        public bool ShwListV {
            get { return shwListV; }
            set { shwListV = value; OnPropertyChanged(nameof(ShwListV)); }
        }
        public bool ShwOrdWay {
            get { return shwOrdWay; }
            set { shwOrdWay = value; OnPropertyChanged(nameof(ShwOrdWay)); }
        }
        public int tmpCtmp {
            get { return _tmpCtmp; }
            set { _tmpCtmp = value; OnPropertyChanged(nameof(tmpCtmp)); }
        }


        /// <summary>
        /// Fades the label lblConnct out over 250 ms when internet access is reported and back in
        /// for any other access level, so once this has run the label shows only without internet.
        /// The empty ContinueWith callbacks add no work; the await still waits for the fade. As an
        /// async void handler, nothing it throws would reach a caller, which is why everything is
        /// caught and discarded.
        /// </summary>
        async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e) {
            try {
                if (e.NetworkAccess == NetworkAccess.Internet) {
                    await lblConnct.FadeTo(0, 250).ContinueWith(result => {
                    });
                } else {
                    await lblConnct.FadeTo(1, 250).ContinueWith(result => {
                    });
                }
            } catch (Exception) { }
        }

        /// <summary>
        /// Plays a short start animation only when UsrAllowAnimiBegin is true. Each step is
        /// awaited, so they run strictly in sequence: Animi_lblCap doubles in scale over 50 ms,
        /// returns to 1 over 30 ms and turns to 360 degrees over 200 ms, and only then Animi_dtl
        /// pulses to scale 2 and back over 100 ms each, about 480 ms in all.
        /// </summary>
        async void AnimiStartX() {
            try {
                if (UsrAllowAnimiBegin == true) {
                    await Animi_lblCap.ScaleTo(2, 50, Easing.SinInOut);
                    await Animi_lblCap.ScaleTo(1, 30, Easing.SinInOut);
                    // RotateTo takes an absolute angle, so the label visibly spins only when its
                    // Rotation is not already 360.
                    await Animi_lblCap.RotateTo(360, 200, Easing.SinInOut);

                    await Animi_dtl.ScaleTo(2, 100, Easing.SinInOut);
                    await Animi_dtl.ScaleTo(1, 100, Easing.SinInOut);
                }

            } catch (Exception) { }
        }

        /// <summary>
        /// Copies the persisted search number, cast to int, and the search name from
        /// Helpers.Settings into the bound SrchFilNo and SrchFilNam properties.
        /// </summary>
        void LoadItemsCommand() {
            SrchFilNo = (int)Helpers.Settings.svDF_SrchFilNo;
            SrchFilNam = Helpers.Settings.svDF_SrchFilNam;
        }
        /// <summary>
        /// Resets the page's search state, but only when the persisted svDF_SrchFilNo is 0; for any
        /// other stored value the method does nothing. It clears three layers in turn: the stored
        /// svSYS_ range settings, then the bound properties and list views, then the entry and
        /// picker controls of both the GA and GB groups.
        /// </summary>
        void DelItemsCommand() {
            if (Helpers.Settings.svDF_SrchFilNo == 0) {
                // Placeholder texts rather than empty strings are shown after a reset.
                SrchCntFindA = "0";
                SrchCntFindB = "0";
                SrchFilNam = "- - - ";
                SrchFilNotX = "-";
                SrchFilNotXBy = "-";
                Helpers.Settings.svSYS_FWOxRFGA = 0;
                Helpers.Settings.svSYS_TWOxRTGA = 0;
                Helpers.Settings.svSYS_FWOxRFGB = 0;
                Helpers.Settings.svSYS_TWOxRTGB = 0;
                ShwListV = false;

                FindAShwX = false;
                FindBShwX = false;
                // Setting ItemsSource to null empties both result lists, on top of hiding them
                // through the flags above.
                ItemsListViewA.ItemsSource = null;
                ItemsListViewB.ItemsSource = null;

                FWOxRFGA = 0;
                TWOxRTGA = 0;
                FWOxRFGB = 0;
                TWOxRTGB = 0;
                FWOxRFGAWRD = "";
                TWOxRTGAWRD = "";
                FWOxRFGBWRD = "";
                TWOxRTGBWRD = "";
                ImgtSuraFW = 0;

                GASuraFW = 0;
                GASuraTW = 0;
                GBSuraFW = 0;
                GBSuraTW = 0;

                GAentSuraFAya.Text = "";
                GAentSuraFW.Text = "";
                EntGAslcSuraF.Text = "";
                // Each picker goes back to its first entry rather than to no selection (-1).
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

            }
        }

        /// <summary>
        /// Fills the four sura pickers (GA from/to, GB from/to) from the same cached JSON string in
        /// Helpers.Settings.svDF_SuraNamS_Streem, each sorted ascending by INTX_A. Each picker has
        /// its own try block, so a failure in one still lets the others load. The string is
        /// deserialized separately for each picker, which gives every picker its own list instance.
        /// </summary>
        void LoadItemsBack() {
            try {
                // Items are cleared before the deserialize, so if deserializing or sorting throws,
                // this picker is left empty and the exception is discarded.
                GAslcSuraF.Items.Clear();
                List<QuraanWordsAna.Models.sp_MobApp_ABC_Get> getsp = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Helpers.Settings.svDF_SuraNamS_Streem);
                // OrderBy is a stable sort, so entries with equal INTX_A keep their order from the
                // JSON.
                GAslcSuraF.ItemsSource = getsp.OrderBy(x => x.INTX_A).ToList();
            } catch (Exception) { }
            try {
                GAslcSuraT.Items.Clear();
                List<QuraanWordsAna.Models.sp_MobApp_ABC_Get> getsp = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Helpers.Settings.svDF_SuraNamS_Streem);
                GAslcSuraT.ItemsSource = getsp.OrderBy(x => x.INTX_A).ToList();
            } catch (Exception) { }

            try {
                GBslcSuraF.Items.Clear();
                List<QuraanWordsAna.Models.sp_MobApp_ABC_Get> getsp = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Helpers.Settings.svDF_SuraNamS_Streem);
                GBslcSuraF.ItemsSource = getsp.OrderBy(x => x.INTX_A).ToList();
            } catch (Exception) { }
            try {
                GBslcSuraT.Items.Clear();
                List<QuraanWordsAna.Models.sp_MobApp_ABC_Get> getsp = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Helpers.Settings.svDF_SuraNamS_Streem);
                GBslcSuraT.ItemsSource = getsp.OrderBy(x => x.INTX_A).ToList();
            } catch (Exception) { }
        }



        /// <summary>
        /// Refreshes two counts. The first block asks the web API for one value and stores it in
        /// PubSrchCnt and svSYS_PubSrchNo; the second counts matching rows in the cached
        /// svDF_ABC_28_Streem JSON and stores the result in SpSrchCnt and svSYS_SpSrchNo. The
        /// blocks are independent, so the second runs whether or not the first succeeds. Being
        /// async void, the method cannot be awaited, so the counts may still change after the call
        /// returns.
        /// </summary>
        public async void ShdAnaRef() {
            try {
                // xOpX and intA are fixed to 244 and 4 before the URL is built; every other
                // segment comes from whatever intB to intE, strA to strE, datA, datB and anaStep
                // currently hold.
                xOpX = 244;
                intA = 4;
                // The request is a GET whose parameters are path segments in a fixed order after
                // the SchoXno value. For example, with SchoXno 7, intB to intE all 0, strA to strE
                // each "x", datA and datB rendering as "d" and anaStep 1, the path is
                // /api/SpAdABCGet/7/244/4/0/0/0/0/x/x/x/x/x/d/d/1. Reordering the concatenation
                // moves values into different segments.
                string ssStr1 =
                    App.AzureBackendUrl + "/api/SpAdABCGet/" +
                    App.SchoXno.ToString() +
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

                // A network failure, a non-success status or a reply that does not parse all end
                // in the catch below, with IsBusy set to false and PubSrchCnt left at its previous
                // value.
                string hc1 = await httpClient.GetStringAsync(ssStr1);
                List<Models.sp_MobApp_ABC_Get> getsp = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(hc1);
                // Only the first row is read; an empty list throws ArgumentOutOfRangeException,
                // which is handled like any other failure.
                PubSrchCnt = Convert.ToInt32(getsp[0].INTX_A);
                Helpers.Settings.svSYS_PubSrchNo = PubSrchCnt;

            } catch (System.Exception) { IsBusy = false; }

            try {
                // The stored and bound counts are both zeroed before parsing, so if the cached
                // JSON cannot be read they stay at 0.
                Helpers.Settings.svSYS_SpSrchNo = 0;
                SpSrchCnt = 0;
                List<QuraanWordsAna.Models.sp_MobApp_ABC_Get> getsp28 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Helpers.Settings.svDF_ABC_28_Streem);
                // Counts the rows whose INTX_F equals 4 and INTX_D equals 0; for rows (F=4, D=0),
                // (F=4, D=1) and (F=3, D=0) the count is 1.
                SpSrchCnt = getsp28.Where(x => x.INTX_F == 4 && x.INTX_D == 0).Count();
                Helpers.Settings.svSYS_SpSrchNo = SpSrchCnt;
            } catch (System.Exception) { IsBusy = false; }

        }

    }
}
