/*
 * Builds a plain-text copy of the page's current list and puts it on the clipboard. Typing into
 * any of the five caption entries while its matching type value is empty records that entry's
 * position (1–5) in FldSlcSlcdX and sets ShwListSlcFldX. The copy button plays a short animation,
 * then GetCopyShare builds the text in the shared Settings.svDF_TMPcopyStreem buffer: a header
 * from Settings and page values, a column-label row, one line per list item and a record-count
 * footer. On success the text goes to the clipboard, may be shown in an alert first, and a
 * confirmation snackbar appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuraanWordsAna.Views
{

    public partial class Op_page_7 : ContentPage
    {
        private void EntCapA_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs only while no type is chosen for the first field and the entry holds text;
            // FldSlcSlcdX 1 marks this entry. Clearing the entry does not undo the flags.
            if ((sQslcXTypA == "") && (EntCapA.Text.Length > 0))
            {
                FldSlcSlcdX = 1;
                ShwListSlcFldX = true;
            }
        }

        /// <summary>
        /// Same rule as the first entry, using type B and position 2.
        /// </summary>
        private void EntCapB_TextChanged(object sender, TextChangedEventArgs e)
        {
            if ((sQslcXTypB == "") && (EntCapB.Text.Length > 0))
            {
                FldSlcSlcdX = 2;
                ShwListSlcFldX = true;
            }
        }

        /// <summary>
        /// Same rule, using type C and position 3.
        /// </summary>
        private void EntCapC_TextChanged(object sender, TextChangedEventArgs e)
        {
            if ((sQslcXTypC == "") && (EntCapC.Text.Length > 0))
            {
                FldSlcSlcdX = 3;
                ShwListSlcFldX = true;
            }
        }

        /// <summary>
        /// Same rule, using type D and position 4.
        /// </summary>
        private void EntCapD_TextChanged(object sender, TextChangedEventArgs e)
        {
            if ((sQslcXTypD == "") && (EntCapD.Text.Length > 0))
            {
                FldSlcSlcdX = 4;
                ShwListSlcFldX = true;
            }
        }

        /// <summary>
        /// Same rule, using type E and position 5.
        /// </summary>
        private void EntCapE_TextChanged(object sender, TextChangedEventArgs e)
        {
            if ((sQslcXTypE == "") && (EntCapE.Text.Length > 0))
            {
                FldSlcSlcdX = 5;
                ShwListSlcFldX = true;
            }
        }



        /// <summary>
        /// The button grows to twice its size over 100 ms, pauses 100 ms and shrinks back over 100
        /// ms. Copying starts only after this roughly 300 ms animation finishes.
        /// </summary>
        private async void btnCpyAna_Clicked(object sender, EventArgs e)
        {
            await btnCpyAna.ScaleTo(2.0, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await btnCpyAna.ScaleTo(1.0, 100, Easing.CubicIn);
            await GetCopyShare();
        }

        private async Task GetCopyShare()
        {
            IsBusy = true;

            string sCopyStreem = "";
            // Clears the shared buffer so text from an earlier copy is not carried into this one.
            Settings.svDF_TMPcopyStreem = "";
            CpylistCntJ = 0;

            Settings.svDF_TMPcopyStreem = Settings.svSYS_SchoNam +
                    Environment.NewLine +
                    " ----- <( " + Settings.svSYS_CurAnaStepNam + " )> ----- " +
                    Environment.NewLine +
                        Settings.svSYS_SchoNem +
                        Environment.NewLine +
                        " --------------------- " +
                        Environment.NewLine +
                        PgShwNam +
                        Environment.NewLine +
                        " == " + FilNamCap.Text + " == " +
                        Environment.NewLine +
                        " -------------- " +
                        Environment.NewLine +
                        Environment.NewLine;

            // The JSON round trip turns whatever ItemsSource holds into a list of
            // sp_MobApp_ABC_Get. This depends on the items serializing with property names that
            // match that type.
            var ListSrc = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(JsonConvert.SerializeObject(ItemsListView.ItemsSource));
            // CpylistCntJ starts at the item count and drops by one per item, so it tracks how
            // many items remain. It is reset to 0 after a successful copy.
            CpylistCntJ = ListSrc.Count();

            // A caption value of "-" marks an unused column, and its label is left out. For
            // example, XtpCap_1 "x" with the rest "-" gives the fixed label followed by " | x".
            Settings.svDF_TMPcopyStreem += " اللفظ " +
            (XtpCap_1 != "-" ? " | " + XtpCap_1 : "") +
            (XtpCap_2 != "-" ? " | " + XtpCap_2 : "") +
            (XtpCap_3 != "-" ? " | " + XtpCap_3 : "") +
            (XtpCap_4 != "-" ? " | " + XtpCap_4 : "") +
            (XtpCap_5 != "-" ? " | " + XtpCap_5 : "") +
            Environment.NewLine +
            " -----  ----- ----- " +
            Environment.NewLine;

            IsBusy = true;

            int iErrorCode = 0;
            string strX = "";
            string strY = "";
            string strZ = "";
            string strV = "";
            string strW = "";

            try
            {
                foreach (var item in ListSrc)
                {
                    CpylistCntJ = CpylistCntJ - 1;
                    strX = "";
                    strY = "";
                    strZ = "";
                    strV = "";
                    strW = "";

                    // Each column B–F is used only when its INTX flag is nonzero. Null text
                    // becomes empty, and empty values are then dropped from the line. E goes into
                    // strW and F into strV, and the line appends strW before strV, so the columns
                    // keep their order.
                    if (item.INTX_B == 0)
                    {
                        strX = "";
                    }
                    else
                    {
                        strX = item.STRX_B ?? "";
                    }

                    if (item.INTX_C == 0)
                    {
                        strY = "";
                    }
                    else
                    {
                        strY = item.STRX_C ?? "";
                    }

                    if (item.INTX_D == 0)
                    {
                        strZ = "";
                    }
                    else
                    {
                        strZ = item.STRX_D ?? "";
                    }

                    if (item.INTX_E == 0)
                    {
                        strW = "";
                    }
                    else
                    {
                        strW = item.STRX_E ?? "";
                    }

                    if (item.INTX_F == 0)
                    {
                        strV = "";
                    }
                    else
                    {
                        strV = item.STRX_F ?? "";
                    }


                    // Example: STRX_A "w", column B "p", C's flag 0 and D "q" give "w ||   | p | q
                    // " plus a newline.
                    sCopyStreem = item.STRX_A +
                        " ||  "  +
                        (strX != "" ? " | " + strX : "") +
                        (strY != "" ? " | " + strY : "") +
                        (strZ != "" ? " | " + strZ : "") +
                        (strW != "" ? " | " + strW : "") +
                        (strV != "" ? " | " + strV : "") +
                        " " +
                        Environment.NewLine;

                    // Adding a second newline leaves a blank line between entries.
                    Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + sCopyStreem + Environment.NewLine;
                    // Yields for one millisecond after each item so the page is not blocked while
                    // a long list is built.
                    await Task.Delay(1);
                }
            }
            catch (Exception)
            {
                // Any exception while building lines abandons the copy, and the clipboard is not
                // written.
                iErrorCode = 1;
            }

            if (iErrorCode == 1)
            {
                await DisplayAlert("خطأ" , "  لم يتم النسخ", "ok");
            }
            else
            {
                CpylistCntJ = 0;
                // The footer count is taken from the text shown in ListCnt, not from the number of
                // items just copied.
                Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem +
                "--- عدد<(( " + ListCnt.Text + " ))> السجلات ---" +
                Environment.NewLine + Environment.NewLine;

                await Clipboard.SetTextAsync(Settings.svDF_TMPcopyStreem);

                if (Settings.svSYS_ShwCpyB4Cpy)
                {
                    // When this setting is on, the whole copied text is shown in an alert, and the
                    // snackbar waits until the alert is dismissed.
                    await DisplayAlert("عرض ما تم نسخه" + Environment.NewLine , Settings.svDF_TMPcopyStreem , "موافق");

                }

                try
                {
                    // This action has empty text; running it shows an alert repeating the
                    // confirmation. The snackbar stays visible for two seconds.
                    var action = new SnackBarActionOptions
                    {
                        Action = () => DisplayAlert("تنبيه", "تم النسخ الى ذاكرة الجهاز ", "موافق"),
                        Text = "",
                        ForegroundColor = Xamarin.Forms.Color.Brown,
                    };

                    var snackbarOptions = new SnackBarOptions
                    {
                        MessageOptions = new MessageOptions
                        {
                            Foreground = Color.White,
                            Padding = new Thickness(10),
                            Message = "تم النسخ الى ذاكرة الجهاز ",
                        },
                        BackgroundColor = Color.Silver,
                        Duration = TimeSpan.FromSeconds(2),
                        Actions = new[] { action },
                    };

                    // If showing the snackbar fails, the exception is swallowed, so execution
                    // still reaches the line that clears IsBusy.
                    await VisualElementExtension.DisplaySnackBarAsync(this, snackbarOptions);
                }
                catch (System.Exception)
                {
                }
                IsBusy = false;

            }
        }
    }
}
