/*
 * Restores a saved search filter into the page's search form, saves or republishes the current
 * search, and starts the copy-and-share step. Choosing a filter copies its columns into shared
 * page fields (SrchFilNo, SrchFWOxR, SrchTWOxR, the X and T positions) and into Settings. It then
 * fills either the range controls or the single-position controls, or for some users opens a modal
 * display page instead. Publishing reads those same shared fields, checks that a range is set,
 * asks whether to save or edit, fetches op 21 from the backend into Settings, and then opens an
 * add-search popup built from the page state.
 */
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Animations;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using Rg.Plugins.Popup.Services;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.CommunityToolkit.Extensions;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_3 : ContentPage
    {      
        #region FILTER.SRCH


        /// <summary>
        /// Runs when a saved filter is picked in slcSrch3No; the INTX_ and STRX_ columns of the
        /// record hold its number, name, search text, range ends and sura, aya and word positions.
        /// Any exception, including a failed cast or a non-numeric column in Convert.ToInt32, is
        /// swallowed by the outer catch, so the form is left partly filled.
        /// </summary>
        private async void slcSrch3No_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            // Cleared before anything else, so a restore that fails early leaves no stale filter
            // name behind.
            SrchFilNam = ""; // اسم الفلتر المحفوظ
            try
            {
                var filter = slcSrch3No.SelectedItem as sp_MobApp_ABC_Get;

                // STRX_P picks the branch below: 1 fills the from/to fields, 2 fills the
                // single-position fields, any other value stops after the range is stored. It is
                // set first, because its handler clears the form that the lines below fill.
                slcAZtyp.SelectedIndex = Convert.ToInt32(filter.STRX_P); // نوع البحث (نطاق او مرسوم)

                // SrchFilNo is what btnPublish_Clicked checks later: a nonzero value means edit or
                // publish this filter, and zero means save a new one.
                SrchFilNo = Convert.ToInt32(filter.INTX_A);

                Settings.svDF_Srch3No = Convert.ToInt32(filter.INTX_A);
                Settings.svDF_Srch3Nam = filter.STRX_A;
                SrchFilNam = Settings.svDF_Srch3Nam;

                int tmpP = Convert.ToInt32(filter.INTX_B);

                // "-" is the stored marker for empty search text, because btnPublish_Clicked
                // writes "-" when EntslcFindX is empty; here it is turned back into empty text for
                // both boxes.
                if (filter.STRX_G == "-")
                {
                    EntslcFindX.Text = "";
                    entFind.Text = "";
                }
                else
                {
                    EntslcFindX.Text = filter.STRX_G;
                    entFind.Text = filter.STRX_G;
                }

                // STRX_N and STRX_O hold the two ends of the range; they are kept in Settings and
                // in SrchFWOxR and SrchTWOxR, which btnPublish_Clicked requires to be nonzero.
                Settings.svSYS_FWOxRFGB = Convert.ToInt32(filter.STRX_N);
                Settings.svSYS_TWOxRTGB = Convert.ToInt32(filter.STRX_O);

                SrchFWOxR = Settings.svSYS_FWOxRFGB;
                SrchTWOxR = Settings.svSYS_TWOxRTGB;

                // Range mode: the from side and the to side are each restored.
                if (slcAZtyp.SelectedIndex == 1)
                {
                    // When UsrTypX is not 2, the filter's INTX_B is 1 and Op43vs1op0vt2 is 1, the
                    // filter is shown on Op_page_3_show instead of being loaded into the form.
                    if ((UsrTypX != 2 && tmpP == 1) && (Op43vs1op0vt2 == 1))
                    {
                        try
                        {
                            IsBusy = true;

                            // The mode picker goes back to index 0 before the modal page opens,
                            // and the handler returns without filling any fields.
                            slcAZtyp.SelectedIndex = 0;

                            int FltrNo = Convert.ToInt32(filter.INTX_A);
                            string FltrNam = filter.STRX_A;
                            string FltrFndT = filter.STRX_G;
                            int Fltr_FWOxR = Convert.ToInt32(filter.STRX_N);
                            int Fltr_TWOxR = Convert.ToInt32(filter.STRX_O);

                            string Fltr_BName = filter.STRX_B;
                            string Fltr_CName = filter.STRX_C;
                            int Fltr_Typ = Convert.ToInt32(filter.INTX_E);

                            await Navigation.PushModalAsync(new Op_page_3_show(FltrNo, FltrNam, FltrFndT, Fltr_FWOxR, Fltr_TWOxR
                                                                                        , Fltr_BName, Fltr_CName, Fltr_Typ));

                            IsBusy = false;

                            return;
                        }
                        catch (Exception)
                        {
                            return;
                        }
                    }


                    // Both sura pickers are hidden while their indexes and texts are set, and
                    // shown again once both sides are filled.
                    slcSuraF.IsVisible = false;
                    slcSuraT.IsVisible = false;

                    FWOxRF = SrchFWOxR;
                    TWOxRT = SrchTWOxR;

                    entFWOxR.Text = SrchFWOxR.ToString();
                    entTWOxR.Text = SrchTWOxR.ToString();

                    // Marks the from and to fields as already filled from a saved search, before
                    // the pickers are set, so their handlers keep the restored values.
                    IsSavedGAF = true;
                    IsSavedGAT = true;

                    // Sura numbers are stored 1-based and picker indexes are 0-based, so an STRX_H
                    // of "2" selects index 1.
                    slcSuraF.SelectedIndex = Convert.ToInt32(filter.STRX_H) - 1;
                    EntslcSuraF.Text = filter.STRX_H.ToString();
                    entSuraFAya.Text = filter.STRX_J.ToString();
                    entSuraFW.Text = filter.STRX_L.ToString();

                    slcSuraT.SelectedIndex = Convert.ToInt32(filter.STRX_I) - 1;
                    EntslcSuraT.Text = filter.STRX_I.ToString();

                    slcSuraF.IsVisible = true;
                    slcSuraT.IsVisible = true;

                    // The to side is read again from the backend with op 67, using TWOxRT as intA;
                    // the other URL segments are whatever the page fields hold at that moment. The
                    // first row's INTX_B, INTX_C and INTX_E become the to sura, aya and word.
                    try
                    {
                        xOpX = 67;

                        intA = Convert.ToInt32(TWOxRT);

                        var restUrl = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE
                                                        + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;

                        IsBusy = true;
                        var erg = await httpClient.GetStringAsync(restUrl);
                        IsBusy = false;

                        // An empty list makes cItema[0] throw; the catch only clears IsBusy, so
                        // the to fields keep the values taken from the record.
                        List<sp_MobApp_ABC_Get> cItema = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(erg);

                        EntslcSuraT.Text = cItema[0].INTX_B.ToString();

                        slcSuraT.SelectedIndex = Convert.ToInt32(cItema[0].INTX_B) - 1;
                        entSuraTAya.Text = cItema[0].INTX_C.ToString();

                        entSuraTW.Text = cItema[0].INTX_E.ToString();
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                        ;
                    }

                    // Called only after both sides' text boxes hold the restored values, so the
                    // positions are worked out from them.
                    GetWOxRbyF();
                    GetWOxRbyT();

                    return;
                }


                // Position mode: one sura, aya and word, plus an offset and its direction.
                if (slcAZtyp.SelectedIndex == 2)
                {
                    // Set before the user-type check, so it stays true even when the modal branch
                    // returns.
                    IsSavedXWOxRX = true;

                    if ((UsrTypX != 2 && tmpP == 1) && (Op43vs1op0vt2 == 1))
                    {
                        try
                        {
                            IsBusy = true;

                            slcAZtyp.SelectedIndex = 0;

                            int FltrNo = Convert.ToInt32(filter.INTX_A);
                            string FltrNam = filter.STRX_A;
                            string FltrFndT = filter.STRX_G;
                            int Fltr_FWOxR = Convert.ToInt32(filter.STRX_N);
                            int Fltr_TWOxR = Convert.ToInt32(filter.STRX_O);

                            string Fltr_BName = filter.STRX_B;
                            string Fltr_CName = filter.STRX_C;
                            int Fltr_Typ = Convert.ToInt32(filter.INTX_E);

                            await Navigation.PushModalAsync(new Op_page_3_show(FltrNo, FltrNam, FltrFndT, Fltr_FWOxR, Fltr_TWOxR
                                                                                        , Fltr_BName, Fltr_CName, Fltr_Typ));

                            IsBusy = false;
                            return;
                        }
                        catch (Exception)
                        {
                            return;
                        }
                    }


                    slcSuraX.IsVisible = false;

                    // In this mode the two range ends go into XWOxRX and XWOxRZ;
                    // btnPublish_Clicked sorts them back into SrchFWOxR and SrchTWOxR.
                    XWOxRX = SrchFWOxR;
                    XWOxRZ = SrchTWOxR;

                    slcSuraX.SelectedIndex = Convert.ToInt32(filter.STRX_H) - 1;
                    EntslcSuraX.Text = filter.STRX_H.ToString();

                    entSuraXAya.Text = filter.STRX_J.ToString();
                    entSuraXW.Text = filter.STRX_L.ToString();

                    entFindPoz.Text = filter.STRX_M.ToString();

                    // An STRX_K of 1 selects adding the offset and any other value selects
                    // subtracting it; the matching button is scaled to 1.5 to mark it, and it is
                    // not scaled back here.
                    AddPozPrp = Convert.ToInt32(filter.STRX_K);

                    if (AddPozPrp == 1)  // اضافة او طرح الموضع
                    {
                        await plPls.ScaleTo(1.5, 50, Easing.CubicInOut);
                    }
                    else
                    {
                        await plMin.ScaleTo(1.5, 50, Easing.CubicInOut);
                    }

                    slcSuraX.IsVisible = true;
                }
            }
            catch (Exception)
            {
                ;
            }


        }


        /// <summary>
        /// Saves the current search as a new filter or edits an existing one, and always ends by
        /// opening Op_page_3_addSrch when the user confirms.
        /// </summary>
        [Obsolete]
        private async void btnPublish_Clicked(object sender, EventArgs e)
        {
            tmpAccNo = Settings.svSYS_AccNo;
            // Cleared first, so if the op 21 request fails the popup finds null and not the stream
            // of an earlier filter.
            Settings.svDF_ABC_21_Streem = null;

            await btnPublish.ScaleTo(2, 100, Easing.CubicInOut); // BTN-SND
            await Task.Delay(50);
            await btnPublish.ScaleTo(1, 100, Easing.CubicIn);

            // A zero at either end means no range is chosen; the user is alerted, focus moves to
            // the search box, and nothing is saved.
            if (SrchFWOxR == 0)
            {
                await DisplayAlert("تنبيه", "لم تقم بتحديد نطاق البحث حتى يتم ارشفته", "موافق");
                entFind.Focus();

                return;
            }

            if (SrchTWOxR == 0)
            {
                await DisplayAlert("تنبيه", "لم تقم بتحديد نطاق البحث حتى يتم ارشفته", "موافق");
                entFind.Focus();

                return;
            }

            string strMSG = "";

            // A nonzero SrchFilNo comes from a restored filter, so the question offers edit or
            // publish; otherwise it offers a plain save.
            if (SrchFilNo != 0)
            {
                strMSG = "هل تريد تعديل او نشر البحث..؟";
            }
            else
            {
                strMSG = "هل تريد حفظ البحث.؟";
            }

            try
            {
                if (await DisplayAlert("تنبيه", strMSG, "نعم", "لا"))
                {
                    try
                    {
                        // The request sends the account number and the filter number, and the raw
                        // response text is stored unparsed in Settings.svDF_ABC_21_Streem. If the
                        // request fails, only IsBusy is cleared and the flow still goes on to the
                        // popup.
                        xOpX = 21; // آيات البحث سرد كامل 

                        intA = Settings.svSYS_AccNo;
                        intB = SrchFilNo;

                        IsBusy = true;

                        var restUrl = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE
                                    + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep;

                        var contentX = await httpClient.GetStringAsync(restUrl);

                        Settings.svDF_ABC_21_Streem = contentX;
                        IsBusy = false;
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                    }

                    // Runs before any of the popup arguments are read.
                    XaddParm();

                    IsBusy = true;

                    string strFindT = "";

                    // Empty or null search text becomes "-", the same marker that
                    // slcSrch3No_SelectedIndexChanged turns back into empty text.
                    if(EntslcFindX.Text == "" || EntslcFindX.Text == null)
                    {
                        strFindT = "-";
                    }
                    else
                    {
                        strFindT = EntslcFindX.Text;
                    }

                    // In position mode the ends are ordered, for example XWOxRX 500 and XWOxRZ 120
                    // give SrchFWOxR 120 and SrchTWOxR 500; equal values take the else branch and
                    // give the same pair.
                    if (EntslcAZtyp.Text == "2")
                    {
                        try
                        {
                            if (XWOxRX < XWOxRZ)
                            {
                                SrchFWOxR = XWOxRX;
                                SrchTWOxR = XWOxRZ;
                            }
                            else
                            {
                                SrchFWOxR = XWOxRZ;
                                SrchTWOxR = XWOxRX;
                            }
                        }
                        catch (Exception)
                        {
                            ;
                        }
                    }

                    // The popup receives the account, search type, ordered range, from and to
                    // positions, search text and SrchFilNo, which is zero for a new search.
                    Op_page_3_addSrch cinsAdd = new Op_page_3_addSrch(Settings.svSYS_AccNo
                        , SrthTyp
                        , SrchFWOxR, SrchTWOxR
                        , Srch3SuraF, Srch3SuraFAya, Srch3SuraFW
                        , Srch3SuraT, Srch3SuraTAya, Srch3SuraTW
                        , strFindT, SrchFilNo);

                    var anim = new ScaleAnimation
                    {
                        PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Bottom,
                        PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Top
                    };
                    cinsAdd.Animation = anim;

                    await PopupNavigation.PushAsync(cinsAdd, true);

                    IsBusy = false;
                }
                else
                {
                    // Declining is only followed up when a saved filter is loaded: the user can
                    // then save a copy as new, which resets SrchFilNo and the stream and skips the
                    // op 21 request.
                    if (SrchFilNo > 0)
                    {
                        if (await DisplayAlert("تنبيه", "هل تريد اضافة جديد", "نعم", "لا"))
                        {
                            SrchFilNo = 0;
                            Settings.svDF_ABC_21_Streem = null;

                            XaddParm();

                            IsBusy = true;

                            string strFindT = "";

                            if (EntslcFindX.Text == "" || EntslcFindX.Text == null)
                            {
                                strFindT = "-";
                            }
                            else
                            {
                                strFindT = EntslcFindX.Text;
                            }

                            // In position mode the two ends are sorted so that from is never above to.
                            if (EntslcAZtyp.Text == "2")
                            {
                                if (XWOxRX < XWOxRZ)
                                {
                                    SrchFWOxR = XWOxRX;
                                    SrchTWOxR = XWOxRZ;
                                }
                                else
                                {
                                    SrchFWOxR = XWOxRZ;
                                    SrchTWOxR = XWOxRX;
                                }
                            }

                            Op_page_3_addSrch cinsAdd = new Op_page_3_addSrch(Settings.svSYS_AccNo
                                , SrthTyp
                                , SrchFWOxR, SrchTWOxR
                                , Srch3SuraF, Srch3SuraFAya, Srch3SuraFW
                                , Srch3SuraT, Srch3SuraTAya, Srch3SuraTW
                                , strFindT, SrchFilNo);

                            var anim = new ScaleAnimation
                            {
                                PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Bottom,
                                PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Top
                            };
                            cinsAdd.Animation = anim;

                            await PopupNavigation.PushAsync(cinsAdd, true);

                            IsBusy = false;
                        }
                    }

                }
            }
            catch (Exception)
            {
                ; ;
            }
        }


        /// <summary>
        /// Finishing the to-word entry recomputes the to position and marks the to side as set, the
        /// same flag that restoring a filter sets.
        /// </summary>
        private void entSuraTW_Completed(object sender, EventArgs e)
        {
            GetWOxRbyT();
            IsSavedGAT = true;
        }

        [Obsolete]
        private void entSuraTW_Unfocused(object sender, FocusEventArgs e)
        {
            // On iOS losing focus does the same as Completed; on other platforms only Completed
            // triggers it.
            if (Device.OS == TargetPlatform.iOS)
            {
                GetWOxRbyT();
                IsSavedGAT = true;
            }


        }

        #endregion [FILTER.SRCH]

        #region COPY


        /// <summary>
        /// Plays the button pulse and then awaits GetCopyShare, which does the actual copy or
        /// share.
        /// </summary>
        private async void btnCpy_Clicked(object sender, EventArgs e)
        {
            await btnCpy.ScaleTo(2, 100, Easing.CubicInOut); // BTN-SND
            await Task.Delay(100);
            await btnCpy.ScaleTo(1, 100, Easing.CubicIn);

            await GetCopyShare();
        }

        #endregion [COPY]   
    }
}
