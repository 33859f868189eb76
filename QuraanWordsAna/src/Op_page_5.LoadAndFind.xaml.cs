/*
 * Drives a page that loads and searches saved search files and opens their detail pages. Most data
 * comes from one backend endpoint, "/api/SpAdABCGet/", whose path carries an operation code (xOpX)
 * and the page's parameter fields intA–intE, strA–strE, datA, datB and anaStep. Each method
 * reassigns only some of those fields, so values set by one call are still sent by later ones; for
 * example, intC stays 2 after GetArchFilBack and strA keeps the last word searched. Picking a file
 * in slcSrchNo either opens its published view through ShowDataDO or reloads both comparison lists
 * through GetArchFilBack. FindA and FindB fill the word-match list, and refx and GetSrchFilNo open
 * a popup that creates a new search.
 */
using Newtonsoft.Json;
using Plugin.Settings;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Animations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_5 : ContentPage
    {

        /// <summary>
        /// Plays the label and detail animations once, but only when UsrAllowAnimiBegin is true.
        /// Each await finishes before the next starts, so the whole sequence takes about 480 ms.
        /// Because the method is async void, callers cannot wait for it, and its errors are
        /// discarded.
        /// </summary>
        private async void AnimiStartX()
        {
            try
            {
                if(UsrAllowAnimiBegin == true)
                {
                    await Animi_lblCap.ScaleTo(2, 50, Easing.SinInOut);
                    await Animi_lblCap.ScaleTo(1, 30, Easing.SinInOut);
                    await Animi_lblCap.RotateTo(360, 200, Easing.SinInOut);
                    await Animi_dtl.ScaleTo(2, 100, Easing.SinInOut);
                    await Animi_dtl.ScaleTo(1, 100, Easing.SinInOut);
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Fetches two counters one after the other and stores them both on the page and in
        /// Settings. Operation 26 gives the public search count, sent with whatever intA currently
        /// holds. Operation 23 gives the account's own search count, with intA set to the account
        /// number. Each counter is read from INTX_A of the first returned row.
        /// </summary>
        public async void ShdAnaRef()
        {
            try
            {
                xOpX = 26;
                IsBusy = true;
                var gRef = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                var resRef = await httpClient.GetStringAsync(gRef);
                var RefVs = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(resRef);
                // If the server returns an empty list, RefVs[0] throws and the catch runs, so
                // PubSrchCnt and its setting keep their previous values.
                PubSrchCnt = Convert.ToInt32(RefVs[0].INTX_A);
                Settings.svSYS_PubSrchNo = PubSrchCnt;
                IsBusy = false;
            }
            catch (Exception)
            {
                IsBusy = false;
            }

            try
            {
                // The counter is zeroed before the request, so a failed or empty reply leaves 0
                // rather than the previous account's count.
                Settings.svSYS_SpSrchNo = 0; 
                SpSrchCnt = 0;
                xOpX = 23;
                intA = Settings.svSYS_AccNo;
                IsBusy = true;
                var gRef = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                var resRef = await httpClient.GetStringAsync(gRef);
                var RefVs = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(resRef);
                SpSrchCnt = Convert.ToInt32(RefVs[0].INTX_A);
                Settings.svSYS_SpSrchNo = SpSrchCnt;
                IsBusy = false;
            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }


        /// <summary>
        /// Reloads both comparison lists for the selected file (SrchFilNo). It clears the lists,
        /// counts and visibility flags first, so stale rows never show beside new ones. It then
        /// calls operation 36 twice: intC 1 fills list A and intC 2 fills list B, each sorted by
        /// STRX_A. intC is left at 2 for any later request.
        /// </summary>
        public async  void GetArchFilBack()
        {
            IsBusy = true;

            try
            {

                IsBusy = true;
                ItemsListViewA.ItemsSource = null;
                ItemsListViewB.ItemsSource = null;
                FindAShwX = false;
                FindBShwX = false;
                SrchCntFindA = "0";
                SrchCntFindB = "0";


                xOpX = 36;
                intA = Settings.svSYS_AccNo;
                intB = SrchFilNo;
                intC = 1;

                IsBusy = true;
                var uriA = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                var httpResponseA = await httpClient.GetStringAsync(uriA);
                ListViewAStreem = httpResponseA;
                // An empty reply is skipped rather than deserialized, so that list stays null and
                // its count stays "0".
                if (httpResponseA == null || httpResponseA == "" || httpResponseA == "[]")
                {
                    IsBusy = false;
                }
                else
                {
                    var YrDataA = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewAStreem);
                    ItemsListViewA.ItemsSource = YrDataA.OrderBy(x => x.STRX_A).ToList();
                    // The count label wraps the row count, so three rows display as " ( 3 )".
                    SrchCntFindA = " ( " + YrDataA.Count().ToString() + " )";
                    IsBusy = false;
                }




                xOpX = 36;
                intA = Settings.svSYS_AccNo;
                intB = SrchFilNo;
                intC = 2;

                IsBusy = true;
                var uriB = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                var httpResponseB = await httpClient.GetStringAsync(uriB);
                ListViewBStreem = httpResponseB;
                if (httpResponseB == null || httpResponseB == "" || httpResponseB == "[]")
                {
                    IsBusy = false;
                }
                else
                {
                    var YrDataB = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewBStreem);
                    ItemsListViewB.ItemsSource = YrDataB.OrderBy(x => x.STRX_A).ToList();
                    SrchCntFindB = " ( " + YrDataB.Count().ToString() + " )";
                    IsBusy = false;
                }



                // tmpCtmp counts completed reloads. slcSrchNo_SelectedIndexChanged asks for
                // confirmation before replacing lists once this is above 0. If either request
                // throws, execution jumps to the catch and this increment is skipped.
                tmpCtmp = tmpCtmp + 1;
                IsBusy = false;
            }
            catch (Exception)
            {
                IsBusy = false;
            }

        }



        /// <summary>
        /// Offers to create a search, but only when no file is selected (SrchFilNo is 0). It clears
        /// both entry boxes and shows the Op_page_5_addSrch popup for the current account, which
        /// slides in from the bottom and out through the top. When a file is already selected,
        /// nothing happens.
        /// </summary>
        [Obsolete]
        public  async void GetSrchFilNo()
        {
            try
            {
                if (SrchFilNo == 0)
                {
                    entFindA.Text = "";
                    entFindB.Text = "";
                    IsBusy = true;
                    Op_page_5_addSrch aaa = new Op_page_5_addSrch(Settings.svSYS_AccNo);
                    var animim = new ScaleAnimation
                    {
                        PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Bottom,
                        PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Top,
                    };
                    aaa.Animation = animim;
                    await Rg.Plugins.Popup.Services.PopupNavigation.PushAsync(aaa, true);
                    IsBusy = false;
                }
            }
            catch (Exception)
            {

            }
        }



        #region Page Set DataStatus ... Start ...


        /// <summary>
        /// Restores the selected file number and name from Settings, so the selection survives
        /// leaving and reopening the page.
        /// </summary>
        private void LoadItemsCommand()
        {
            SrchFilNo = Settings.svDF_SrchFilNo;
            SrchFilNam = Settings.svDF_SrchFilNam;
        }

        /// <summary>
        /// Resets the page display only when the stored file number is 0. It uses the same field
        /// resets refx_Clicked applies when a new search is started.
        /// </summary>
        private void DelItemsCommand()
        {
            if (Settings.svDF_SrchFilNo == 0)
            {
                SrchCntFindA = "0";
                SrchCntFindB = "0";
                SrchFilNam = "- - - ";
                SrchFilNotX = "-";
                SrchFilNotXBy = "-";
                ShwListV = false;
                FindAShwX = false;
                FindBShwX = false;
                ItemsListViewA.ItemsSource = null;
                ItemsListViewB.ItemsSource = null;
            }
        }

        #endregion Page Set DataStatus ... end ...



        #region Btn Back / Info / GoMenu  ... Start ...

        /// <summary>
        /// Pulses the back button (about 350 ms in all) and then closes this modal page. A failed
        /// pop is ignored.
        /// </summary>
        private async void arr2back_Clicked(object sender, EventArgs e)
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

        /// <summary>
        /// Fetches the usage guide for this page (GuideSys and PGnAM), but only when the device
        /// reports internet access. The raw reply is stored in Settings, where AAPageInfo can read
        /// it, and then that page opens. Without a connection, an alert is shown instead.
        /// </summary>
        private async void PgInfo_Clicked(object sender, EventArgs e)
        {
            await PgInfo.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await PgInfo.ScaleTo(1, 100, Easing.CubicIn);
            if (Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
            {
                try
                {
                    IsBusy = true;
                    var uri111 = App.AzureBackendUrl + "/api/SpAppUseGuide/" + App.GuideSys.ToString() + "/" + PGnAM;
                    var httpResponse111 = await httpClient.GetStringAsync(uri111);
                    Settings.svDF_AppUseGuideStreem = httpResponse111;


                    IsBusy = false;
                    // The guide page opens only after its text has been stored. If the fetch
                    // throws, the guide page is not opened.
                    await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam));
                }
                catch (Exception)
                {
                    IsBusy = false;
                }
            }
            else
            {
                IsBusy = false;
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
            }
        }

        #endregion Btn Back / Info / GoMenu end ...



        #region Btn ListView Selected ... Start ...

        /// <summary>
        /// Opens Op_page_1 for the tapped row, passing the row's INTX_C as an integer. A null
        /// SelectedItem, which happens when the selection is cleared, returns without navigating.
        /// </summary>
        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {

                var fDat = e.SelectedItem as sp_MobApp_ABC_Get;
                if (fDat == null)
                    return;

                await Navigation.PushModalAsync(new Op_page_1(Convert.ToInt32(fDat.INTX_C)));
            }
            catch (Exception)
            {

            }

        }








        #endregion Btn View Selected ... end ...


        /// <summary>
        /// Opens the published view of the selected file. Operation 37 is called with intA =
        /// tmpAccNo and intB = SrchFilNo, and the raw reply is stored in Settings.svDF_OpVS_Streem
        /// for Op_page_5_show. That page also receives the file's name, notes, link type, published
        /// flag, operation 37 and tmpAccNo as constructor arguments.
        /// </summary>
        public async void ShowDataDO()
        {
            try
            {

                xOpX = 37;
                intA = tmpAccNo;
                intB = SrchFilNo;


                IsBusy = true;
                var uri911 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                var httpResponse911 = await httpClient.GetStringAsync(uri911);
                IsBusy = false;

                Settings.svDF_OpVS_Streem = httpResponse911;
                await Navigation.PushModalAsync(new Op_page_5_show(SrchFilNam, SrchFilNotX, SrchFilNotXBy, SrchFilLinkTyp, SrchPublshd, false, SrchFilNo, 0, 0, 0, 0, 37, tmpAccNo, 0, FilSpAtxt, FilSpBtxt));

                // tmpAccNo goes back to the signed-in account only after the page has opened. If
                // the request or navigation throws, it keeps its earlier value.
                tmpAccNo = Settings.svSYS_AccNo;

            }
            catch (Exception)
            {

            }
        }

        private async void btnShowStatus_Clicked(object sender, EventArgs e)
        {
            await btnShowStatus.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await btnShowStatus.ScaleTo(1, 100, Easing.CubicIn);
            // Clears the ShwAyaNList setting before opening the view, so Op_page_5_show sees it as
            // false. ShowDataDO is async void, so this handler does not wait for it to finish.
            Settings.svDF_ShwAyaNList = false;
            ShowDataDO();
        }

        /// <summary>
        /// Runs a word search with the text typed in entFindB and fills ItemsListViewWFnd with the
        /// matches, sorted by STRX_A. A one-character search first asks for confirmation, because
        /// it can take very long. With no file selected, the user is offered the new-search popup
        /// instead, and declining does nothing.
        /// </summary>
        [Obsolete]
        private async void FindB()
        {
            try
            {

                if (entFindB.Text.Length == 1)
                {
                    if (!await DisplayAlert("تنبيه", "لقد اخترت البحث عن حرف واحد قد يستغرق البحث وقتا طويلا جدا ... هل تريد بالتاكيد البحث عن حرف واحد..؟", "نعم", "لا"))
                    { return; }
                }

                // FileAB records which entry box started the search (2 for B). It is set before
                // the file check, so it is updated even when no search runs.
                FileAB = 2;
                if (SrchFilNo == 0)
                {
                    if (await DisplayAlert("تنبيه", "لم تقم باختيار ملف بحث .. هل تريد إنشاء بحث جديد..؟", "نعم", "لا"))
                    {
                        GetSrchFilNo();
                        return;
                    }
                }
                else
                {
                    try
                    {
                        if (entFindB.Text == "" || entFindB.Text == null)
                        {
                            await DisplayAlert("تنبيه", "لم تقم بتحديد جزء من كلمة المراد البحث عن الكلمات المتضمنة لاختيار أحدها", "موافق");
                            entFindB.Focus();
                            return;

                        }
                        // Operation 31 sends the entered text as strA. The other parameters are
                        // whatever earlier calls left, and strA stays set after the search.
                        xOpX = 31;
                        strA = entFindB.Text;
                        var uri8 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                        IsBusy = true;
                        var httpResponse8 = await httpClient.GetStringAsync(uri8);
                        ResListViewWFnd = httpResponse8;

                        // Busy is cleared as soon as the reply arrives, before it is checked or
                        // parsed.
                        IsBusy = false;
                        if (httpResponse8 == null || httpResponse8 == "" || httpResponse8 == "[]")
                        {
                            await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                            return;
                        }
                        else
                        {
                            var YrData9 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResListViewWFnd);
                            ItemsListViewWFnd.ItemsSource = null;
                            ItemsListViewWFnd.ItemsSource = YrData9.OrderBy(x => x.STRX_A).ToList();
                            // Both flags are set only on a non-empty result. An empty reply shows
                            // an error and leaves the previous matches in place.
                            ShwListWFnd = true;
                            FindBShwX = true;
                        }
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                    }
                }
            }
            catch (Exception)
            {

            }


        }

        /// <summary>
        /// Runs the B search when the user finishes typing. FindB is async void, so this returns at
        /// once.
        /// </summary>
        [Obsolete]
        private void entFindB_Completed(object sender, EventArgs e)
        {
            FindB();
        }

        /// <summary>
        /// On iOS, leaving the entry box also starts the search; on other platforms only Completed
        /// does.
        /// </summary>
        [Obsolete]
        private void entFindB_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    FindB();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Works the same way as FindB, with two differences: it reads entFindA, sets FileAB to 1,
        /// and turns on FindAShwX instead of FindBShwX. It returns a Task, but both callers start
        /// it without awaiting, so its exceptions are only handled inside it.
        /// </summary>
        [Obsolete]
        private async Task FindA()
        {
            try
            {
                if (entFindA.Text.Length == 1)
                {
                    if (!await DisplayAlert("تنبيه", "لقد اخترت البحث عن حرف واحد قد يستغرق البحث وقتا طويلا جدا ... هل تريد بالتاكيد البحث عن حرف واحد..؟", "نعم", "لا"))
                    { return; }
                }


                FileAB = 1;
                if (SrchFilNo == 0)
                {
                    if (await DisplayAlert("تنبيه", "لم تقم باختيار ملف بحث .. هل تريد إنشاء بحث جديد..؟", "نعم", "لا"))
                    {
                        GetSrchFilNo();
                        return;
                    }
                }
                else
                {
                    try
                    {
                        if (entFindA.Text == "" || entFindA.Text == null)
                        {
                            await DisplayAlert("تنبيه", "لم تقم بتحديد جزء من كلمة المراد البحث عن الكلمات المتضمنة لاختيار أحدها", "موافق");
                            entFindA.Focus();
                            return;

                        }


                        xOpX = 31;
                        strA = entFindA.Text;

                        var uri8Do = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                        IsBusy = true;
                        var httpResponse8d = await httpClient.GetStringAsync(uri8Do);
                        ResListViewWFnd = httpResponse8d;

                        IsBusy = false;

                        if (httpResponse8d == null || httpResponse8d == "" || httpResponse8d == "[]")
                        {
                            await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                            return;
                        }
                        else
                        {
                            var YrData9 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResListViewWFnd);
                            ItemsListViewWFnd.ItemsSource = null;
                            ItemsListViewWFnd.ItemsSource = YrData9.OrderBy(x => x.STRX_A).ToList();
                            ShwListWFnd = true;
                            FindAShwX = true;
                        }
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Starts FindA without waiting for it, so the handler returns before the search completes.
        /// </summary>
        [Obsolete]
        private void entFindA_Completed(object sender, EventArgs e)
        {
            FindA();
        }

        /// <summary>
        /// iOS-only trigger for FindA when the entry loses focus, mirroring entFindB_Unfocused.
        /// </summary>
        [Obsolete]
        private void entFindA_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    FindA();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Prepares to pick one of the user's own search files. It blanks the name and notes, hides
        /// the list, and points tmpAccNo back at the signed-in account. After the button pulse it
        /// focuses slcSrchNo, whose SelectedIndexChanged handler then loads the chosen file.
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

            }

        }

        /// <summary>
        /// Lists public search files in slcSrchNoPub, newest first (descending INTX_A), using
        /// operation 22. The count PubSrchCnt comes from ShdAnaRef.
        /// </summary>
        private async void refxPub_Clicked(object sender, EventArgs e)
        {
            SrchFilNam = "";
            SrchFilNotX = "-";
            SrchFilNotXBy = "-";

            await refxPub.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await refxPub.ScaleTo(1, 100, Easing.CubicIn);
            // The alert runs only when the count is above 1000, because of short-circuit
            // evaluation. For example, 800 loads at once, while 1500 asks first and loads only on
            // "yes".
            if (PubSrchCnt <= 1000 || await DisplayAlert("تنبيه", "عدد المشاركات العامة كبير جدا .. ( ~ " + PubSrchCnt.ToString() + " ) قد يستغرق وقتا طويلا ... هل تريد عرضها على اية حال ..؟", "نعم", "لا"))
            {
                ShwListV = false;
                try
                {
                    xOpX = 22;

                    IsBusy = true;
                    var uri5 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                    var httpResponse5 = await httpClient.GetStringAsync(uri5);
                    var YrData = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(httpResponse5);

                    slcSrchNoPub.ItemsSource = YrData.OrderByDescending(x => x.INTX_A).ToList();
                    IsBusy = false;
                    ((Xamarin.Forms.VisualElement)slcSrchNoPub).Focus(); ;
                }
                catch (Exception)
                {
                    IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Copies the chosen row into page state and Settings. INTX_A is the file number, STRX_A
        /// the name, INTX_B the published flag, STRX_B and STRX_C the notes, and INTX_E the link
        /// type. It then either opens the published view or reloads the lists. A null selection
        /// makes the cast's member access throw, so nothing loads and SrchFilNam stays empty.
        /// </summary>
        private async void slcSrchNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            SrchFilNam = "";

            try
            {

                var myisa = (sp_MobApp_ABC_Get)slcSrchNo.SelectedItem;
                SrchFilNo = Convert.ToInt32(myisa.INTX_A);
                Settings.svDF_SrchFilNo = Convert.ToInt32(myisa.INTX_A);
                SrchFilNam = myisa.STRX_A;
                Settings.svDF_SrchFilNam = SrchFilNam;
                SrchPublshd = Convert.ToInt32(myisa.INTX_B);
                SrchFilNotX = myisa.STRX_B; SrchFilNotXBy = myisa.STRX_C; SrchFilLinkTyp = Convert.ToInt32(myisa.INTX_E);


                // A published search opened under these conditions goes straight to Op_page_5_show
                // (ShowDataDO fetches its results first) and is not loaded into the comparison lists.
                if (UsrTypX != 2 && SrchPublshd == 1 && Op43vs1op0vt2 == 1)
                {
                    // ShowDataDO is async void, so Busy is cleared right after the request starts.
                    // Its failures are handled inside ShowDataDO, not by this catch.
                    try
                    {
                        IsBusy = true;
                        ShowDataDO();
                        IsBusy = false;
                        return;

                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                        return;
                    }
                }

                // The first load on this page (tmpCtmp 0) replaces nothing and runs directly.
                // Later loads ask before overwriting the lists currently shown.
                if (tmpCtmp == 0)
                {
                    GetArchFilBack();
                }
                else
                if (await DisplayAlert("تنبيه", "هل تريد جلب بيانات البحث المحدد واستبداله بأي بيانات قد تكون موجودة في شاشة البحث الحالية..؟", "نعم", "لا"))
                {
                    GetArchFilBack();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// After a confirmation, starts a new search. It clears the selected file both on the page
        /// and in Settings, resets the counts, notes and lists, and then shows the
        /// Op_page_5_addSrch popup. Unlike GetSrchFilNo, it does this even when a file is already
        /// selected, and it leaves the entry boxes' text in place.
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
                if (await DisplayAlert("تنبيه", "هل تريد بالتاكيد فتح بحث جديد..؟", "نعم", "لا"))
                {
                    SrchFilNo = 0;
                    // Zeroing the stored number as well means LoadItemsCommand restores no file on
                    // the next visit, and DelItemsCommand's reset applies.
                    Settings.svDF_SrchFilNo = 0;
                    SrchCntFindA = "0";
                    SrchCntFindB = "0";
                    SrchFilNam = "- - - ";
                    SrchFilNotX = "-";
                    SrchFilNotXBy = "-";
                    ShwListV = false;
                    FindAShwX = false;
                    FindBShwX = false;
                    ItemsListViewA.ItemsSource = null;
                    ItemsListViewB.ItemsSource = null;
                    IsBusy = true;
                    Op_page_5_addSrch aaa = new Op_page_5_addSrch(Settings.svSYS_AccNo);
                    var animim = new ScaleAnimation
                    {
                        PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Bottom,
                        PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Top,
                    };
                    aaa.Animation = animim;
                    await Rg.Plugins.Popup.Services.PopupNavigation.PushAsync(aaa, true);

                    IsBusy = false;
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
