/*
 * Handles the part of the page that searches words by a fragment for two groups (A and B), picks
 * an own or a public search file, starts a new search, and deletes a word from group A. Every
 * server call builds a slash-separated GET URL from App.AzureBackendUrl and the shared fields
 * xOpX, intA–intE, strA–strE, datA, datB and anaStep. Each method sets only the fields it needs,
 * and the rest keep whatever earlier calls left in them. Responses are JSON lists of
 * sp_MobApp_ABC_Get, read with Newtonsoft. IsBusy is set around each request, and a fragment
 * search runs only once SrchFilNo is nonzero.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Newtonsoft.Json;


using QuraanWordsAna.Models;



using System.Net.NetworkInformation;

using System.Threading.Tasks;
using System.Dynamic;

using Xamarin.Essentials;

using QuraanWordsAna.Views;

using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;


namespace QuraanWordsAna.Views
{
    public partial class  Op_page_4 : ContentPage
    {
        /// <summary>
        /// Runs from entFindB's Completed event and, on iOS, from its Unfocused event. It confirms
        /// a one-letter query and marks group B with FileAB = 2. With no search file chosen, it
        /// offers GetSrchFilNo and does not search. Otherwise it sends op 31 with the fragment in
        /// strA and fills ItemsListViewWFnd sorted by STRX_A. Being async void, any exception never
        /// reaches the caller, so the outer try swallows it.
        /// </summary>
        [Obsolete]
        async void FindB()
        {

            try
            {

                // With null text, Text?.Length is null and the comparison is false, so the prompt
                // is skipped. Empty text (length 0) also skips it. Only exactly one character asks
                // for confirmation.
                if (entFindB.Text?.Length == 1)
                {
                    bool answer4 = await DisplayAlert("تنبيه", "لقد اخترت البحث عن حرف واحد قد يستغرق البحث وقتا طويلا جدا ... هل تريد بالتاكيد البحث عن حرف واحد..؟", "نعم", "لا");
                    if (!answer4)
                    {
                        return;
                    }
                }

                // Set after the one-letter prompt, so declining that prompt leaves FileAB at its
                // previous value.
                FileAB = 2;



                // Zero means no search file is selected; refx_Clicked resets it to 0 when a new
                // search is opened.
                if (SrchFilNo == 0)
                {
                    bool IsSrchFilNo = await DisplayAlert("تنبيه", "لم تقم باختيار ملف بحث .. هل تريد إنشاء بحث جديد..؟", "نعم", "لا");
                    if (IsSrchFilNo)
                    {

                        GetSrchFilNo();
                    }

                }
                else
                {
                    try
                    {
                        // The empty check runs only once a search file exists. With SrchFilNo at
                        // 0, empty text falls into the branch above instead.
                        if (entFindB.Text == "" || entFindB.Text == null)
                        {
                            await DisplayAlert("تنبيه", "لم تقم بتحديد جزء من كلمة المراد البحث عن الكلمات المتضمنة لاختيار أحدها", "موافق");
                            entFindB.Focus();
                            return;
                        }

                        // Only xOpX and strA change here. intA–intE and the other strings still
                        // carry values from earlier calls, such as intB = 4 after refxPub_Clicked
                        // or the op 38 values after opening a published search, and all of them go
                        // into the URL.
                        xOpX = 31;
                        strA = entFindB.Text;


                        var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;

                        IsBusy = true;
                        var response = await httpClient.GetStringAsync(uri);
                        // The raw JSON is kept in ResListViewWFnd and deserialized from there
                        // below.
                        ResListViewWFnd = response;
                        IsBusy = false;

                        // "[]" is an empty JSON array. The alert shows, and the list keeps
                        // whatever it displayed before.
                        if (response == null || response == "" || response == "[]")
                        {
                            await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                            return;
                        }

                        var dataObjects = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResListViewWFnd);

                        // The source is cleared first so the ListView rebinds to the new sorted
                        // list, not to a possibly equal reference.
                        ItemsListViewWFnd.ItemsSource = null;
                        ItemsListViewWFnd.ItemsSource = dataObjects.OrderBy(x => x.STRX_A).ToList();
                        ShwListWFnd = true;
                        // Marks group B as the owner of the shown results; FindA sets FindAShwX
                        // instead.
                        FindBShwX = true;

                    }
                    catch (Exception)
                    {
                        // Resets IsBusy so a failed request or parse does not leave the busy
                        // indicator on.
                        IsBusy = false;
                    }
                }

            }
            catch (Exception)
            {


            }
        }

        /// <summary>
        /// FindB is async void, so this handler returns at FindB's first await, before the search
        /// finishes.
        /// </summary>
        [Obsolete]
        private void entFindB_Completed(object sender, EventArgs e)
        {
            FindB(); //for keypad done event
        }


        [Obsolete]
        private void entFindB_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {

                // Only on iOS does leaving the entry also run the search. On other platforms only
                // the Completed (keyboard done) event does.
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
        /// Same flow as FindB but for group A: FileAB = 1 and FindAShwX. It returns a Task, yet
        /// both handlers call it without awaiting. Its own try blocks therefore catch its errors.
        /// </summary>
        [Obsolete]
        async Task FindA()
        {
            try
            {
                // A null or empty entry skips this prompt, as in FindB.
                if (entFindA.Text?.Length == 1)
                {
                    bool answer4 = await DisplayAlert("تنبيه", "لقد اخترت البحث عن حرف واحد قد يستغرق البحث وقتا طويلا جدا ... هل تريد بالتاكيد البحث عن حرف واحد..؟", "نعم", "لا");
                    if (!answer4)
                    {
                        return;
                    }
                }

                // Group A is 1, matching intC = FileAB in the delete and reload requests of
                // OnItemSelectedA.
                FileAB = 1;


                if (SrchFilNo == 0)
                {
                    bool IsSrchFilNo = await DisplayAlert("تنبيه", "لم تقم باختيار ملف بحث .. هل تريد إنشاء بحث جديد..؟", "نعم", "لا");
                    if (IsSrchFilNo)
                    {

                        GetSrchFilNo();
                    }

                }
                else
                {

                    try
                    {
                        // Reached only when a search file is selected.
                        if (entFindA.Text == "" || entFindA.Text == null)
                        {
                            await DisplayAlert("تنبيه", "لم تقم بتحديد جزء من كلمة المراد البحث عن الكلمات المتضمنة لاختيار أحدها", "موافق");
                            entFindA.Focus();
                            return;
                        }

                        // Op 31 again; the other URL fields keep their last values, as in FindB.
                        xOpX = 31;
                        strA = entFindA.Text;

                        var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;

                        IsBusy = true;
                        var response = await httpClient.GetStringAsync(uri);
                        ResListViewWFnd = response;
                        IsBusy = false;

                        if (response == null || response == "" || response == "[]")
                        {
                            await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                            return;
                        }

                        var dataObjects = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResListViewWFnd);

                        // Both groups share the ItemsListViewWFnd result list; the flag set below
                        // tells which group it belongs to.
                        ItemsListViewWFnd.ItemsSource = null;
                        ItemsListViewWFnd.ItemsSource = dataObjects.OrderBy(x => x.STRX_A).ToList();
                        ShwListWFnd = true;
                        FindAShwX = true;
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

        [Obsolete]
        private void entFindA_Completed(object sender, EventArgs e)
        {
            // The returned Task is discarded, so nothing here waits for or observes the search.
            FindA(); //for keypad done event
        }


        [Obsolete]
        private void entFindA_Unfocused(object sender, FocusEventArgs e)
        {

            try
            {
                // Same iOS-only trigger as for entFindB.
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
        /// Clears the current search file's name and notes, hides the list, and copies the account
        /// number into tmpAccNo. It then pulses the button and focuses slcSrchNo to open the
        /// own-search picker. The choice itself is handled by slcSrchNo_SelectedIndexChanged.
        /// </summary>
        async private void refxSp_Clicked(object sender, EventArgs e)
        {

            SrchFilNam = "";
            ShwListV = false;
            SrchFilNotX = "-";
            SrchFilNotXBy = "-";
            tmpAccNo = Helpers.Settings.svSYS_AccNo;
          
            try
            {
                // Scale to 2 over 100 ms, pause 150 ms, then scale back over 100 ms: roughly 350
                // ms before the picker opens.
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
        /// Loads the list of public searches into slcSrchNoPub with op 245 and opens that picker.
        /// It asks first when the known count is large.
        /// </summary>
        async private void refxPub_Clicked(object sender, EventArgs e)
        {

            SrchFilNam = "";
            SrchFilNotX = "-";
            SrchFilNotXBy = "-";
           
            await refxPub.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await refxPub.ScaleTo(1, 100, Easing.CubicIn);

            // For example, PubSrchCnt = 1500 asks for confirmation, while exactly 1000 loads
            // without asking.
            if (PubSrchCnt > 1000)
            {
                bool answer4 = await DisplayAlert("تنبيه", "عدد المشاركات العامة كبير جدا .. ( ~ " + PubSrchCnt.ToString() + " ) قد يستغرق وقتا طويلا ... هل تريد عرضها على اية حال ..؟", "نعم", "لا");
                if (!answer4)
                {
                    return;
                }
            }

            ShwListV = false;
            try
            {

                xOpX = 245;
                // intB stays 4 after this call and goes into every later request until something
                // overwrites it.
                intB = 4;
                var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;


                IsBusy = true;
                var response = await httpClient.GetStringAsync(uri);
                IsBusy = false;


                var dataObjects = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);
                // Sorted by INTX_A, highest first.
                slcSrchNoPub.ItemsSource = dataObjects.OrderByDescending(x => x.INTX_A).ToList();

                slcSrchNoPub.Focus();

            }
            catch (Exception)
            {
                // Any failure, including a null or malformed response, just clears IsBusy and
                // leaves the picker unchanged.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Handles a chosen own search. It reads the published flag (INTX_B) and the four range
        /// bounds, stored as strings in STRX_N–STRX_Q. Four op 67 requests turn each bound into
        /// text (STRX_C of the first row). It then either loads the search into this page or opens
        /// it in Op_page_5_show.
        /// </summary>
        async private void slcSrchNo_SelectedIndexChanged(object sender, EventArgs e)
        {

            SrchFilNam = "";

            try
            {
                // If the selection was cleared, item is null and the next line throws; the outer
                // catch then only clears IsBusy.
                var item = slcSrchNo.SelectedItem as sp_MobApp_ABC_Get;

                SrchPublshd = Convert.ToInt32(item.INTX_B);

                // Convert.ToInt32 gives 0 for a null string and throws on non-numeric text. A
                // throw here skips all four lookups.
                FWOxRFGA = Convert.ToInt32(item.STRX_N);
                TWOxRTGA = Convert.ToInt32(item.STRX_O);
                FWOxRFGB = Convert.ToInt32(item.STRX_P);
                TWOxRTGB = Convert.ToInt32(item.STRX_Q);

                try
                {

                    FilSpAtxt = "";

                    xOpX = 67;
                    // Op 67 takes the bound in intA; the other URL fields keep earlier values.
                    intA = FWOxRFGA;

                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;


                    IsBusy = true;
                    var response = await httpClient.GetStringAsync(uri);
                    IsBusy = false;

                    var dataObjects = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);

                    // An empty result makes dataObjects[0] throw. The catch shows an alert, and
                    // FilSpAtxt stays "".
                    FilSpAtxt = dataObjects[0].STRX_C;
                }
                catch (Exception)
                {
                    await DisplayAlert(" ABC67_FWOxRFGA خطأ", " لم تعرف نطاق البحث ", "ok");
                }

                // Each bound has its own try, so one failed lookup shows its alert and the other
                // three still run.
                try
                {

                    xOpX = 67;
                    intA = TWOxRTGA;

                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;


                    IsBusy = true;
                    var response = await httpClient.GetStringAsync(uri);
                    IsBusy = false;

                    var dataObjects = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);

                    // Joins group A's bounds, for example "X" and "Y" become "X || Y"; FilSpBtxt
                    // is built the same way for group B.
                    FilSpAtxt = FilSpAtxt + " || " + dataObjects[0].STRX_C;
                }
                catch (Exception)
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ ABC67_TWOxRTGA", "  لم تعرف نطاق البحث ", "ok");
                }


                try
                {

                    FilSpBtxt = "";
                    xOpX = 67;
                    intA = FWOxRFGB;

                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;


                    IsBusy = true;
                    var response = await httpClient.GetStringAsync(uri);
                    IsBusy = false;

                    var dataObjects = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);

                    FilSpBtxt = dataObjects[0].STRX_C;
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

                    var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;


                    IsBusy = true;
                    var response = await httpClient.GetStringAsync(uri);
                    IsBusy = false;

                    var dataObjects = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);

                    FilSpBtxt = FilSpBtxt + " || " + dataObjects[0].STRX_C;
                }
                catch (Exception )
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ ABC67_TWOxRTGB ", " لم تعرف نطاق البحث ", "ok");
                }

              

                // Loads the search into this page unless all three hold: UsrTypX is not 2,
                // SrchPublshd is 1, and Op43vs1op0vt2 is 1. For example, UsrTypX 1, SrchPublshd 1
                // and Op43vs1op0vt2 1 skip this branch and open the viewer below.
                if (UsrTypX == 2 || SrchPublshd != 1 || Op43vs1op0vt2 != 1)
                {
                    SrchFilNo = Convert.ToInt32(item.INTX_A);
                    SrchFilNam = item.STRX_A;
                    // The number and name are also written to Helpers.Settings, next to the page
                    // fields.
                    Helpers.Settings.svDF_SrchFilNo = Convert.ToInt32(item.INTX_A);
                    Helpers.Settings.svDF_SrchFilNam = item.STRX_A;

                    SrchFilNotX = item.STRX_B;

                    // With tmpCtmp at 0 the search loads without asking. Otherwise the user must
                    // confirm replacing the current screen data. Both paths return here.
                    if (tmpCtmp == 0)
                    {
                        GetArchFilBack();
                        return;
                    }


                    bool answer4 = await DisplayAlert("تنبيه", "هل تريد جلب بيانات البحث المحدد واستبداله بأي بيانات قد تكون موجودة في شاشة البحث الحالية..؟", "نعم", "لا");
                    if (answer4)
                    {
                        GetArchFilBack();
                    }

                    return;
                }

                try
                {
                    IsBusy = true;
                    // Op 38 for this row (owner, number, bounds) refreshes the results that
                    // Op_page_5_show reads, as the public path does.
                    xOpX = 38; intA = Convert.ToInt32(item.INTX_C); intB = Convert.ToInt32(item.INTX_A); intC = FWOxRFGA; intD = TWOxRTGA; intE = FWOxRFGB; strB = TWOxRTGB.ToString();
                    // This reassigns intA–intE and strB, which remain set for later requests. The
                    // response string is stored in Helpers.Settings.svDF_OpVS_Streem before the
                    // viewer is pushed.
                    Helpers.Settings.svDF_OpVS_Streem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep);
                    // Passes this row's search number, 38 and 1, along with the resolved range
                    // texts for both groups.
                    await Navigation.PushModalAsync(new Op_page_5_show(item.STRX_A, item.STRX_B, item.STRX_C, Convert.ToInt32(item.INTX_E), Convert.ToInt32(item.INTX_B), false,
                        Convert.ToInt32(item.INTX_A), FWOxRFGA, TWOxRTGA, FWOxRFGB, TWOxRTGB, 38, Convert.ToInt32(item.INTX_C), 1, FilSpAtxt, FilSpBtxt));
                    IsBusy = false;
                }
                catch (Exception )
                {
                    // A failed request or navigation only clears IsBusy; no alert is shown on this
                    // path.
                    IsBusy = false;
                }

            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Starts a new search. It pulses the button and clears the four saved flags, then asks for
        /// confirmation. On yes it resets the file number, counts, bounds (fields and Settings),
        /// range words, lists and all group A/B inputs. Then it opens Op_page_4_addSrch as a popup
        /// for the current account.
        /// </summary>
        [Obsolete]
        async private void refx_Clicked(object sender, EventArgs e)
        {


            tmpAccNo = Helpers.Settings.svSYS_AccNo;
            await refx.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await refx.ScaleTo(1, 100, Easing.CubicIn);


            // Cleared before the confirmation, so answering no still leaves all four flags false.
            IsSavedGBF = false;
            IsSavedGBT = false;
            IsSavedGAF = false;
            IsSavedGAT = false;

            try
            {

                bool answer4 = await DisplayAlert("تنبيه", "هل تريد بالتاكيد فتح بحث جديد..؟", "نعم", "لا");
                if (answer4)
                {
                    // With SrchFilNo back at 0, FindA and FindB will ask for a search file instead
                    // of searching.
                    SrchFilNo = 0;
                    Helpers.Settings.svDF_SrchFilNo = 0;
                    SrchCntFindA = "0";
                    SrchCntFindB = "0";
                    SrchFilNam = "- - - ";
                    SrchFilNotX = "-";
                    SrchFilNotXBy = "-";

                    // The bounds are zeroed in Settings as well as in the fields, so both stores
                    // agree on the empty range.
                    Helpers.Settings.svSYS_FWOxRFGA = 0;
                    Helpers.Settings.svSYS_TWOxRTGA = 0;
                    Helpers.Settings.svSYS_FWOxRFGB = 0;
                    Helpers.Settings.svSYS_TWOxRTGB = 0;
                    FWOxRFGA = 0;
                    TWOxRTGA = 0;
                    FWOxRFGB = 0;
                    TWOxRTGB = 0;
                    FWOxRFGAWRD = "";
                    TWOxRTGAWRD = "";
                    FWOxRFGBWRD = "";
                    TWOxRTGBWRD = "";

                    ImgtSuraFW = 0;
                    ShwListV = false;
                    FindAShwX = false;
                    FindBShwX = false;
                    ItemsListViewA.ItemsSource = null;
                    ItemsListViewB.ItemsSource = null;
                    GASuraFW = 0;
                    GASuraTW = 0;
                    GBSuraFW = 0;
                    GBSuraTW = 0;

                    IsSavedGBF = false;
                    IsSavedGBT = false;
                    IsSavedGAF = false;
                    IsSavedGAT = false;

                    GAentSuraFAya.Text = "";
                    GAentSuraFW.Text = "";
                    EntGAslcSuraF.Text = "";
                    // Each of the four sura pickers goes back to its first entry, and its text
                    // entries are emptied.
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



                    IsBusy = true;
                    Op_page_4_addSrch Op_4_inpt = new Op_page_4_addSrch(Helpers.Settings.svSYS_AccNo);
                    // The popup scales in from the bottom and leaves toward the top.
                    ScaleAnimation myScaleAnimation = new ScaleAnimation
                    {
                        PositionIn = MoveAnimationOptions.Bottom,
                        PositionOut = MoveAnimationOptions.Top
                    };

                    Op_4_inpt.Animation = myScaleAnimation;


                    // IsBusy is cleared right after the push is awaited.
                    await PopupNavigation.PushAsync(Op_4_inpt, true);
                    IsBusy = false;

                }

            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }

      

        /// <summary>
        /// Tapping a word in group A's list offers to delete it. Op 18 on SpQuraanABCSET receives
        /// the account, search file, group 1 and the word. Op 36 on SpAdABCGet then reloads group
        /// A's words and count.
        /// </summary>
        async void OnItemSelectedA(object sender, SelectedItemChangedEventArgs e)
        {

            // Set before the null check, so FileAB becomes 1 even when no deletion follows.
            FileAB = 1;

            var item = e.SelectedItem as sp_MobApp_ABC_Get;
            // Returns early when the event was raised by clearing SelectedItem at the end of this
            // method.
            if (item == null)
                return;

            try
            {

                bool answer1 = await DisplayAlert("تنبيه", "هل تريد بالتاكيد حذف الكلمة من البحث ..؟", "نعم", "لا");
                if (answer1)
                {
                    // The list and its count are cleared before the delete request. If any step
                    // below throws, or the group is left empty, the list stays empty (count 0).
                    ItemsListViewA.ItemsSource = null; SrchCntFindA = "0";
                    try
                    {
                        // Op 18 identifies the word by account (intA), search file (intB), group
                        // (intC) and the word text (strA).
                        xOpX = 18;
                        intA = Helpers.Settings.svSYS_AccNo;
                        intB = SrchFilNo;
                        intC = FileAB;
                        strA = item.STRX_A;

                   


                    // This endpoint has a different layout from SpAdABCGet: anaStep comes right
                    // after xOpX, and it adds intF, intG, strF, strG and strNotX.
                    var uri = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno + "/" + xOpX + "/" + anaStep + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + intF + "/" + intG + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/" + datA + "/" + datB ;



                    IsBusy = true;
                    var response = await httpClient.GetStringAsync(uri);
                    IsBusy = false;

                    int Resx = Convert.ToInt32(response);

                    // Op 36 reuses the same account, file and group; strA still holds the deleted
                    // word in this URL.
                    xOpX = 36;
                    intA = Helpers.Settings.svSYS_AccNo;
                    intB = SrchFilNo;
                    intC = FileAB;



                    var uri2 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;

                    IsBusy = true;
                    var response2 = await httpClient.GetStringAsync(uri2);
                    IsBusy = false;

                    ListViewAStreem = response2;

                    if (response2 == null || response2 == "" || response2 == "[]")
                    {
                        await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                    }
                    else
                    {
                        var dataObjects = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewAStreem);

                        ItemsListViewA.ItemsSource = dataObjects.OrderBy(x => x.STRX_A).ToList();

                        // For 12 remaining words the count becomes " ( 12 )", whereas a reset
                        // count is the bare "0".
                        SrchCntFindA = " ( " + dataObjects.Count().ToString() + " )";
                    }

                    }
            catch (Exception)
            {
                        IsBusy = false;
            }

            }

                // Clearing the selection lets the same word be tapped again. It re-raises this
                // handler with a null item, which returns at the check above.
                ItemsListViewA.SelectedItem = null;

            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }
    }
}
