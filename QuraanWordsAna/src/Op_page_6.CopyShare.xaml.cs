/*
 * Builds a plain-text report of the rows shown on the page and puts it on the device clipboard.
 * GetCopyShare picks one of two list views by ShwFormWay and reads its ItemsSource back through
 * JSON as sp_MobApp_ABC_Get rows. It then writes a header, a caption line and one line per row
 * into Settings.svDF_TMPcopyStreem, adds a count footer, copies the text, may show it, and shows a
 * snackbar. The small handlers reopen pickers and animate two buttons that set XtypPkrInfoShw to 1
 * or 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuraanWordsAna.Models;
using QuraanWordsAna.ViewModels;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using QuraanWordsAna.Helpers;
using Newtonsoft.Json;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_6 : ContentPage
    {
        /// <summary>
        /// The whole report is built in Settings.svDF_TMPcopyStreem and copied in one call only
        /// after every row has been formatted, so the clipboard is left untouched if formatting
        /// fails.
        /// </summary>
        private async Task GetCopyShare()
        {
            IsBusy = true;
            string ocpy;
            // Clearing the shared text first keeps text from an earlier copy out of this report.
            Settings.svDF_TMPcopyStreem = "";
            CpylistCntJ = 0;
            string NstrX;
            string NintX;

            // ShwFormWay 0 formats ItemsListView rows using six columns gated by their STRX text;
            // any other value formats ItemsListViewSQLqu rows using four columns gated by their
            // INTX numbers.
            if (ShwFormWay == 0)
            {
                // Only this layout's header carries the current pick, written as CurXvalA, the
                // selected type and CurXvalB joined by " == ".
                Settings.svDF_TMPcopyStreem = Settings.svSYS_SchoNam + System.Environment.NewLine
                                 + " ----- <( " + Settings.svSYS_CurAnaStepNam + " )> ----- "
                                 + System.Environment.NewLine + Settings.svSYS_SchoNem + System.Environment.NewLine
                                 + " --------------------- " + System.Environment.NewLine + PgShwNam + System.Environment.NewLine
                                 + CurXvalA.Text + " == " + CurXtypXSlcd + " == " + CurXvalB.Text + System.Environment.NewLine
                                 + " -------------- " + System.Environment.NewLine + System.Environment.NewLine;

                // Json.NET matches properties by name, so whatever object type the list view holds
                // is read back as sp_MobApp_ABC_Get rows with the same-named values.
                ProdWW = JsonConvert.SerializeObject(ItemsListView.ItemsSource);
                // From here on the rows are detached copies, so nothing below changes what the
                // list view shows. A list emptied by a new pick reads back as null: no rows.
                List<sp_MobApp_ABC_Get> wold = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ProdWW) ?? new List<sp_MobApp_ABC_Get>();

                // CpylistCntJ starts at the row count and is counted down by one per row in the
                // loop below.
                CpylistCntJ = wold.Count();

                // XtpCap_1 is always written, and each later caption only when it is not "-". For
                // example, captions "A", "-", "B" and the rest "-" give "A | B".
                Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + XtpCap_1
                                 + ((XtpCap_2 == "-") ? "" : " | " + XtpCap_2)
                                 + ((XtpCap_3 == "-") ? "" : " | " + XtpCap_3)
                                 + ((XtpCap_4 == "-") ? "" : " | " + XtpCap_4)
                                 + ((XtpCap_5 == "-") ? "" : " | " + XtpCap_5)
                                 + ((XtpCap_6 == "-") ? "" : " | " + XtpCap_6)
                                 + ((XtpCap_7 == "-") ? "" : " | " + XtpCap_7)
                                 + System.Environment.NewLine + " -----  ----- ----- " + System.Environment.NewLine;

                IsBusy = true;
                // f becomes 1 if any row throws. The copy is then dropped as a whole and replaced
                // by an error alert, instead of copying part of the list.
                int f = 0;
                try
                {
                    foreach (sp_MobApp_ABC_Get todo in wold)
                    {
                        CpylistCntJ = CpylistCntJ - 1;
                        NstrX = "";
                        NintX = "";
                        string NstrX2 = "";
                        string NintX2 = "";
                        string NstrX3 = "";
                        string NintX3 = "";

                        // In this layout "-" in STRX_x marks an absent column, and otherwise the
                        // number in INTX_x is printed. A real 0 still prints as "0" because only
                        // the STRX text decides.
                        if (todo.STRX_B == "-")
                        {
                            NstrX = "";
                        }
                        else
                        {
                            int NintX4 = todo.INTX_B;
                            NstrX = NintX4.ToString() ?? "";
                        }

                        if (todo.STRX_C == "-")
                        {
                            NintX = "";
                        }
                        else
                        {
                            int NintX5 = todo.INTX_C;
                            NintX = NintX5.ToString() ?? "";
                        }

                        if (todo.STRX_D == "-")
                        {
                            NstrX2 = "";
                        }
                        else
                        {
                            int NintX6 = todo.INTX_D;
                            NstrX2 = NintX6.ToString() ?? "";
                        }

                        // STRX_F and INTX_F fill NintX2, which is written before NstrX3 (column
                        // E), so the row order is B, C, D, F, E, G.
                        if (todo.STRX_F == "-")
                        {
                            NintX2 = "";
                        }
                        else
                        {
                            int NintX7 = todo.INTX_F;
                            NintX2 = NintX7.ToString() ?? "";
                        }

                        if (todo.STRX_E == "-")
                        {
                            NstrX3 = "";
                        }
                        else
                        {
                            int NintX8 = todo.INTX_E;
                            NstrX3 = NintX8.ToString() ?? "";
                        }

                        // Column G differs from the others: its STRX_G text itself is printed, not
                        // a number.
                        if (todo.STRX_G == "-")
                        {
                            NintX3 = "";
                        }
                        else
                        {
                            NintX3 = todo.STRX_G ?? "";
                        }

                        // A row line is STRX_A, " ||  ", then " | value" for each non-empty piece.
                        // For example, STRX_A "X", INTX_B 3 and every other STRX "-" gives "X ||
                        // | 3 " followed by a newline.
                        ocpy = todo.STRX_A + " ||  "
                                     + ((NstrX == "") ? "" : " | " + NstrX)
                                     + ((NintX == "") ? "" : " | " + NintX)
                                     + ((NstrX2 == "") ? "" : " | " + NstrX2)
                                     + ((NintX2 == "") ? "" : " | " + NintX2)
                                     + ((NstrX3 == "") ? "" : " | " + NstrX3)
                                     + ((NintX3 == "") ? "" : " | " + NintX3)
                                     + " " + System.Environment.NewLine;

                        // The second newline added here puts a blank line between rows.
                        Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + ocpy + System.Environment.NewLine;
                    }
                }
                catch (Exception)
                {
                    f = 1;
                }

                // On failure nothing reaches the clipboard, though svDF_TMPcopyStreem keeps the
                // partial text written so far.
                if (f == 1)
                {
                    await DisplayAlert("خطأ", "  لم يتم النسخ", "ok");
                }
                else
                {
                    CpylistCntJ = 0;
                    // The footer count comes from the ListCnt label's text, not from the number of
                    // rows just formatted.
                    Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + "--- عدد<(( " + ListCnt.Text + " ))> السجلات ---"
                                     + System.Environment.NewLine + System.Environment.NewLine;

                    await Xamarin.Essentials.Clipboard.SetTextAsync(Settings.svDF_TMPcopyStreem);

                    // The preview runs after the copy, so it only shows what is already on the
                    // clipboard.
                    if (Settings.svSYS_ShwCpyB4Cpy == true)
                    {
                        await DisplayAlert("عرض ما تم نسخه" + System.Environment.NewLine, Settings.svDF_TMPcopyStreem, "موافق");
                    }

                    // Any snackbar error is swallowed so that a finished copy still reaches the
                    // IsBusy reset below.
                    try
                    {
                        // The action has empty Text; when triggered it opens an alert that repeats
                        // the copied message.
                        var snackbarActionOptions = new SnackBarActionOptions()
                        {
                            Action = () => DisplayAlert("تنبيه", "تم النسخ الى ذاكرة الجهاز ", "موافق"),
                            Text = "",
                            ForegroundColor = Color.Brown
                        };

                        // White message on silver, shown for two seconds with the single action
                        // above.
                        var op_toastOptions = new SnackBarOptions
                        {
                            MessageOptions = new MessageOptions { Foreground = Color.White, Padding = new Thickness(10), Message = "تم النسخ الى ذاكرة الجهاز " },
                            BackgroundColor = Color.Silver,
                            Duration = TimeSpan.FromSeconds(2),
                            Actions = new[] { snackbarActionOptions },
                        };

                        await this.DisplaySnackBarAsync(op_toastOptions);
                    }
                    catch (Exception) { }

                    IsBusy = false;
                }
            }
            else
            {
                // This layout's header has no current-pick line, but it otherwise matches the
                // first layout.
                Settings.svDF_TMPcopyStreem = Settings.svSYS_SchoNam + System.Environment.NewLine
                                 + " ----- <( " + Settings.svSYS_CurAnaStepNam + " )> ----- "
                                 + System.Environment.NewLine + Settings.svSYS_SchoNem + System.Environment.NewLine
                                 + " --------------------- " + System.Environment.NewLine + PgShwNam + System.Environment.NewLine
                                 + " -------------- " + System.Environment.NewLine + System.Environment.NewLine;

                // The rows come from ItemsListViewSQLqu here and are read back as detached copies,
                // with a null result treated as no rows, as in the first layout.
                ProdWW = JsonConvert.SerializeObject(ItemsListViewSQLqu.ItemsSource);

                List<sp_MobApp_ABC_Get> wold = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ProdWW) ?? new List<sp_MobApp_ABC_Get>();

                CpylistCntJ = wold.Count();

                Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + XtpCap_1
                                + ((XtpCap_2 == "-") ? "" : " | " + XtpCap_2)
                                + ((XtpCap_3 == "-") ? "" : " | " + XtpCap_3)
                                + ((XtpCap_4 == "-") ? "" : " | " + XtpCap_4)
                                + ((XtpCap_5 == "-") ? "" : " | " + XtpCap_5)
                                + ((XtpCap_6 == "-") ? "" : " | " + XtpCap_6)
                                + ((XtpCap_7 == "-") ? "" : " | " + XtpCap_7)
                                + System.Environment.NewLine + " -----  ----- ----- " + System.Environment.NewLine;

                IsBusy = true;
                int f = 0;
                try
                {
                    foreach (sp_MobApp_ABC_Get todo in wold)
                    {
                        CpylistCntJ = CpylistCntJ - 1;

                        // The gating is reversed from the first layout: an INTX_x of 0 hides the
                        // column, and otherwise the STRX_x text is printed. Only columns B to E
                        // are used.
                        string cix = "";
                        string day = "";
                        string eqx = "";
                        string eqy = "";

                        if (todo.INTX_B == 0)
                        {
                            cix = "";
                        }
                        else
                        {
                            cix = todo.STRX_B ?? "";
                        }

                        if (todo.INTX_C == 0)
                        {
                            day = "";
                        }
                        else
                        {
                            day = todo.STRX_C ?? "";
                        }

                        if (todo.INTX_D == 0)
                        {
                            eqx = "";
                        }
                        else
                        {
                            eqx = todo.STRX_D ?? "";
                        }

                        if (todo.INTX_E == 0)
                        {
                            eqy = "";
                        }
                        else
                        {
                            eqy = todo.STRX_E ?? "";
                        }

                        // For example, STRX_A "X", INTX_B 0, and INTX_C 2 with STRX_C "Y" give "X
                        // ||   | Y " and a newline.
                        ocpy = todo.STRX_A + " ||  "
                                    + ((cix == "") ? "" : " | " + cix)
                                    + ((day == "") ? "" : " | " + day)
                                    + ((eqx == "") ? "" : " | " + eqx)
                                    + ((eqy == "") ? "" : " | " + eqy)
                                    + " " + System.Environment.NewLine;

                        Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + ocpy + System.Environment.NewLine;
                    }
                }
                catch (Exception)
                {
                    f = 1;
                }

                // Failure handling, footer, copy, preview and snackbar below repeat the first
                // layout's steps exactly.
                if (f == 1)
                {
                    await DisplayAlert("خطأ", "  لم يتم النسخ", "ok");
                }
                else
                {
                    CpylistCntJ = 0;
                    Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + "--- عدد<(( " + ListCnt.Text + " ))> السجلات ---"
                                     + System.Environment.NewLine + System.Environment.NewLine;

                    await Xamarin.Essentials.Clipboard.SetTextAsync(Settings.svDF_TMPcopyStreem);

                    if (Settings.svSYS_ShwCpyB4Cpy == true)
                    {
                        await DisplayAlert("عرض ما تم نسخه" + System.Environment.NewLine, Settings.svDF_TMPcopyStreem, "موافق");
                    }

                    try
                    {
                        var snackbarActionOptions = new SnackBarActionOptions()
                        {
                            Action = () => DisplayAlert("تنبيه", "تم النسخ الى ذاكرة الجهاز ", "موافق"),
                            Text = "",
                            ForegroundColor = Color.Brown
                        };

                        var op_toastOptions = new SnackBarOptions
                        {
                            MessageOptions = new MessageOptions { Foreground = Color.White, Padding = new Thickness(10), Message = "تم النسخ الى ذاكرة الجهاز " },
                            BackgroundColor = Color.Silver,
                            Duration = TimeSpan.FromSeconds(2),
                            Actions = new[] { snackbarActionOptions },
                        };

                        await this.DisplaySnackBarAsync(op_toastOptions);
                    }
                    catch (Exception) { }

                    IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Giving focus to slcForm lets this button bring up that picker.
        /// </summary>
        private void btnSlcForm_Clicked(object sender, EventArgs e)
        {
            slcForm.Focus();
        }

        /// <summary>
        /// ShwOrDeL is set to 909 before the picker is reset and reopened.
        /// </summary>
        private void btnXsavdXDeL_Clicked(object sender, EventArgs e)
        {
            ShwOrDeL = 909;

            // Closing the picker, clearing its choice to -1 and then focusing it again means even
            // the previously chosen entry counts as a new selection when picked.
            slcXsavdX.Unfocus();
            slcXsavdX.SelectedIndex = -1;
            slcXsavdX.Focus();
        }

        /// <summary>
        /// The button grows to twice its size over 100 ms, holds for 100 ms and shrinks back over
        /// 100 ms. XtypPkrInfoShw is set to 1 only after this animation finishes.
        /// </summary>
        private async void BtnXtypPkrInfo_Clicked(object sender, EventArgs e)
        {
            await BtnXtypPkrInfo.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await BtnXtypPkrInfo.ScaleTo(1, 100, Easing.CubicIn);

            XtypPkrInfoShw = 1;
        }

        /// <summary>
        /// Uses the same grow, hold and shrink animation as the show button, then sets
        /// XtypPkrInfoShw back to 0.
        /// </summary>
        private async void XtypPkrInfohid_Clicked(object sender, EventArgs e)
        {
            await XtypPkrInfohid.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await XtypPkrInfohid.ScaleTo(1, 100, Easing.CubicIn);

            XtypPkrInfoShw = 0;
        }
    }
}
