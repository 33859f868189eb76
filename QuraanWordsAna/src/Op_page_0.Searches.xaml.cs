/*
 * Handles searches on the Op_page_0 page. Button clicks fetch lists of saved searches from the
 * backend's SpAdABCGet endpoint and load them into pickers, and picking an entry opens a detail
 * page. Every request builds the same sixteen-segment path from page-level fields (xOpX,
 * intA–intE, strA–strE, datA, datB, anaStep), so each handler overwrites only the fields it needs
 * and the rest carry whatever an earlier call left in them. The public comparison list goes
 * srchxPub_Clicked → slcSrchNoPub → Op_page_5_show, after up to four extra lookups that build
 * filter captions; the other list goes srchx3Pub_Clicked or srchx3Sp_Clicked → slcSrch3No →
 * Op_page_3_show. Responses are deserialized with Newtonsoft.Json into lists of sp_MobApp_ABC_Get
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Newtonsoft.Json;
using QuraanWordsAna.Models;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_0
    {

        /// <summary>
        /// Loads the public comparison searches for the account typed in EntAccID into
        /// slcSrchNoPub, after a confirmation when PubSrchCnt exceeds 1000, and only when the
        /// device reports internet access.
        /// </summary>
        private async void srchxPub_Clicked(object sender, EventArgs e)
        {
            //xButtonScale animation
            await srchxPub.ScaleTo(2, 100, Easing.CubicInOut);
            // The pause holds the button at double size between the 100 ms grow and shrink steps;
            // the other buttons use pauses of 100 ms and 50 ms.
            await Task.Delay(150);
            await srchxPub.ScaleTo(1, 100, Easing.CubicIn);

            if (PubSrchCnt>1000)
            {
                // DisplayAlert returns false for the second button, so answering no abandons the
                // search before any request is made.
                if (await DisplayAlert("تنبيه", "عدد الأبحاث المقارنة العامة كبير جدا .. ( ~ " + PubSrchCnt.ToString() + " ) قد يستغرق وقتا طويلا ... هل تريد عرضها على اية حال ..؟", "نعم", "لا") == false)
                {
                    return;
                }
            }


            // Connectivity only reports the network state; the request below can still fail, and
            // the catch blocks handle that by clearing IsBusy.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    IsBusy = true;
                    try
                    {
                      
                        xOpX = 43;
                        // Convert.ToInt32 turns a null Text into 0 and throws FormatException on
                        // non-numeric text, which lands in the inner catch and leaves the picker
                        // unchanged.
                        intA = Convert.ToInt32(EntAccID.Text);
                        intE = Helpers.Settings.svSYSpub_PubPageUser;

                        // intB–intD, strA–strE, datA, datB and anaStep are not set here, so they
                        // carry values from earlier handlers, such as those written by
                        // slcSrchNoPub_SelectedIndexChanged after a previous selection.
                        var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString()
                        + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                        + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                        + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                        IsBusy = true;
                        var content = await httpClient.GetStringAsync(uri);
                        IsBusy = false;
                        List<sp_MobApp_ABC_Get> xx = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content);

                        // Rows are listed with the largest INTX_A first, and focus moves to the
                        // picker so the user can choose from the new list.
                        slcSrchNoPub.ItemsSource = xx.OrderByDescending(x=>x.INTX_A).ToList();
                       slcSrchNoPub.Focus();
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                    }
                }
                catch (Exception)
                {
                    IsBusy = false;
                }
            }
            else
            {
                IsBusy = false; await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
            }
        }

        /// <summary>
        /// Opens Op_page_5_show for the chosen search. When INTX_F is nonzero, it first resolves
        /// four ids from STRX_N–STRX_Q into two captions. It then runs the main query with xOpX 37
        /// or 38 and hands the raw JSON to the next page through settings.
        /// </summary>
        private async void slcSrchNoPub_SelectedIndexChanged(object sender, EventArgs e)

        {
            try
            {
                // A null or non-row selection makes x null, so the next line throws and the outer
                // catch ends the handler without feedback.
                sp_MobApp_ABC_Get x = slcSrchNoPub.SelectedItem as sp_MobApp_ABC_Get;
                                                                                       
                // A zero INTX_F means there are no filter ids, so both captions become a dash and
                // no lookups run.
                if (Convert.ToInt32(x.INTX_F)==0)
                {
                    FilSpAtxt = "-";
                    FilSpBtxt = "-";
                }
                else
                {
                    // STRX_N and STRX_O feed caption A and STRX_P and STRX_Q feed caption B; a
                    // non-numeric string throws here and the outer catch skips the rest of the
                    // handler.
                    FWOxRFGA = Convert.ToInt32(x.STRX_N);
                    TWOxRTGA = Convert.ToInt32(x.STRX_O);
                    FWOxRFGB = Convert.ToInt32(x.STRX_P);
                    TWOxRTGB = Convert.ToInt32(x.STRX_Q);
                   
                   
                  // Each of the four lookups sends xOpX 67 with one id in intA and keeps STRX_C of
                  // the first returned row. Each sits in its own try, so a failed lookup only
                  // drops its part of the caption; a failure can be a network error, or an empty
                  // list that makes lz[0] throw.
                  try
                        {
                        
                        FilSpAtxt = "";
                        xOpX = 67;
                        intA = FWOxRFGA;
                        var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString()
                         + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                         + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                         + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                        IsBusy = true;
                        var xcontent = await httpClient.GetStringAsync(uri);
                        IsBusy = false;

                        List<sp_MobApp_ABC_Get> lz = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(xcontent);
                        FilSpAtxt = lz[0].STRX_C;
                       }
                    catch (Exception)
                    {; }
                    // Appends to caption A. If the first lookup returned P and this one returns Q,
                    // FilSpAtxt becomes "P || Q"; if the first failed after clearing it, the
                    // result is " || Q".
                    try
                    {
                        xOpX = 67;
                        intA = TWOxRTGA;
                        var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString()
                         + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                         + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                         + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                        IsBusy = true;
                        var xcontent = await httpClient.GetStringAsync(uri);
                        IsBusy = false;

                        List<sp_MobApp_ABC_Get> lz = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(xcontent);
                        FilSpAtxt = FilSpAtxt + " || " + lz[0].STRX_C;
                    }
                    catch (Exception)
                    {; }

                    try
                    {

                        // Caption B is cleared before its first lookup and then built the same way
                        // as caption A.
                        FilSpBtxt = "";
                        xOpX = 67;
                        intA = FWOxRFGB;
                        var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString()
                         + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                         + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                         + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                        IsBusy = true;
                        var xcontent = await httpClient.GetStringAsync(uri);
                        IsBusy = false;

                        List<sp_MobApp_ABC_Get> lz = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(xcontent);
                        FilSpBtxt = lz[0].STRX_C;
                    }
                    catch (Exception)
                    {; }
                    try
                    {
                        xOpX = 67;
                        intA = TWOxRTGB;
                        var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString()
                         + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                         + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                         + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                        IsBusy = true;
                        var xcontent = await httpClient.GetStringAsync(uri);
                        IsBusy = false;

                        List<sp_MobApp_ABC_Get> lz = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(xcontent);
                        FilSpBtxt = FilSpBtxt+" || "+lz[0].STRX_C;
                    }
                    catch (Exception)
                    {; }
                }
                // The main query uses operation 37 when there are no filters and 38 when there
                // are; xOpX is also passed on to Op_page_5_show.
                if (Convert.ToInt32(x.INTX_F) == 0)
                {
                    xOpX = 37;
                }
                else
                {
                    xOpX = 38;
                }

                // These replace the intA left by the last lookup, and because they are page fields
                // they persist into later requests from the other handlers. The four filter ids
                // travel in intC, intD, intE and strB.
                intA = Convert.ToInt32(x.INTX_C);
                intB = Convert.ToInt32(x.INTX_A);
                intC = Convert.ToInt32(x.STRX_N);
                intD = Convert.ToInt32(x.STRX_O);
                intE = Convert.ToInt32(x.STRX_P);
                strB = x.STRX_Q;



                var uriB = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString()
                      + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                      + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                      + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                IsBusy = true;
                var contentB = await httpClient.GetStringAsync(uriB);
                IsBusy = false;

                // The raw response is saved before the emptiness check, so an empty result still
                // overwrites the previously saved one.
                Helpers.Settings.svDF_OpVS_Streem = contentB;

              


                // A null body, an empty body or an empty JSON array counts as no data and shows an
                // alert instead of navigating.
                if (contentB == null || contentB == "" || contentB== "[]")
                {
                    await DisplayAlert("خطأ", " البيانات غير متوفرة , تأكد من تحديد نطاق البحث ", "ok");
                }
                else
                {
                    // Op_page_5_show receives the row's display fields, the four filter ids, the
                    // operation code and both captions; the result rows themselves travel through
                    // svDF_OpVS_Streem.
                    await Navigation.PushModalAsync(new Op_page_5_show(x.STRX_A, x.STRX_B,x.STRX_C,Convert.ToInt32(x.INTX_E),Convert.ToInt32(x.INTX_B), false, Convert.ToInt32(x.INTX_A)
                        , Convert.ToInt32(x.STRX_N), Convert.ToInt32(x.STRX_O), Convert.ToInt32(x.STRX_P)
                        , Convert.ToInt32(x.STRX_Q), xOpX,Convert.ToInt32(x.INTX_C),Convert.ToInt32(x.INTX_F),FilSpAtxt,FilSpBtxt));
                }
            }
            catch (Exception)
            {; }
        }


        /// <summary>
        /// Loads the searches for operation 62 for the typed account into slcSrch3No, with no count
        /// prompt or connectivity check; any failure only clears IsBusy.
        /// </summary>
        private async void srchx3Pub_Clicked(object sender, EventArgs e)
        {
            //xButtonScale animation
            await srchx3Pub.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await srchx3Pub.ScaleTo(1, 100, Easing.CubicIn);
            try
            {
                xOpX = 62;
                intA = Convert.ToInt32(EntAccID.Text);
                intE = Helpers.Settings.svSYSpub_PubPageUser;

                var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString()
                + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                IsBusy = true;
                var content = await httpClient.GetStringAsync(uri);
                IsBusy = false;
                List<sp_MobApp_ABC_Get> llx = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content);
                slcSrch3No.ItemsSource = llx.OrderByDescending(x=>x.INTX_A).ToList();
                slcSrch3No.Focus();
            }
            catch (Exception) { IsBusy = false; }
        }


        /// <summary>
        /// Opens Op_page_3_show with fields from the selected row. A null selection or a
        /// non-numeric STRX_N or STRX_O throws, and the catch leaves the page as it is.
        /// </summary>
        private async void slcSrch3No_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                sp_MobApp_ABC_Get x = slcSrch3No.SelectedItem as sp_MobApp_ABC_Get;
                int b1 = Convert.ToInt32(x.INTX_A); string a1 = x.STRX_A; string c1 = x.STRX_G; int h1 = Convert.ToInt32(x.STRX_N); int i1 = Convert.ToInt32(x.STRX_O);
                string d1 = x.STRX_B; string e1 = x.STRX_C; int f1 = Convert.ToInt32(x.INTX_E);
                await Navigation.PushModalAsync(new Op_page_3_show(b1, a1,c1,h1,i1, d1, e1, f1)); 
            }
            catch (Exception) { ; }
        }

        /// <summary>
        /// Uses the same request pattern with operation 66 and fills the same slcSrch3No picker, so
        /// its selection also opens Op_page_3_show.
        /// </summary>
        private async void srchx3Sp_Clicked(object sender, EventArgs e)
        {
            //xButtonScale animation
            await srchx3Sp.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(50);
            await srchx3Sp.ScaleTo(1, 100, Easing.CubicIn);
            try
            {
                xOpX = 66;
                intA = Convert.ToInt32(EntAccID.Text);
                intE = Helpers.Settings.svSYSpub_PubPageUser;

                var uri = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString()
                + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                + "/" + datA + "/" + datB + "/" + anaStep.ToString();

                IsBusy = true;
                var content = await httpClient.GetStringAsync(uri);
                IsBusy = false;
                List<sp_MobApp_ABC_Get> llx = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(content);
                // When Op43vs1op0vt2 is 1, only rows with INTX_D equal to 0 are kept; otherwise
                // all rows are listed. Both branches put the largest INTX_A first.
                if (Op43vs1op0vt2==1)
                {
                    slcSrch3No.ItemsSource = llx.Where(x=>x.INTX_D==0).OrderByDescending(x=>x.INTX_A).ToList();
                }
                else
                {
                    slcSrch3No.ItemsSource = llx.OrderByDescending(x=>x.INTX_A).ToList();
                }
                slcSrch3No.Focus();
            }
            catch (Exception) { IsBusy = false; }
        }
    }

}
