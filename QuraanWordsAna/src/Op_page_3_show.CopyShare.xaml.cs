/*
 * Builds a plain-text report of the rows currently shown in ItemsListView and copies it to the
 * device clipboard. The text goes into Settings.svDF_TMPcopyStreem in three parts: a header with
 * the Settings names and the page name, one line per row, and a footer with the row count and the
 * letter total. If any row fails to format, an error alert is shown and nothing is copied. On
 * success, the text can be shown in an alert if the setting is on, and a short snackbar confirms
 * the copy.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin;
using Plugin.Settings;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.CommunityToolkit.Extensions;

using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_3_show : ContentPage
    {


        private async Task GetCopyShare()
        {
            IsBusy = true;
            string strrtTmpCp = "";

            // The stream is reset on every call, so the text from an earlier copy never carries
            // over into this one.
            Settings.svDF_TMPcopyStreem = "";

            Settings.svDF_TMPcopyStreem += Settings.svSYS_SchoNam + Environment.NewLine + " ----- <( " + Settings.svSYS_CurAnaStepNam + " )> ----- " + Environment.NewLine + Settings.svSYS_SchoNem + Environment.NewLine + " --------------------- " + Environment.NewLine + PgShwNam + Environment.NewLine + " -------------- " + Environment.NewLine + Environment.NewLine;

            CpylistCntJ = 0;


            // Serializing ItemsSource and reading it back gives a typed list whatever collection
            // the view holds. A null result, for example from an unset source, becomes an empty
            // list, so the loop and the footer still run.
            var dataSource = JsonConvert.DeserializeObject<List<QuraanWordsAna.Models.sp_MobApp_ABC_Get>>
                                    (JsonConvert.SerializeObject(ItemsListView.ItemsSource)) ?? new List<QuraanWordsAna.Models.sp_MobApp_ABC_Get>();
            CpylistCntJ = dataSource.Count();

            // This sum of INTX_E over all rows is the letter total printed in the footer.
            int CpylistInsaqarL = dataSource.Sum(x => x.INTX_E);



            Settings.svDF_TMPcopyStreem += Environment.NewLine + " | موضع | الكلمة | السورة | الآية | ترتيب | احرف" + Environment.NewLine;

            IsBusy = true;
            int catchret = 0;

            try
            {
                var lstL = dataSource;
                foreach (var aRowI in lstL)
                {
                    string sCA = "";
                    string sCB = "";
                    string sCC = "";
                    string sCD = "";
                    string sCE = "";
                    string sCF = "";

                    // CpylistCntJ counts down from the row count, one step per row written.
                    CpylistCntJ--;
                    // Each null field becomes an empty string, and an empty field is left out of
                    // the line, together with its separator.
                    sCA = aRowI.STRX_A == null ? "" : aRowI.STRX_A;
                    sCB = aRowI.INTX_B == null ? "" : aRowI.INTX_B.ToString();
                    sCC = aRowI.STRX_B == null ? "" : aRowI.STRX_B;
                    sCD = aRowI.INTX_C == null ? "" : aRowI.INTX_C.ToString();
                    sCE = aRowI.INTX_D == null ? "" : aRowI.INTX_D.ToString();
                    sCF = aRowI.INTX_E == null ? "" : aRowI.INTX_E.ToString();

                    // For example, INTX_A=3, STRX_A="x", INTX_B=2 and all other fields null give
                    // "3 ||   | x - 2 " followed by a newline. INTX_B is joined to STRX_A with " -
                    // ", and every other field is joined with " | ".
                    strrtTmpCp = "" + aRowI.INTX_A.ToString() + " ||  " + (sCA == "" ? "" : " | " + sCA) + (sCB == "" ? "" : " - " + sCB) + (sCC == "" ? "" : " | " + sCC) + (sCD == "" ? "" : " | " + sCD) + (sCE == "" ? "" : " | " + sCE) + (sCF == "" ? "" : " | " + sCF) + " " + System.Environment.NewLine;




                    // A second newline is added after each row, so the rows are separated by a
                    // blank line.
                    Settings.svDF_TMPcopyStreem += strrtTmpCp + Environment.NewLine;

                }
            }
            catch (Exception catchredail)
            {

                // Any exception from the loop only sets this flag, and the flag is what sends the
                // method to the error alert below.
                catchret = 1;
            }

            if (catchret == 1)
            {
                await DisplayAlert("خطأ", "  لم يتم النسخ", "ok");

            }
            else
            {
                CpylistCntJ = 0;

                // The footer uses dataSource.Count, not CpylistCntJ, because the loop has already
                // counted CpylistCntJ down to zero.
                Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + "--- الكلمات<(( " + dataSource.Count + " ))>  --- الأحرف<(( " + CpylistInsaqarL + " ))> ---" + Environment.NewLine + Environment.NewLine;
                await Clipboard.SetTextAsync(Settings.svDF_TMPcopyStreem);


                // The clipboard is written before this optional preview, so the preview only shows
                // text that has already been copied.
                if (Settings.svSYS_ShwCpyB4Cpy == true)
                {
                    await DisplayAlert("عرض ما تم نسخه" + Environment.NewLine, Settings.svDF_TMPcopyStreem, "موافق");
                }


                // An exception thrown while showing the snackbar is caught and ignored, so IsBusy
                // is still cleared below.
                try
                {
                    await this.DisplaySnackBarAsync(new SnackBarOptions
                    {
                        BackgroundColor = Xamarin.Forms.Color.Silver,
                        Actions = new SnackBarActionOptions[]
                        {
                             new SnackBarActionOptions
                            {
                                 Text = "",
                                 Action = async () => await DisplayAlert("تنبيه", "تم النسخ الى ذاكرة الجهاز ", "موافق"),
                                ForegroundColor = Xamarin.Forms.Color.Brown,

                            }
                        },
                        MessageOptions = new MessageOptions
                        {
                            Message = "تم النسخ الى ذاكرة الجهاز ",
                            Foreground = Xamarin.Forms.Color.White,
                            Padding = new Thickness(10, 10, 10, 10),
                        },
                        Duration = TimeSpan.FromSeconds(2),

                    });
                }
                catch (Exception catchredail)
                {

                   
                }


                IsBusy = false;
            }
        }
    }
}
