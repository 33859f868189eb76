/*
 * Fetches and shows word-analysis data for a page by building a GET URL on one backend route, with
 * an operation code followed by the page's shared parameter fields as path segments. Each loader
 * stores the raw JSON in its own result field, deserializes it into sp_MobApp_ABC_Get rows, sorts
 * them and binds them to a list view, then sets a visibility flag. The parameter fields (intA,
 * intB, strA, strE and the others) are shared and only partly reset per call, so a value one
 * method writes is sent again by any later request that does not overwrite it. Button handlers
 * play a scale animation, then navigate, open popups, or move the current word index and reload it
 * through GetWordData.
 */
#pragma warning disable CS0618 // Type or member is obsolete
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Services;
using Newtonsoft.Json;
using Xamarin.Essentials;
using System.Threading.Tasks;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_1 : ContentPage
    {
        #region asyncTask - Get_32_ABC - Task - Search all
        /// <summary>
        /// Runs operation 32 with the word typed in entPWord as strA. The rows are sorted by STRX_A
        /// and their count is shown in ListCnt. Being async void, it cannot be awaited by callers.
        /// Any failure, including a network or JSON error, is caught and only clears IsBusy, so the
        /// list keeps its previous contents.
        /// </summary>
        private async void Get_32_ABC()
        {
            try
            {
                xOpX = 32;
                strA = entPWord.Text;
                strE = ScreenWidth.ToString();
                // The segments are positional: SchoXno, operation code, intA to intE, strA to
                // strE, datA, datB, anaStep. Changing their order or count changes what the server
                // receives for every operation that uses this route.
                string WYTMP = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                IsBusy = true;

                var abcItem = await httpClient.GetStringAsync(WYTMP);
                ResABC32 = abcItem;

                IsBusy = false;

                var abcItems = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResABC32);

                // Clearing ItemsSource before assigning the new list makes the view drop the old
                // binding, so it rebinds even when the same rows come back.
                this.ItemsListView.ItemsSource = null;
                this.ItemsListView.ItemsSource = abcItems.OrderBy(x => x.STRX_A).ToList<sp_MobApp_ABC_Get>();

                // Counts all deserialized rows. For example, 12 rows give " ( 12 )".
                ListCnt.Text = " ( " + abcItems.Count().ToString() + " )";

                ShwListV = true;
            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }
        #endregion

        #region asyncTask - Get_73_ABC - Task - Word_Sura_Find
        /// <summary>
        /// Runs operation 73 for the sura in SuraID and the word in entPWord, then fills the
        /// word-in-sura list sorted by INTX_A.
        /// </summary>
        private async void Get_73_ABC()
        {
            try
            {
                xOpX = 73;
                // Convert.ToInt16 throws on non-numeric text or values outside -32768..32767. The
                // catch then skips the request entirely.
                intA = Convert.ToInt16(SuraID.Text);
                strA = entPWord.Text;
                strE = ScreenWidth.ToString();
                string WYTMP = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                IsBusy = true;

                var abcItem = await httpClient.GetStringAsync(WYTMP);
                ResABC73 = abcItem;

                IsBusy = false;

                var abcItems = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResABC73);

                this.ItemsListWSuraView.ItemsSource = null;
                this.ItemsListWSuraView.ItemsSource = abcItems.OrderBy(x => x.INTX_A).ToList<sp_MobApp_ABC_Get>();

                // ListWSuraCnt shows the sum of INTX_F and ListXSuraCnt shows the row count. For
                // example, rows with INTX_F 3, 1 and 2 give " ( 6 )" and " ( 3 )".
                ListWSuraCnt.Text = " ( " + abcItems.Sum(c => c.INTX_F).ToString() + " )";

                ListXSuraCnt.Text = " ( " + abcItems.Count().ToString() + " )";

                ShwListWSura = true;
            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }
        #endregion

        #region asyncTask - Get_130_ABC - Task - Find_SLTR_...
        /// <summary>
        /// Runs operation 130 with the word index parsed from CWOxRCUR and fills the letters list
        /// sorted by INTX_A. Unlike most loaders here, it reports failures with an alert. On both
        /// paths it ends by clearing IsBusy and focusing BtnShwLtrsFrm. strA is not set here, so it
        /// carries whatever an earlier call left in it.
        /// </summary>
        private async void Get_130_ABC()
        {
            IsBusy = true;

            try
            {
                xOpX = 130;
                intA = Convert.ToInt32(CWOxRCUR.Text);
                strE = ScreenWidth.ToString();
                string WYTMP = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                IsBusy = true;

                var abcItem = await httpClient.GetStringAsync(WYTMP);
                ResABC130 = abcItem;

                IsBusy = false;

                var abcItems = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResABC130);

                this.ItemsListLTRView.ItemsSource = null;
                this.ItemsListLTRView.ItemsSource = abcItems.OrderBy(x => x.INTX_A).ToList<sp_MobApp_ABC_Get>();

                ShwLtrsFrm = true;

            }
            catch (Exception)
            {
                IsBusy = false;
                // Any exception reaches this alert, including a parse failure of CWOxRCUR before
                // any request was sent.
                await DisplayAlert("خطأ", " انتهى وقت الإتصال قبل الحصول على البيانات , مازالت بيانات التحليل محفوظة .. أعد المحاولة مرة أخرى ", "ok");
            }
            // Runs after both the success path and the catch, so focus moves to BtnShwLtrsFrm
            // whether or not the data loaded.
            IsBusy = false;
            BtnShwLtrsFrm.Focus();
        }
        #endregion

        #region asyncTask - SlcLtrSurAyaDo - Task - 
        /// <summary>
        /// EntslcSlcLtrSurAya holding exactly "0" selects operation 68 for the sura. Any other text
        /// selects operation 256 for one verse. Each branch sets the button caption and hides the
        /// other branch's panel flag before loading, so only one of the two letter panels is meant
        /// to be visible.
        /// </summary>
        private async void SlcLtrSurAyaDo()
        {

            if (EntslcSlcLtrSurAya.Text == "0")
            {
                btnLtrSurAya.Text = "احرف ^ السورة";
                ShwLtrVAya = false;

                try
                {
                    xOpX = 68;
                    intA = Convert.ToInt16(SuraID.Text);
                    strE = ScreenWidth.ToString();
                    string WYTMP = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                    IsBusy = true;

                    var abcItem68 = await httpClient.GetStringAsync(WYTMP);
                    ResABC68 = abcItem68;

                    IsBusy = false;

                    var abcItems68 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResABC68);

                    this.ItemsLtrView.ItemsSource = null;
                    // Unlike the other loaders, this one keeps the rows in server order.
                    this.ItemsLtrView.ItemsSource = abcItems68.ToList<sp_MobApp_ABC_Get>();

                    // Only INTX_H values 1 and 2 are counted. Rows with any other value appear in
                    // the list but in neither count.
                    int CntITTL = (abcItems68.Where(x => x.INTX_H == 1).Count());
                    int CntANS = (abcItems68.Where(x => x.INTX_H == 2).Count());

                    // ListLtrSum_S sums INTX_B and ListLtrSum_M sums INTX_C. For example, rows
                    // with INTX_B 4 and 5 show "( 9 )" before the label text.
                    ListLtrSum_S.Text = "( " + abcItems68.Sum(c => c.INTX_B).ToString() + " )" + "سورة";
                    ListLtrCnt_L.Text = "داخل (" + CntITTL.ToString() + ")" + "- خارج (" + CntANS.ToString() + ") ";

                    ListLtrSum_M.Text = "( " + abcItems68.Sum(c => c.INTX_C).ToString() + " )" + "مصحف ";

                    ShwLtrV = true;
                    ShwLtrVSura = true;
                }
                catch (Exception)
                {
                    IsBusy = false;
                }
            }
            else
            {
                btnLtrSurAya.Text = "احرف ^ الآية";
                ShwLtrVSura = false;

                try
                {
                    xOpX = 256;
                    intA = Convert.ToInt16(SuraID.Text);
                    // XINTX_C is converted to Int16 and stays in the shared intB. Later requests
                    // that do not set intB, such as operation 32 or 73, send this value too.
                    intB = Convert.ToInt16(XINTX_C);
                    strE = ScreenWidth.ToString();
                    string WYTMP = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                    IsBusy = true;

                    var abcItem1 = await httpClient.GetStringAsync(WYTMP);
                    ResABC256 = abcItem1;

                    IsBusy = false;

                    var abcItems1 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResABC256);

                    this.ItemsLtrViewAyaLtrNO.ItemsSource = null;
                    // Sorts by INTX_I, then breaks ties by STRX_Q.
                    this.ItemsLtrViewAyaLtrNO.ItemsSource = abcItems1.OrderBy(x => x.INTX_I).ThenBy(x => x.STRX_Q).ToList<sp_MobApp_ABC_Get>();

                    // In this branch the two counts come from INTX_A, not INTX_H as in the sura
                    // branch.
                    int CntITTL = (abcItems1.Where(x => x.INTX_A == 1).Count());
                    int CntANS = (abcItems1.Where(x => x.INTX_A == 2).Count());
                    ListLtrCnt_LTRno.Text = "داخل (" + CntITTL.ToString() + ")" + "- خارج (" + CntANS.ToString() + ") ";

                    ShwLtrVAya = true;
                }
                catch (Exception)
                {
                    IsBusy = false;
                }
            }
        }
        #endregion

        #region asyncTask - Get_209_ABC - Task - WRD_PgInfo_List
        /// <summary>
        /// Runs operation 209 for the current word index CurWOxR and shows the page-info rows
        /// sorted by INTX_I, with their count in List209Cnt. IsBusy is cleared only after binding,
        /// so the busy state covers parsing as well as the request.
        /// </summary>
        private async void Get_209_ABC()
        {
            try
            {
                IsBusy = true;

                xOpX = 209;
                intA = CurWOxR;
                strE = ScreenWidth.ToString();

                IsBusy = true;

                string WYTMP = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                var abcItem = await httpClient.GetStringAsync(WYTMP);
                ResABC209 = abcItem;

                var abcItems = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResABC209);

                this.ItemsPgInfoListView.ItemsSource = null;
                this.ItemsPgInfoListView.ItemsSource = abcItems.OrderBy(x => x.INTX_I).ToList<sp_MobApp_ABC_Get>();

                List209Cnt.Text = "( " + abcItems.Count().ToString() + " )";

                ShwPgInfo2List = true;

                IsBusy = false;

            }
            catch (Exception)
            {
                IsBusy = false;
                // The "209" text tells this failure apart from the similar alert in Get_210_ABC.
                await DisplayAlert("err", " 209", "موافق");
            }
        }
        #endregion

        #region asyncTask - Get_10x18_ABC - Task - GET PAGE INFO MORE SHOSE
        /// <summary>
        /// Runs operation 10 with intA fixed at 18. It overwrites the shared intA that other
        /// loaders fill from the current word or sura. Failures only clear IsBusy.
        /// </summary>
        private async void Get_10x18_ABC()
        {
            try
            {
                xOpX = 10;
                intA = 18;
                strE = ScreenWidth.ToString();
                IsBusy = true;

                string WYTMP = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                var abcItem = await httpClient.GetStringAsync(WYTMP);
                ResABC10x18 = abcItem;

                var abcItems = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResABC10x18);

                this.ItemsPgMorInfoShoseView.ItemsSource = null;
                // The filter runs before sorting, so rows with INTX_A of 0 or less never reach the
                // view.
                this.ItemsPgMorInfoShoseView.ItemsSource = abcItems.Where(x => x.INTX_A > 0).OrderBy(x => x.INTX_I).ToList<sp_MobApp_ABC_Get>();

                ShwPgMoreInfoShose = true;

                IsBusy = false;

            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }
        #endregion

        #region asyncTask - Get_210_ABC - Task - WRD_PgMoreInfo_List
        /// <summary>
        /// Runs operation 210 with the current word as intA and the selected section
        /// PgMorInfSlcSectSlct as intB. The rows go to ItemsPgMorInfoView sorted by INTX_I. No
        /// visibility flag is set here, so the caller must already have made the view visible.
        /// </summary>
        private async void Get_210_ABC()
        {
            try
            {
                IsBusy = true;

                xOpX = 210;
                intA = CurWOxR;
                intB = PgMorInfSlcSectSlct;
                strE = ScreenWidth.ToString();

                IsBusy = true;

                string WYTMP = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                var abcItem = await httpClient.GetStringAsync(WYTMP);
                ResABC210 = abcItem;

                var abcItems = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResABC210);

                this.ItemsPgMorInfoView.ItemsSource = null;
                this.ItemsPgMorInfoView.ItemsSource = abcItems.OrderBy(x => x.INTX_I).ToList<sp_MobApp_ABC_Get>();

                IsBusy = false;

            }
            catch (Exception)
            {
                IsBusy = false;
                await DisplayAlert("err", "  210", "موافق");
            }
        }
        #endregion




        #region btnAC_Fire - AboutFun - PgInfo - BTN Clicked
        /// <summary>
        /// The scale animation (100 ms up, 300 ms pause, 100 ms down) runs before the network
        /// check, so the tap gives feedback even when offline.
        /// </summary>
        private async void PgInfo_Clicked(object sender, EventArgs e)
        {
            await PgInfo.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await PgInfo.ScaleTo(1, 100, Easing.CubicIn);

            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                IsBusy = false;
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
                return;
            }
            else
            {
                try
                {
                    IsBusy = true;

                    // The guide text for PGnAM is saved to Settings before AAPageInfo is pushed.
                    // If the request fails, the catch clears IsBusy and no page opens.
                    Helpers.Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAppUseGuide/" + App.GuideSys.ToString() + "/" + PGnAM);

                    IsBusy = false;

                    await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam));
                }

                catch (Exception)
                {
                    IsBusy = false;
                }
            }
        }
        #endregion

        #region btnAC_Fire - arr2back_Clicked - Button - Normal Clicked
        /// <summary>
        /// Closes this modal page after the animation. Any exception from PopModalAsync is
        /// swallowed, so the tap then does nothing visible.
        /// </summary>
        private async void arr2back_Clicked(object sender, System.EventArgs e)
        {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);

            try
            {
                await Navigation.PopModalAsync();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region btnAC_Fire - btn_next_Clicked - BTN Clicked - Ref Word Next
        /// <summary>
        /// Hides the letters frame, moves to the next word and saves the index before reloading.
        /// For example, 41 becomes 42 and is saved first, so the stored position matches the
        /// requested word even if GetWordData fails. The index is changed by one here with no range
        /// check.
        /// </summary>
        private async void btn_next_Clicked(object sender, EventArgs e)
        {
            ShwLtrsFrm = false;
            try
            {
                await btn_next.ScaleTo(2, 100, Easing.CubicInOut);
                await Task.Delay(150);
                await btn_next.ScaleTo(1, 100, Easing.CubicIn);

                CurWOxR = CurWOxR + 1;
                Helpers.Settings.svSYS_CurWOxR = CurWOxR;

                GetWordData();

            }
            catch (Exception) { }
        }
        #endregion

        #region btnAC_Fire - btn_previous_Clicked - BTN Clicked - Ref Word Perv
        /// <summary>
        /// Mirrors btn_next_Clicked but decrements the index, for example 42 becomes 41, saves it,
        /// then reloads through GetWordData.
        /// </summary>
        private async void btn_previous_Clicked(object sender, EventArgs e)
        {
            ShwLtrsFrm = false;
            try
            {
                await btn_previous.ScaleTo(2, 100, Easing.CubicInOut);
                await Task.Delay(150);
                await btn_previous.ScaleTo(1, 100, Easing.CubicIn);

                CurWOxR = CurWOxR - 1;
                Helpers.Settings.svSYS_CurWOxR = CurWOxR;

                GetWordData();
            }
            catch (Exception) { }
        }
        #endregion

        #region btnAC_Fire - refx_Clicked - Button - Normal Clicked
        [Obsolete]
        private async void refx_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                await refx.ScaleTo(2, 100, Easing.CubicInOut);
                await Task.Delay(150);
                await refx.ScaleTo(1, 100, Easing.CubicIn);

                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    IsBusy = false;
                    await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
                    return;
                }
                else
                {
                    IsBusy = true;
                    Op_page_1_addRef UIOptions = new Op_page_1_addRef(Helpers.Settings.svSYS_AccNo, Convert.ToInt32(CWOxRCUR.Text), entPWord.Text);

                    ScaleAnimation Ani = new ScaleAnimation();
                    // The popup scales in from the bottom and leaves toward the top.
                    Ani.PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Bottom;
                    Ani.PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Top;

                    UIOptions.Animation = Ani;

                    await PopupNavigation.Instance.PushAsync(UIOptions);

                    // IsBusy is cleared once PushAsync completes, which is when the popup has been
                    // shown, not when it is closed.
                    IsBusy = false;
                }

            }
            catch (Exception) { }
        }
        #endregion

        #region btnAC_Fire - refxSp_Clicked - Button - BTN Clicked
        /// <summary>
        /// Runs operation 5 with the current word and the account number, stores the raw JSON in
        /// Settings, then opens APopupRefXList. That popup is given its display title, the page
        /// name "Op_page_103" and false.
        /// </summary>
        private async void refxSp_Clicked(object sender, System.EventArgs e)
        {
            await refxSp.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await refxSp.ScaleTo(1, 100, Easing.CubicIn);

            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                IsBusy = false;
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
                return;
            }
            else
            {
                try
                {
                    IsBusy = true;

                    xOpX = 5;
                    intA = CurWOxR;
                    // The stored account number is converted to Int32. A conversion failure is
                    // caught like a network failure, and the popup does not open.
                    intB = Convert.ToInt32(Helpers.Settings.svSYS_AccNo);

                    IsBusy = true;

                    string WYTMP = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                    // The stored response is cleared first, so a failed request leaves null in
                    // Settings rather than the previous word's data.
                    Helpers.Settings.svDF_ABC_R_Streem = null;
                    Helpers.Settings.svDF_ABC_R_Streem = await httpClient.GetStringAsync(WYTMP);

                    IsBusy = false;

                    string pGnAM = "Op_page_103";
                    string pShwNam = "مرجعيات خاصة - كلمة";

                    await Navigation.PushModalAsync(new APopupRefXList(pShwNam, pGnAM, false));

                }
                catch (Exception)
                {
                    IsBusy = false;
                }
            }
        }
        #endregion
    }
}
