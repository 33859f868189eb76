/*
 * Runs a query page against a backend REST API. The user picks a template row from a picker and
 * enters numeric and text values, and the send action builds a URL path from those values. The
 * returned rows are shown sorted in a list, with a row count and column totals. The picker
 * handlers copy the chosen row into shared page fields (operation code, captions and the flags
 * that choose which inputs show), and AZOrdRun later reads those fields. A second group of
 * handlers turns dropdown choices and typed values into filter clauses, fills ten ordered slots
 * with them and shows their readable text above the table. Several handlers catch exceptions and
 * discard them.
 */
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_6 : ContentPage
    {
        /// <summary>
        /// Validates the inputs and sets intA/strA from one of two input pairs, chosen by
        /// Frm0ShwStrA. It then writes the summary labels and fetches and binds the rows. A failed
        /// validation jumps to the AZOrdRun1 label at the end, so no request is sent.
        /// </summary>
        public async void AZOrdRun()
        {

            // Holds the second-number suffix for CurXvalA. For example, EntIntB "5" gives " ( 5
            // )", while an empty text or "0" leaves it empty.
            string strE_endcalc = "";
            string strUintA = "";


            // This runs before the null default below. A null text matches neither case, so the
            // suffix becomes " (  )".
            if  ( ( EntIntB.Text == "" ) || ( EntIntB.Text == "0" ) )
            {
                strE_endcalc = "";
            }
            else
            {
                strE_endcalc = " ( " + EntIntB.Text + " )" ;
            }
            
            // The default means the Shw2Numb check and Convert.ToInt32 later both see a number
            // instead of an empty or null text.
            if ((EntIntB.Text == "") || (EntIntB.Text == null))
            {
                EntIntB.Text = "0";
            }

            // "A" is the default text value, and the suffix logic below omits it from the label.
            if ((EntStrA.Text == "") || (EntStrA.Text == null))
            {
                EntStrA.Text = "A";
            }


            // A template that needs a second number (Shw2Numb) stops here when EntIntB is empty or
            // zero, because the default above turns an empty text into "0".
            if ((Shw2Numb) && (EntIntB.Text == "0"))  
            {
                await DisplayAlert("خطأ", "حدد العدد2", "موافق");
                EntIntB.Focus();
                goto AZOrdRun1;
            } // الموضع الاول

            // The alternate form reads Frm0EntStrA/Frm0EntIntX. Only this branch refuses an empty
            // text, while the other branch relies on the "A" default.
            if (Frm0ShwStrA) //  الموضع الثاني
            {
                if (Frm0EntStrA.Text == "")
                {
                    await DisplayAlert("خطأ", "حدد القيمة", "موافق");
                    Frm0EntStrA.Focus();
                    goto AZOrdRun1;
                }
                // Empty or non-numeric text is refused; a null text counts as 0.
                if (!int.TryParse(Frm0EntIntX.Text ?? "0", out int parsedX))
                {
                    await DisplayAlert("خطأ", "حدد العدد", "موافق");
                    Frm0EntIntX.Focus();
                    goto AZOrdRun1;
                }
                // intA and strA are page fields that the URL below reads, so they must be set
                // before the request.
                intA = parsedX;
                strA = Frm0EntStrA.Text;

                // Example: strA "xy" with EntIntB "3" gives CurXvalA " ( xy ) ( 3 )". strA "A"
                // with EntIntB "0" gives an empty label.
                if (strA == "A")
                {
                    strUintA = "";
                }
                else
                {
                    strUintA = " ( " + strA + " )";
                }

                CurXvalB.Text = " ( " + intA.ToString() + " )";
                CurXvalA.Text = strUintA + strE_endcalc;
            }
            else if (!Frm0ShwStrA) //  الموضع الثاني
            {
                // Empty or non-numeric text is refused; a null text counts as 0.
                if (!int.TryParse(EntIntA.Text ?? "0", out int parsedA))
                {
                    // Same rule as the alternate form: a non-numeric or empty EntIntA aborts the
                    // run before any request.
                    await DisplayAlert("خطأ", "حدد العدد", "موافق");
                    EntIntA.Focus();
                    goto AZOrdRun1;
                }
                intA = parsedA;
                strA = EntStrA.Text;

                if (strA == "A")
                {
                    strUintA = "";
                }
                else
                {
                    strUintA = " ( " + strA + " )";
                }

                CurXvalB.Text = " ( " + intA.ToString() + " )";
                CurXvalA.Text = strUintA + strE_endcalc;
            }

            

            // The outer catch covers clearing the list and the delay. The inner try handles
            // request, parse and binding failures with an alert.
            try // الموضع الثالث
            {
                // Clearing the list before the wait stops rows from the previous run showing while
                // the new request is pending.
                ItemsListView.ItemsSource = null;

                
             
                    
                        // لاتحذف الانتظار هنا ***** بسبب وضع الجدول أسفل استعلام مؤشر ظهور الخطأ
                        await Task.Delay(300); // 300

                        try
                        {
                            // xOpX takes the operation code stored when a template was picked.
                            // SendIcn_Clicked refuses to call this method while APIxOpX is 0.
                            xOpX = APIxOpX;
                            // EntIntB was defaulted to "0" above. Non-numeric text throws here and
                            // ends in the inner catch's alert.
                            intB = Convert.ToInt32(EntIntB.Text);
                            // The C, D and E numbers are always 0 and strB..strE are fixed
                            // letters, so only the A and B values change from run to run.
                            intC = 0;
                            intD = 0;
                            intE = 0;
                            strB = "B";
                            strC = "C";
                            strD = "D";
                            strE = "E";
                            IsBusy = true;

                            // The path segments are, in order: school number, operation, five
                            // integers, five strings, datA, datB and anaStep. Each value is
                            // concatenated as it stands.
                            var uriAZOrdSel = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString()
                                             + "/" + xOpX.ToString() + "/" + intA.ToString()
                                             + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString()
                                             + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE
                                             + "/" + datA + "/" + datB + "/" + anaStep.ToString() ;
                            
                            // The raw response is kept in PgCurStreem, which the template
                            // selection handlers reset to "".
                            PgCurStreem = await httpClient.GetStringAsync(uriAZOrdSel);

                            // If the body is the JSON literal null, the list is null and the next
                            // LINQ call throws, which leads to the inner catch's alert.
                            List<sp_MobApp_ABC_Get> SPsaveReads = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);

                            ItemsListView.ItemsSource = null;

                            // Rows are ordered by INTX_I, then by STRX_Q. For example, (2,"b"),
                            // (1,"z"), (2,"a") bind as (1,"z"), (2,"a"), (2,"b").
                            ItemsListView.ItemsSource = SPsaveReads.OrderBy(x => x.INTX_I).ThenBy(x => x.STRX_Q).ToList();

                            // The count goes both to the label and to ListRCcnt, and the five
                            // integer columns are totalled into the ListTot fields.
                            ListCnt.Text = "( " + SPsaveReads.Count().ToString() + " )";
                            ListRCcnt = SPsaveReads.Count();
                            ListTotB = SPsaveReads.Sum(x => x.INTX_B);
                            ListTotC = SPsaveReads.Sum(x => x.INTX_C);
                            ListTotD = SPsaveReads.Sum(x => x.INTX_D);
                            ListTotF = SPsaveReads.Sum(x => x.INTX_F);
                            ListTotE = SPsaveReads.Sum(x => x.INTX_E);
                            // Rows with INTX_H 0 and 1 are counted separately, and any other value
                            // is counted in neither. For example, H values 0, 0, 1, 2 give 2 and
                            // 1.
                            int cnt_p = SPsaveReads.Where(x => x.INTX_H == 0).Count();
                            int cnt_f = SPsaveReads.Where(x => x.INTX_H == 1).Count();
                            ListCntX_n.Text = cnt_p.ToString();
                            ListCntX_o.Text = cnt_f.ToString();


                            // The table is shown only after the rows bind and all totals succeed.
                            ShwDataList = true; // ظهور الجدول

                            IsBusy = false;

                        }
                        catch (Exception)
                        {
                            // IsBusy is cleared on both the success and failure paths, so the busy
                            // indicator never stays on after this inner block.
                            IsBusy = false;
                            await DisplayAlert("err", " انتهى وقت الاتصال ,,, حاول مرة أخرى ,,, أو تأكد من القيمة المحددة", "موافق");
                        }
                }
                catch (Exception)
                {
                }

            // The target of every validation goto; it simply ends the method.
            AZOrdRun1:;

        }



        /// <summary>
        /// Plays a grow-and-shrink animation on the back button, then closes this modal page. A
        /// failed pop is ignored.
        /// </summary>
        private async void arr2back_Clicked(object sender, EventArgs e)
        {
            await arr2back.ScaleTo(2, 100,  Easing.CubicInOut);
            await Task.Delay(150);
            await arr2back.ScaleTo(1, 100,  Easing.CubicIn);

            try
            {
                await Navigation.PopModalAsync();
            }
            catch (Exception)
            {
            }
        }



        /// <summary>
        /// Runs only when Xamarin.Essentials reports internet access. It downloads the usage guide
        /// text into Settings.svDF_AppUseGuideStreem before pushing AAPageInfo. On a request
        /// failure no page opens and no alert is shown.
        /// </summary>
        private async void PgInfo_Clicked(object sender, EventArgs e)
        {
            await PgInfo.ScaleTo(2, 100,  Easing.CubicInOut);
            await Task.Delay(300);
            await PgInfo.ScaleTo(1, 100,  Easing.CubicIn);


            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {

                    IsBusy = true;

                    // The guide is fetched by App.GuideSys and the page name PGnAM, each as its
                    // own path segment.
                    Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAppUseGuide/" + App.GuideSys.ToString() + "/" + PGnAM);

                    IsBusy = false;
                    await Navigation.PushModalAsync(new QuraanWordsAna.Views.AAPageInfo(PGnAM, PgShwNam));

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




        // *********** execute On Item Selection
        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                // A null selection, as raised when a selection is cleared, returns before any
                // navigation.
                var A = e.SelectedItem as sp_MobApp_ABC_Get;
                if (A == null)
                {
                    return;
                }
                else
                {
                    // Opens Op_page_1 with the row's INTX_G converted to int. A value that cannot
                    // be converted throws, and the empty catch swallows it.
                    await Navigation.PushModalAsync(new QuraanWordsAna.Views.Op_page_1(Convert.ToInt32(A.INTX_G)));
                }

                // This line runs only after the push completes. Clearing ItemsListViewSQLqu's
                // selection lets the same row raise a new selection later.
                ItemsListViewSQLqu.SelectedItem = null;
            }
            catch (Exception) { }


        }



        /// <summary>
        /// Changes to this picker and to slcPlstyp reload the template list through GetslcXtypX
        /// only when StopSlcBox is 1; any other value ignores them.
        /// </summary>
        void slcMaxMintyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (StopSlcBox == 1)
            {
                GetslcXtypX();
            }
        }

        void slcPlstyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (StopSlcBox == 1)
            {
                GetslcXtypX();
            }
        }


        /// <summary>
        /// Applies a template chosen from slcXtypX. It clears the shown results and then copies the
        /// row into the captions, the operation code, the order and the input-layout flags. Unlike
        /// ItemsListVPikr_ItemSelected, it does not set EntslcXtypX, the caption count, the info
        /// fields or ShowInOut.
        /// </summary>
        private async void slcXtypX_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (StopSlcBox == 1)
            {
                try
                {
                    ItemsListView.ItemsSource = null;

                    PgCurStreem = "";
                    ListCnt.Text = "";

                    await Task.Delay(150);

                    // With no selected item, A is null and the next line throws. The empty catch
                    // then leaves all template fields unchanged.
                    sp_MobApp_ABC_Get A = slcXtypX.SelectedItem as sp_MobApp_ABC_Get;

                    btnXtypX.Text = A.STRX_A.ToString();

                    CurXtypXSlcd = A.STRX_A.ToString(); // طباعة في عمود استعلامي أعلى الجدول

                    XtpCap_1 = A.STRX_B;
                    XtpCap_2 = A.STRX_C;
                    XtpCap_3 = A.STRX_D;
                    XtpCap_4 = A.STRX_E;
                    XtpCap_5 = A.STRX_F;
                    XtpCap_6 = A.STRX_G;
                    XtpCap_7 = A.STRX_H;

                    // APIxOpX becomes the operation code that AZOrdRun sends, and a nonzero value
                    // lets SendIcn_Clicked proceed.
                    APIxOpX = Convert.ToInt32(A.INTX_E);

                    APIspOrd = Convert.ToInt32(A.INTX_F);

                    // STRX_Q picks the input layout: "1" shows the second number, "2" the text
                    // field, and "3" the alternate form pair. Any other value clears all three
                    // flags, and at most one flag ends up true.
                    if (A.STRX_Q == "1")
                    {
                        Shw2Numb = true;
                    }
                    else
                    {
                        Shw2Numb = false;
                    }

                    if (A.STRX_Q == "2")
                    {
                        ShwStrA = true;
                    }
                    else
                    {
                        ShwStrA = false;
                    }

                    if (A.STRX_Q == "3")
                    {
                        Frm0ShwStrA  = true;
                    }
                    else
                    {
                        Frm0ShwStrA = false;
                    }

                    EntIntA.Focus();
                
                }

                
                catch (Exception)
                {

                }


            }

        }

        /// <summary>
        /// Clears every input and summary field so values typed for the previous template are not
        /// sent with the new one. It then reloads the template list and opens the picker overlay.
        /// </summary>
        private void btnXtypX_Clicked(object sender, EventArgs e)
        {

            EntIntA.Text = "";
            EntStrA.Text = "";
            EntIntB.Text = "";
            Frm0EntIntX.Text = "";
            Frm0EntStrA.Text = "";
            CurXvalB.Text ="";
            CurXvalA.Text = "";

            GetslcXtypX();

            ShwListPikr = true; 

        }

        /// <summary>
        /// Hides the picker overlay and leaves the current template and inputs as they are.
        /// </summary>
        private void ShwListPikrback_Clicked(object sender, EventArgs e)
        {
            ShwListPikr = false;
        }

        /// <summary>
        /// Applies a template picked from the overlay list. Besides the fields set by
        /// slcXtypX_SelectedIndexChanged, it also stores the template id, the unused-caption count,
        /// the info text, two field captions and ShowInOut.
        /// </summary>
        private async void ItemsListVPikr_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                ItemsListView.ItemsSource = null;

                PgCurStreem = "";
                ListCnt.Text = "";


                await Task.Delay(150);

                var A = e.SelectedItem as sp_MobApp_ABC_Get;
                if (A == null)
                {
                    return;
                }


                // The template id INTX_A is kept in EntslcXtypX as text.
                EntslcXtypX.Text = A.INTX_A.ToString();

                btnXtypX.Text = A.STRX_A.ToString();

                CurXtypXSlcd = A.STRX_A.ToString(); // طباعة في عمود استعلامي أعلى الجدول

                XtpCap_1 = A.STRX_B;
                XtpCap_2 = A.STRX_C;
                XtpCap_3 = A.STRX_D;
                XtpCap_4 = A.STRX_E;
                XtpCap_5 = A.STRX_F;
                XtpCap_6 = A.STRX_G;
                XtpCap_7 = A.STRX_H;

                ////start Caplenname Total

                int cap_chk = 0;

                int cap_chk_1 = 0;
                int cap_chk_2 = 0;
                int cap_chk_3 = 0;
                int cap_chk_4 = 0;
                int cap_chk_5 = 0;
                int cap_chk_6 = 0;
                int cap_chk_7 = 0;


                // A caption of exactly "-" counts as unused, and every other value, including
                // null, counts as used.
                if (XtpCap_1 == "-")
                {
                    cap_chk_1 = 0;
                }
                else
                {
                    cap_chk_1 = 1;
                }

                if (XtpCap_2 == "-")
                {
                    cap_chk_2 = 0;
                }
                else
                {
                    cap_chk_2 = 1;
                }

                if (XtpCap_3 == "-")
                {
                    cap_chk_3 = 0;
                }
                else
                {
                    cap_chk_3 = 1;
                }

                if (XtpCap_4 == "-")
                {
                    cap_chk_4 = 0;
                }
                else
                {
                    cap_chk_4 = 1;
                }

                if (XtpCap_5 == "-")
                {
                    cap_chk_5 = 0;
                }
                else
                {
                    cap_chk_5 = 1;
                }

                if (XtpCap_6 == "-")
                {
                    cap_chk_6 = 0;
                }
                else
                {
                    cap_chk_6 = 1;
                }

                if (XtpCap_7 == "-")
                {
                    cap_chk_7 = 0;
                }
                else
                {
                    cap_chk_7 = 1;
                }

                cap_chk  = cap_chk_1 + cap_chk_2 + cap_chk_3 + cap_chk_4 + cap_chk_5 + cap_chk_6 + cap_chk_7;

                // Stores the number of unused captions. For example, captions 1–4 filled and 5–7
                // set to "-" give cap_chk 4 and a stored value of 3.
                Settings.svSYS_FontOpcXtpCap_CNTx =  7 - cap_chk ;

                ////end Caplenname

                APIxOpX = Convert.ToInt32(A.INTX_E);

                APIspOrd = Convert.ToInt32(A.INTX_F);


                // Same mapping as in slcXtypX_SelectedIndexChanged: "1", "2" and "3" each turn on
                // one layout flag, and other values turn all three off.
                if (A.STRX_Q == "1")
                {
                    Shw2Numb = true;
                }
                else
                {
                    Shw2Numb = false;
                }

                if (A.STRX_Q == "2")
                {
                    ShwStrA = true;
                }
                else
                {
                    ShwStrA = false;
                }

                if (A.STRX_Q == "3")
                {
                    Frm0ShwStrA = true;
                }
                else
                {
                    Frm0ShwStrA = false;
                }


                ///////////////////////
                if (A.STRX_I == "-")
                {
                    XtypPkrHasInfo = 0; // لايظهر رمز الشرح
                }
                else
                {
                    XtypPkrHasInfo = 1; //  ظهور رمز الشرح
                    // When STRX_I is "-", the previous XtypPkrXInfo text stays in place and only
                    // the flag changes to 0.
                    XtypPkrXInfo = A.STRX_I;
                }

                CapF1cap = A.STRX_J;
                CapF2cap = A.STRX_K;

                // ShowInOut is true only for STRX_O exactly "1".
                if (A.STRX_O == "1")
                {
                    ShowInOut = true;
                }
                else
                {
                    ShowInOut = false;
                }


                // The overlay closes only when every step above succeeded. A caught exception
                // leaves it open.
                ShwListPikr = false;


            }
            catch (Exception)
            {

            }


            // Reached after success or after a caught exception, but not after the null-selection
            // return inside the try.
            ItemsListVPikr.SelectedItem = null;


        }


        /// <summary>
        /// Plays the button animation and then starts AZOrdRun only when a template has set a
        /// nonzero APIxOpX. AZOrdRun is not awaited, so this handler returns while the request is
        /// still running.
        /// </summary>
        private async void SendIcn_Clicked(object sender, EventArgs e)
        {
            await SendIcn.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await SendIcn.ScaleTo(1, 100, Easing.CubicIn);

                      

            if (APIxOpX == 0) 
            {
                await DisplayAlert("خطأ", "لم تقم باختيار نموذج", "موافق");


            }
            else
            {
                AZOrdRun();
            }

        }



        /// <summary>
        /// Hides the results, stores the index in ShwFormWay and calls GetShwFormWay. It then syncs
        /// the button text, the save icon (shown only for index 1) and the three radio images.
        /// Index -1 leaves SelectedItem null, so ToString throws after GetShwFormWay has already
        /// run, and the alert shows the exception text.
        /// </summary>
        void slcForm_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ShwDataList = false;

                ShwFormWay = slcForm.SelectedIndex;
                GetShwFormWay();

                btnSlcForm.Text = slcForm.SelectedItem.ToString();

                if(slcForm.SelectedIndex == 1)
                {
                    ShwSavFormIcn = true;

                }
                else
                {
                    ShwSavFormIcn = false;
                }

                if (slcForm.SelectedIndex == 0)
                {
                    ImgRdoA.IsVisible = true;
                    ImgRdoB.IsVisible = false;
                    ImgRdoC.IsVisible = false;
                }
                else if (slcForm.SelectedIndex == 1)
                {
                    ImgRdoA.IsVisible = false;
                    ImgRdoB.IsVisible = true;
                    ImgRdoC.IsVisible = false;
                }
                else if (slcForm.SelectedIndex == 2)
                {
                    ImgRdoA.IsVisible = false;
                    ImgRdoB.IsVisible = false;
                    ImgRdoC.IsVisible = true;
                }


            }
            catch (Exception e2x)
            {
                DisplayAlert("err", " slcForm :  " + e2x, "موافق");
            }

        }

        /// <summary>
        /// These buttons only set the index, and the change event above does the visual update.
        /// Setting the index that is already selected raises no change event.
        /// </summary>
        private void btnRadioA_Clicked(object sender, EventArgs e)
        {
            slcForm.SelectedIndex = 0;
        }

        private void btnRadioB_Clicked(object sender, EventArgs e)
        {
            slcForm.SelectedIndex = 1;
        }

        private void btnRadioC_Clicked(object sender, EventArgs e)
        {
            slcForm.SelectedIndex = 2;
        }

        /// <summary>
        /// Only updates the button caption. AddIcn_Clicked reads the selected value itself later.
        /// </summary>
        void slcXTypWRB_SelectedIndexChanged(object sender, EventArgs e)
        {
            sp_MobApp_ABC_Get A = slcXTypWRB.SelectedItem as sp_MobApp_ABC_Get;
            btnXTypWRB.Text = A.STRX_A;

        }

        /// <summary>
        /// STRX_Q is the operator text placed between the column and the value, in both the SQL
        /// fragment and the readable line.
        /// </summary>
        void slcXTypWRS_SelectedIndexChanged(object sender, EventArgs e)
        {
            sp_MobApp_ABC_Get A = slcXTypWRS.SelectedItem as sp_MobApp_ABC_Get;
            SqlWherTMPs = A.STRX_Q;
        }

        /// <summary>
        /// STRX_Q is the column's SQL expression and STRX_A its readable name. INTX_B 1 selects the
        /// numeric path in AddIcn_Clicked, and any other value selects the text (LIKE) path.
        /// </summary>
        void slcXTypWRA_SelectedIndexChanged(object sender, EventArgs e)
        {
            sp_MobApp_ABC_Get A = slcXTypWRA.SelectedItem as sp_MobApp_ABC_Get;

            

            SqlWherTMPa = A.STRX_Q;
            SqlWherTMPaUshw = A.STRX_A;

            btnXTypWRA.Text = A.STRX_A;

            if (A.INTX_B == 1)
            {
                SQLlikeStr = false;
            }
            else
            {
                SQLlikeStr = true;
            }
        }




        /// <summary>
        /// Builds one filter clause, stores it in the first empty slot of SqlWher1..SqlWher10,
        /// rebuilds the readable list and resets the inputs. With all ten slots filled, the clause
        /// is not stored, but the inputs are still reset.
        /// </summary>
        private async void AddIcn_Clicked(object sender, EventArgs e)
        {
            await AddIcn.ScaleTo(2, 100,  Easing.CubicInOut);
            await Task.Delay(300);
            await AddIcn.ScaleTo(1, 100,  Easing.CubicIn);

            string SqlQuUshw = "";
            string SqlQuACT = "";
            string strlk = "";


            // On the numeric path, a typed value takes precedence over the dropdown value. A null
            // EntWREnt.Text, or no dropdown selection, throws and goes to the alert below.
            if (!SQLlikeStr)
            {
                try
                {
                    // اذا حدد قيمة جملة الادخال الخاصة بالعدد فقط
                    if (EntWREnt.Text.Length > 0)
                    {
                        decimal entNum;
                        // Parsing with the invariant culture and NumberStyles.Number turns
                        // "1,250.5" into 1250.5, written back as "1250.5". The readable line keeps
                        // the text as typed.
                        if (!decimal.TryParse(EntWREnt.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out entNum))
                        {
                            // Non-numeric text goes to the catch, which alerts and jumps past the
                            // slots so none are changed.
                            throw new FormatException();
                        }
                        SqlWherTMPb = entNum.ToString(CultureInfo.InvariantCulture);
                        SqlWherTMPbUshw = EntWREnt.Text;
                    }
                    else
                    {
                        sp_MobApp_ABC_Get B = slcXTypWRB.SelectedItem as sp_MobApp_ABC_Get;
                        // Without typed text, the dropdown row supplies the SQL value (STRX_Q) and
                        // the readable value (STRX_C).
                        SqlWherTMPb = "  " + B.STRX_Q;
                        SqlWherTMPbUshw = " " + B.STRX_C;
                    }
                }
                catch (Exception)
                {
                    await DisplayAlert("تنبيه", "لم تقم باختيار المحدد بشكل صحيح ", "موافق");
                    goto AddIconEndCode;
                }
                
                

            }

            // سحب قيم المحدد لتجميعها
            if (!SQLlikeStr)
            {
                // Example: column "col", operator " > " and value "5" give "AND col > 5 ". Every
                // clause starts with AND so the stored slots can be appended in sequence.
                SqlQuACT = "AND " + SqlWherTMPa + SqlWherTMPs + SqlWherTMPb + " ";
                SqlQuUshw = SqlWherTMPaUshw + SqlWherTMPs + SqlWherTMPbUshw;
            }
            else
            {
                // طريقة اللايك
                // 0 = يحتوي
                // 1 = يبدأ 
                // 2 = ينتهي
                // 3 = يساوي

                string strSafe = (EntWREntStr.Text ?? "").Replace("'", "''");

                // Single quotes were doubled in strSafe, and N marks a Unicode literal. For
                // example, "ab" with index 0 gives " LIKE N'%ab%'". An index outside 0–3 leaves
                // both strlk and the readable line empty.
                if (slcXTypWRStr.SelectedIndex == 0)
                {
                    strlk = " LIKE N'%" + strSafe + "%'";
                    // The readable line uses the typed text as entered, not the escaped copy.
                    SqlQuUshw = SqlWherTMPaUshw + " يحتوي على " + EntWREntStr.Text;
                }
                else if (slcXTypWRStr.SelectedIndex == 1)
                {
                    strlk = " LIKE N'" + strSafe + "%'";
                    SqlQuUshw = SqlWherTMPaUshw + " يبدأبـ " + EntWREntStr.Text;
                }
                else if (slcXTypWRStr.SelectedIndex == 2)
                {
                    strlk = " LIKE N'%" + strSafe + "'";
                    SqlQuUshw = SqlWherTMPaUshw + " ينتهي بـ " + EntWREntStr.Text;
                }
                else if (slcXTypWRStr.SelectedIndex == 3)
                {
                    strlk = " = N'" + strSafe + "'";
                    SqlQuUshw = SqlWherTMPaUshw + " يساوي " + EntWREntStr.Text;
                }

                // The text path ignores SqlWherTMPs and uses the pattern built above in its place.
                SqlQuACT = "AND " + SqlWherTMPa + strlk + " ";
            }

            // وضع استعلام الفلترة في حقل prameter أولا..استثناني..أخير ....ثم اضافه الرسالة الاستعلامية الظاهرة
            if (SqlWher1 == "")
            {
                // Slots fill in order from 1 to 10. SqlWherLst4Undo always holds the clause just
                // stored.
                SqlWher1 = SqlQuACT;
                SqlWher1Ushw = SqlQuUshw;
                SqlWherLst4Undo = SqlWher1;
            }
            else if (SqlWher2 == "")
            {
                SqlWher2 = SqlQuACT;
                SqlWher2Ushw = SqlQuUshw;
                SqlWherLst4Undo = SqlWher2;
            }
            else if (SqlWher3 == "")
            {
                SqlWher3 = SqlQuACT;
                SqlWher3Ushw = SqlQuUshw;
                SqlWherLst4Undo = SqlWher3;
            }
            else if (SqlWher4 == "")
            {
                SqlWher4 = SqlQuACT;
                SqlWher4Ushw = SqlQuUshw;
                SqlWherLst4Undo = SqlWher4;
            }
            else if (SqlWher5 == "")
            {
                SqlWher5 = SqlQuACT;
                SqlWher5Ushw = SqlQuUshw;
                SqlWherLst4Undo = SqlWher5;
            }
            else if (SqlWher6 == "")
            {
                SqlWher6 = SqlQuACT;
                SqlWher6Ushw = SqlQuUshw;
                SqlWherLst4Undo = SqlWher6;
            }
            else if (SqlWher7 == "")
            {
                SqlWher7 = SqlQuACT;
                SqlWher7Ushw = SqlQuUshw;
                SqlWherLst4Undo = SqlWher7;
            }
            else if (SqlWher8 == "")
            {
                SqlWher8 = SqlQuACT;
                SqlWher8Ushw = SqlQuUshw;
                SqlWherLst4Undo = SqlWher8;
            }
            else if (SqlWher9 == "")
            {
                SqlWher9 = SqlQuACT;
                SqlWher9Ushw = SqlQuUshw;
                SqlWherLst4Undo = SqlWher9;
            }
            else if (SqlWher10 == "")
            {
                SqlWher10 = SqlQuACT;
                SqlWher10Ushw = SqlQuUshw;
                SqlWherLst4Undo = SqlWher10;
            }

            // حفظ وطباعة الاستعلام في عمود علوي من النمط الاستعلامي النصي
            SqlQuOrder.Text = SqlWher1Ushw        + (SqlWher2Ushw != "" ? System.Environment.NewLine : "") + SqlWher2Ushw
                                                  + (SqlWher3Ushw != "" ? System.Environment.NewLine : "") + SqlWher3Ushw
                                                  + (SqlWher4Ushw != "" ? System.Environment.NewLine : "") + SqlWher4Ushw
                                                  + (SqlWher5Ushw != "" ? System.Environment.NewLine : "") + SqlWher5Ushw
                                                  + (SqlWher6Ushw != "" ? System.Environment.NewLine : "") + SqlWher6Ushw
                                                  + (SqlWher7Ushw != "" ? System.Environment.NewLine : "") + SqlWher7Ushw
                                                  + (SqlWher8Ushw != "" ? System.Environment.NewLine : "") + SqlWher8Ushw
                                                  + (SqlWher9Ushw != "" ? System.Environment.NewLine : "") + SqlWher9Ushw
                                                  + (SqlWher10Ushw != "" ? System.Environment.NewLine : "") + SqlWher10Ushw;

            // ترتيب إعادة التحميل والتفريغ
            SqlWherTMPa = "";
            // Only the column and value temporaries are cleared, so SqlWherTMPs keeps its last
            // operator. Just above, the readable lines are joined with a newline before each
            // non-empty slot after the first.
            SqlWherTMPb = "";

            // When the index actually changes, slcXTypWRA's handler runs again and sets
            // SqlWherTMPa, the readable name and SQLlikeStr from item 0, replacing the cleared
            // value. The fixed captions below then overwrite the button texts.
            slcXTypWRA.SelectedIndex = 0;
            slcXTypWRB.SelectedIndex = 0;
            EntWREnt.Text = "";
            EntWREntStr.Text = "";

            btnXTypWRA.Text = "ان يكون";
            btnXTypWRB.Text = "أو";

            AddIconEndCode:;
        
    }

        /// <summary>
        /// Applies the first star-query column, but only when TMPsavedQu is 0 and StopSlcBox is 1.
        /// It stores INTX_A, the STRX_Q expression and caption 1, and sets FLDCapcntSlcd to 1. Of
        /// the five column pickers, only this handler catches its exceptions.
        /// </summary>
        void slcXTypA_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (TMPsavedQu == 0)
            {
                if (StopSlcBox == 1)
                {
                    try
                    {
                        sp_MobApp_ABC_Get A = slcXTypA.SelectedItem as sp_MobApp_ABC_Get;
                        // Convert.ToInt16 throws for values outside −32768..32767, and the catch
                        // below then leaves every field unchanged.
                        sQslcXTypAnm = Convert.ToInt16(A.INTX_A);
                        sQslcXTypA = A.STRX_Q;
                        XtpCap_1  = A.STRX_C;

                        // وظيفة حفظ استعلام النجوم ,,, حفظ تلقائي
                        FLDCapcntSlcd = 1; //  دليل لتحديث السجل تلقائي عند اختيار المحدد
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// The B–E handlers prefix their expression with " , ". For example, A "x" and B "y" read
        /// "x , y" when the fields are joined in order.
        /// </summary>
        void slcXTypB_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (TMPsavedQu == 0)
            {
                if (StopSlcBox == 1)
                {
                    sp_MobApp_ABC_Get A = slcXTypB.SelectedItem as sp_MobApp_ABC_Get;
                    sQslcXTypBnm = Convert.ToInt16(A.INTX_A);
                    sQslcXTypB = " , " + A.STRX_Q;
                    XtpCap_2 = A.STRX_C;
                    // وظيفة حفظ استعلام النجوم ,,, حفظ تلقائي
                    FLDCapcntSlcd = 1; //  دليل لتحديث السجل تلقائي عند اختيار المحدد
                }
            }
        }
        /// <summary>
        /// Same rules as slcXTypB, storing the third column and caption 3. A null selection throws
        /// here because there is no try.
        /// </summary>
        void slcXTypC_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (TMPsavedQu == 0)
            {
                if (StopSlcBox == 1)
                {
                    sp_MobApp_ABC_Get A = slcXTypC.SelectedItem as sp_MobApp_ABC_Get;
                    sQslcXTypCnm = Convert.ToInt16(A.INTX_A);
                    sQslcXTypC = " , " + A.STRX_Q;
                    XtpCap_3 = A.STRX_C;
                    // وظيفة حفظ استعلام النجوم ,,, حفظ تلقائي
                    FLDCapcntSlcd = 1; //  دليل لتحديث السجل تلقائي عند اختيار المحدد
                }
            }
        }
        /// <summary>
        /// Same rules as slcXTypB, storing the fourth column and caption 4.
        /// </summary>
        void slcXTypD_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (TMPsavedQu == 0)
            {
                if (StopSlcBox == 1)
                {
                    sp_MobApp_ABC_Get A = slcXTypD.SelectedItem as sp_MobApp_ABC_Get;
                    sQslcXTypDnm = Convert.ToInt16(A.INTX_A);
                    sQslcXTypD = " , " + A.STRX_Q;
                    XtpCap_4 = A.STRX_C;
                    // وظيفة حفظ استعلام النجوم ,,, حفظ تلقائي
                    FLDCapcntSlcd = 1; //  دليل لتحديث السجل تلقائي عند اختيار المحدد
                }
            }
        }
        /// <summary>
        /// Same rules as slcXTypB, storing the fifth column and caption 5.
        /// </summary>
        void slcXTypE_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (TMPsavedQu == 0)
            {
                if (StopSlcBox == 1)
                {
                    sp_MobApp_ABC_Get A = slcXTypE.SelectedItem as sp_MobApp_ABC_Get;
                    sQslcXTypEnm = Convert.ToInt16(A.INTX_A);
                    sQslcXTypE = " , " + A.STRX_Q;
                    XtpCap_5 = A.STRX_C;
                    // وظيفة حفظ استعلام النجوم ,,, حفظ تلقائي
                    FLDCapcntSlcd = 1; //  دليل لتحديث السجل تلقائي عند اختيار المحدد
                }
            }
        }

    }
}
