/*
 * Click handlers for a page of word lookups. Each animated handler first grows its button to twice
 * its size and shrinks it back, then acts. Some handlers only flip visibility flags. Others call
 * the Get_*_ABC loaders, and several of them check for an internet connection first. The
 * references handler builds a request path from the shared int and string fields, stores the
 * server's reply in Settings.svDF_ABC_R_Streem and then opens a modal popup. The page-info
 * handlers keep the info list, the section chooser and the more-info panel apart by closing one
 * before opening another.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Net.Http.Headers;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using QuraanWordsAna.Helpers;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_1 : ContentPage
    {
        /// <summary>
        /// xOpX and intA feed the references request path; ShareNotCpy is set by the copy button
        /// before GetCopyShare runs.
        /// </summary>
        int xOpX, intA, intB, intC, intD, intE, ShareNotCpy;

        async void refxPub_Clicked(object sender, EventArgs e)
        {
            // Each step is awaited, so the button grows over 100 ms, pauses and shrinks back
            // before the handler's real work starts.
            await refxPub.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await refxPub.ScaleTo(1, 100, Easing.CubicIn);
            // No request is sent without internet access; the else branch shows an alert instead.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    IsBusy = true;
                    // This handler sets only xOpX and intA; intB to intE and the string and date
                    // fields keep whatever values they already hold.
                    xOpX = 8;
                    intA = CurWOxR;

                    IsBusy = true;
                    // Every field is placed in the path in a fixed order, even ones this handler
                    // never sets; unset ints go out as 0 and unset strings as "-", so
                    // the server has to read each slot by position.
                    string updateUrl2 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno + "/" + xOpX + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/"
                       + datA + "/" + datB + "/" + anaStep;
                    // The setting is cleared before the await, so a failed request leaves it null
                    // rather than holding an earlier reply.
                    Settings.svDF_ABC_R_Streem = null;
                    Settings.svDF_ABC_R_Streem = await httpClient.GetStringAsync(updateUrl2);

                    IsBusy = false;

                    // These values become the popup's arguments; Head is its title text, meaning
                    // "General references - word".
                    string strQuest = "Op_page_104";
                    string Head = "مرجعيات عامة - كلمة " ;

                    await Navigation.PushModalAsync(new APopupRefXList(Head, strQuest, true));
                }
                catch (Exception)
                {
                    // Any exception from the request or the navigation only clears the busy flag,
                    // and no message is shown.
                    IsBusy = false;
                }
            }
            else
            {
                IsBusy = false;
                // The alert reads "Notice", "No internet connection available", "OK".
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
            }
        }

        async void arr2hid_Clicked(object sender, EventArgs e)
        {
            await arr2hid.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await arr2hid.ScaleTo(1, 100, Easing.CubicIn);
            AyaTextShw = false;
        }

        async void btnAya2shw_Clicked(object sender, EventArgs e)
        {
            await btnAya2shw.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await btnAya2shw.ScaleTo(1, 100, Easing.CubicIn);
            AyaTextShw = true;
        }

        async void btnWsrch_Clicked(object sender, EventArgs e)
        {
            await btnWsrch.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await btnWsrch.ScaleTo(1, 100, Easing.CubicIn);
            // The label shows the typed word in braces; for example, entPWord "abc" gives " { abc
            // } ".
            Get_32_ABC();
            VSwrdV.Text =  " { " + entPWord.Text + " } ";
        }

        async void ListV2hid_Clicked(object sender, EventArgs e)
        {
            await ListV2hid.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ListV2hid.ScaleTo(1, 100, Easing.CubicIn);
            ShwListV = false;
        }

        async void btnLtrs_Clicked(object sender, EventArgs e)
        {
            await btnLtrs.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await btnLtrs.ScaleTo(1, 100, Easing.CubicIn);
            ShwLtrV = true;
            // The picker index and its entry text are both reset to the first item before
            // SlcLtrSurAyaDo runs, so every opening starts from index 0.
            SlcLtrSurAya.SelectedIndex = 0;
            EntslcSlcLtrSurAya.Text = "0";
            SlcLtrSurAyaDo();
        }

        async void LtrsV2hid_Clicked(object sender, EventArgs e)
        {
            await LtrsV2hid.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(50);
            await LtrsV2hid.ScaleTo(1, 100, Easing.CubicIn);
            ShwLtrV = false;
        }

        async void btnWrdNSuras_Clicked(object sender, EventArgs e)
        {
            await btnWrdNSuras.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(50);
            await btnWrdNSuras.ScaleTo(1, 100, Easing.CubicIn);
            // The label is built before Get_73_ABC is called, using the same brace format as the
            // word search but with no trailing space.
            WSwrdX.Text =  " { " + entPWord.Text + " }";
            Get_73_ABC();
        }

        async void ListWSura2hid_Clicked(object sender, EventArgs e)
        {
            await ListWSura2hid.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(50);
            await ListWSura2hid.ScaleTo(1, 100, Easing.CubicIn);
            ShwListWSura = false;
        }

        void BtnShwLtrsFrm_Clicked(object sender, EventArgs e)
        {
            // The button toggles: a hidden frame triggers Get_130_ABC, and a shown one is hidden.
            if (!ShwLtrsFrm)
            {
                IsBusy = true;
                Get_130_ABC();
                IsBusy = false;
            }
            else
            {
                ShwLtrsFrm = false;
            }
        }

        async void BtnPgInfo2List_Clicked(object sender, EventArgs e)
        {
            await BtnPgInfo2List.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(50);
            await BtnPgInfo2List.ScaleTo(1, 100, Easing.CubicIn);
            // The more-info panel is closed first, so it is never left open beside the list.
            ShwPgMoreInfo = false;
            // When the list is hidden, it is loaded only if online; when it is shown, a second tap
            // hides it.
            if (!ShwPgInfo2List)
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    Get_209_ABC();
                }
                else
                {
                    IsBusy = false;
                    await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
                }
            }
            else
            {
                ShwPgInfo2List = false;
            }
        }

        void BtnPg2Lsthid_Clicked(object sender, EventArgs e)
        {
            ShwPgInfo2List = false;
        }

        void BtnPgMorInfohid_Clicked(object sender, EventArgs e)
        {
            ShwPgMoreInfo = false;
        }

        async void BtnPgInfoMore_Clicked(object sender, EventArgs e)
        {
            await BtnPgInfoMore.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(50);
            await BtnPgInfoMore.ScaleTo(1, 100, Easing.CubicIn);
            // The list and the more-info panel are closed before the section chooser is toggled.
            ShwPgInfo2List = false;
            if (ShwPgMoreInfo)
                ShwPgMoreInfo = false;
            if (!ShwPgMoreInfoShose)
            {
                Get_10x18_ABC();
            }
            else
            {
                ShwPgMoreInfoShose = false;
            }
        }

        void BtnPgMorInfoShosehid_Clicked(object sender, EventArgs e)
        {
            ShwPgMoreInfoShose = false;
        }

        async void ItemsPgMorInfoShoseView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var x1 = e.SelectedItem as sp_MobApp_ABC_Get;
            // A null or non-matching selection, such as a cleared selection, exits early.
            if (x1 == null) return;

            // The chosen section's number and name are saved before Get_210_ABC runs.
            PgMorInfSlcSectSlct = x1.INTX_A;
            PgMorInfSlcSectNam = x1.STRX_A;
            ShwPgMoreInfoShose = false;

            if (!ShwPgMoreInfo)
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    Get_210_ABC();
                }
                else
                {
                    IsBusy = false;
                    await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
                }
                // ShwPgMoreInfo becomes true after the connection check either way, including
                // after the offline alert.
                ShwPgMoreInfo = true;
            }
            else
            {
                ShwPgMoreInfo = false;
            }
        }

        async void btnCpy_Clicked(object sender, EventArgs e)
        {
            await btnCpy.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await btnCpy.ScaleTo(1, 100, Easing.CubicIn);
            // The flag is set before the awaited GetCopyShare call, so that call sees 1 when
            // started from this button.
            ShareNotCpy = 1;
            await GetCopyShare();
        }
    }
}
