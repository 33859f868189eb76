/*
 * Builds a plain-text report from the list the page is showing and puts it on the device
 * clipboard; three tap handlers also pulse an arrow image and show a hint. GetCopyShare reads the
 * ShareNotCpy field to pick one of five list views. It converts that view's items to
 * sp_MobApp_ABC_Get rows and writes a header, one line per row and a totals footer into
 * Helpers.Settings.svDF_TMPcopyStreem. That setting is the only buffer, so each run replaces the
 * previous text. It can optionally be shown in an alert before a snackbar confirms the copy.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_1 : ContentPage
    {
        /// <summary>
        /// Text is built in three stages: a shared header, a branch chosen by ShareNotCpy (1 to 5),
        /// and then the clipboard write. Any other ShareNotCpy value skips every branch, so only
        /// the header is copied. Each branch counts down CpylistCntJ while it appends rows and
        /// resets it to 0 afterwards. An exception inside a row loop stops the method before the
        /// clipboard is touched.
        /// </summary>
        async Task GetCopyShare()
        {
            // The page's busy flag stays set until the clipboard write finishes or a row loop
            // fails.
            IsBusy = true;

            //headline

            Helpers.Settings.svDF_TMPcopyStreem = "";
            // The buffer is cleared and then refilled with a header: the settings values and
            // PgShwNam, each on its own line, separated by dashed rules, with a blank line at the
            // end. Each branch below appends its rows to this header.
            Helpers.Settings.svDF_TMPcopyStreem = Helpers.Settings.svSYS_SchoNam + Environment.NewLine +
                                                  " ----- <( " + Helpers.Settings.svSYS_CurAnaStepNam + " )> ----- " + Environment.NewLine +
                                                  Helpers.Settings.svSYS_SchoNem + Environment.NewLine + " --------------------- " + Environment.NewLine +
                                                  PgShwNam + Environment.NewLine + " -------------- " + Environment.NewLine + Environment.NewLine;

            // Branch 1 copies ItemsPgInfoListView. Each row becomes two lines: STRX_A, then STRX_B
            // in brackets, followed by a dashed rule. The footer gives the number of rows.
            if (ShareNotCpy == 1)
            {
                //dible list
                CpylistCntJ = 0;
                var collection = ItemsPgInfoListView.ItemsSource;
                // Items sources are untyped, so a JSON round trip turns whatever the list view
                // holds into a typed list of sp_MobApp_ABC_Get. If ItemsSource is null, this
                // yields null, and an empty list is copied instead.
                var outputString = Newtonsoft.Json.JsonConvert.SerializeObject(collection);

                var listprodWWJJ = Newtonsoft.Json.JsonConvert.
                    DeserializeObject<System.Collections.Generic.List<Models.sp_MobApp_ABC_Get>>(outputString) ?? new System.Collections.Generic.List<Models.sp_MobApp_ABC_Get>();

                // CpylistCntJ starts at the row count and drops by one as each row is appended, so
                // during the loop it holds the number of rows still to go.
                CpylistCntJ = listprodWWJJ.Count();

                try
                {
                    // A failure anywhere in this loop goes to the catch below, which abandons the
                    // whole copy.
                    foreach (var itemNow in listprodWWJJ)
                    {
                        CpylistCntJ--;
                        string cnvStrX;

                        cnvStrX = itemNow.STRX_A + Environment.NewLine +
                                        " --- <(     " + itemNow.STRX_B + "     )> --- " + Environment.NewLine + " --------------------- " + Environment.NewLine + Environment.NewLine;

                        Helpers.Settings.svDF_TMPcopyStreem += cnvStrX + Environment.NewLine;
                        // This yields to the UI thread after every row so the page stays
                        // responsive. Each delay is at least 5 ms, so 200 rows add about a second.
                        await Task.Delay(5);
                    }
                }
                catch (Exception ex)
                {
                    // On failure the busy flag is cleared, an alert is shown and the method
                    // returns. The clipboard keeps its earlier contents, while the setting keeps
                    // the partly built text.
                    IsBusy = false;
                    await DisplayAlert("خطأ", "  لم يتم النسخ", "ok");
                    return;
                }

                CpylistCntJ = 0;
                // The footer count uses the converted list. An empty or null ItemsSource therefore
                // gives a footer count of 0 after the header.
                Helpers.Settings.svDF_TMPcopyStreem = Helpers.Settings.svDF_TMPcopyStreem + "--- عدد<(( " + $"{listprodWWJJ.Count()}" + " ))> السجلات ---" + Environment.NewLine + Environment.NewLine;

            }


            else if (ShareNotCpy == 2)
            {
                //ltr list
                CpylistCntJ = 0;
                // Branch 2 copies ItemsLtrView as a table. The column header names XSTRX_B, one
                // line is written per row, and the footer gives two flag counts.
                var collection = ItemsLtrView.ItemsSource;
                var outputString = Newtonsoft.Json.JsonConvert.SerializeObject(collection);

                var listprodWWJJ = Newtonsoft.Json.JsonConvert.
                    DeserializeObject<System.Collections.Generic.List<Models.sp_MobApp_ABC_Get>>(outputString) ?? new System.Collections.Generic.List<Models.sp_MobApp_ABC_Get>();

                CpylistCntJ = listprodWWJJ.Count();
                // Only rows whose INTX_H is 1 or 2 are counted. A row with any other value falls
                // in neither total, so the two totals can add up to less than the row count.
                int cntin = listprodWWJJ.Where(x => x.INTX_H == 1).Count();
                int cntout = listprodWWJJ.Where(x => x.INTX_H == 2).Count();


                Helpers.Settings.svDF_TMPcopyStreem = Helpers.Settings.svDF_TMPcopyStreem + Environment.NewLine + " =  الأحرف الموجودة والغير موجودة في السورة  = " + Environment.NewLine;

                // This column line is fixed text with only XSTRX_B inserted. The row lines below
                // must keep the same column order to line up with it.
                Helpers.Settings.svDF_TMPcopyStreem = Helpers.Settings.svDF_TMPcopyStreem + Environment.NewLine +
                     " حرف | س % | قبل | <  " + XSTRX_B + " > | بعد | م % | اجمالي" + Environment.NewLine;



                try
                {
                    foreach (var itemNow in listprodWWJJ)
                    {
                        CpylistCntJ--;

                        string cnvStrX;
                        cnvStrX = "";

                        string cnvStr2;
                        cnvStr2 = "";

                        string cnvStr3;
                        cnvStr3 = "";

                        string cnvStr4;
                        cnvStr4 = "";

                        string cnvStr5;
                        cnvStr5 = "";

                        string cnvStr6;
                        cnvStr6 = "";


                        // Each field is turned into text, and null strings become "". A field
                        // whose text is empty is then left out of the row together with its
                        // separator.
                        cnvStrX = itemNow.STRX_B ?? "";

                        cnvStr2 = itemNow.INTX_D.ToString() ?? "";

                        cnvStr3 = itemNow.INTX_B.ToString() ?? "";

                        cnvStr4 = itemNow.INTX_E.ToString() ?? "";

                        cnvStr5 = itemNow.STRX_C ?? "";

                        cnvStr6 = itemNow.INTX_C.ToString() ?? "";



                        // Example: STRX_A "a", STRX_B "b", INTX_D 3, INTX_B 5, INTX_E 2, STRX_C
                        // "c" and INTX_C 10 give "a ||   | b | 3 | 5 | 2 | c | 10 " and a newline.
                        // The next line adds one more newline, so every row is followed by a blank
                        // line.
                        cnvStrX = itemNow.STRX_A + " ||  " +
                            ((cnvStrX != "") ? (" | " + cnvStrX) : "") +
                            ((cnvStr2 != "") ? (" | " + cnvStr2) : "") +
                            ((cnvStr3 != "") ? (" | " + cnvStr3) : "") +
                            ((cnvStr4 != "") ? (" | " + cnvStr4) : "") +
                            ((cnvStr5 != "") ? (" | " + cnvStr5) : "") +
                            ((cnvStr6 != "") ? (" | " + cnvStr6) : "") + " " + Environment.NewLine;

                        Helpers.Settings.svDF_TMPcopyStreem += cnvStrX + Environment.NewLine;
                        await Task.Delay(5);
                    }
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ", "  لم يتم النسخ", "ok");
                    return;
                }

                CpylistCntJ = 0;
                // The footer shows the INTX_H counts taken before the loop, not the number of
                // rows.
                Helpers.Settings.svDF_TMPcopyStreem = Helpers.Settings.svDF_TMPcopyStreem + "--- الداخلة<(( " + $"{cntin}" + " ))>  --- الخارجة<(( " + $"{cntout}" + " ))> ---" + Environment.NewLine + Environment.NewLine;
            }

            else if (ShareNotCpy == 3)
            {
                //suara 1
                CpylistCntJ = 0;
                // Branch 3 copies ItemsListWSuraView. There is one row per entry with STRX_D
                // first, and the footer gives the row count and the INTX_F sum.
                var collection = ItemsListWSuraView.ItemsSource;
                var outputString = Newtonsoft.Json.JsonConvert.SerializeObject(collection);

                var listprodWWJJ = Newtonsoft.Json.JsonConvert.
                    DeserializeObject<System.Collections.Generic.List<Models.sp_MobApp_ABC_Get>>(outputString) ?? new System.Collections.Generic.List<Models.sp_MobApp_ABC_Get>();

                CpylistCntJ = listprodWWJJ.Count();

                // The repetition total in the footer is the sum of INTX_F, as shown on screen.
                int cntout = listprodWWJJ.Sum(x => x.INTX_F);


                // The title embeds WSwrdX.Text. A null Text is concatenated as empty, so the title
                // still builds.
                Helpers.Settings.svDF_TMPcopyStreem = Helpers.Settings.svDF_TMPcopyStreem + Environment.NewLine + " =  تكرار الكلمة  = " + WSwrdX.Text + " في السور " + Environment.NewLine;

                Helpers.Settings.svDF_TMPcopyStreem = Helpers.Settings.svDF_TMPcopyStreem + Environment.NewLine +
                                                      " نسبة % | التكرار  | السورة | ايات | كلمات  " + Environment.NewLine;



                try
                {
                    foreach (var itemNow in listprodWWJJ)
                    {
                        CpylistCntJ--;
                        string cnvStrX;
                        cnvStrX = "";

                        string cnvStr2;
                        cnvStr2 = "";

                        string cnvStr3;
                        cnvStr3 = "";

                        string cnvStr4;
                        cnvStr4 = "";

                        string cnvStr5;
                        cnvStr5 = "";

                        string cnvStr6;
                        cnvStr6 = "";

                        // The field order here is INTX_F, INTX_A, STRX_B, INTX_B, INTX_C, and the
                        // sixth slot is always empty, so it never prints.
                        cnvStrX = itemNow.INTX_F.ToString() ?? "";

                        cnvStr2 = itemNow.INTX_A.ToString() ?? "";

                        cnvStr3 = itemNow.STRX_B ?? "";

                        cnvStr4 = itemNow.INTX_B.ToString() ?? "";

                        cnvStr5 = itemNow.INTX_C.ToString() ?? "";

                        cnvStr6 = "";

                        // INTX_A is joined to INTX_F with " - " rather than " | ". Example: STRX_D
                        // "d", INTX_F 4, INTX_A 2, STRX_B "s", INTX_B 7, INTX_C 30 give "d ||   |
                        // 4 - 2 | s | 7 | 30 ".
                        cnvStrX = itemNow.STRX_D + " ||  " +
                            ((cnvStrX != "") ? (" | " + cnvStrX) : "") +
                            ((cnvStr2 != "") ? (" - " + cnvStr2) : "") +
                            ((cnvStr3 != "") ? (" | " + cnvStr3) : "") +
                            ((cnvStr4 != "") ? (" | " + cnvStr4) : "") +
                            ((cnvStr5 != "") ? (" | " + cnvStr5) : "") +
                            ((cnvStr6 != "") ? (" | " + cnvStr6) : "") + " " + Environment.NewLine;

                        Helpers.Settings.svDF_TMPcopyStreem += cnvStrX + Environment.NewLine;
                        await Task.Delay(5);
                    }
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ", "  لم يتم النسخ", "ok");
                    return;
                }

                CpylistCntJ = 0;
                // Here the footer's first number is the row count, and the second is the INTX_F
                // sum computed before the loop.
                Helpers.Settings.svDF_TMPcopyStreem = Helpers.Settings.svDF_TMPcopyStreem + "--- السور<(( " + $"{listprodWWJJ.Count()}" + " ))>  --- التكرار<(( " + $"{cntout}" + " ))> ---" + Environment.NewLine + Environment.NewLine;


            }

            else if (ShareNotCpy == 4)
            {
                //suara 2
                CpylistCntJ = 0;
                // Branch 4 copies ItemsListView with INTX_A as the leading column. The footer
                // gives only the number of rows.
                var collection = ItemsListView.ItemsSource;
                var outputString = Newtonsoft.Json.JsonConvert.SerializeObject(collection);

                var listprodWWJJ = Newtonsoft.Json.JsonConvert.
                    DeserializeObject<System.Collections.Generic.List<Models.sp_MobApp_ABC_Get>>(outputString) ?? new System.Collections.Generic.List<Models.sp_MobApp_ABC_Get>();

                CpylistCntJ = listprodWWJJ.Count();

                int cntout = listprodWWJJ.Where(x => x.INTX_F == 1).Count();


                // This title takes the word from the VSwrdV label, as the sura list above takes it from WSwrdX.
                Helpers.Settings.svDF_TMPcopyStreem = Helpers.Settings.svDF_TMPcopyStreem + Environment.NewLine + " =  تكرار الكلمة  = " + VSwrdV.Text + " في المصحف " + Environment.NewLine;

                Helpers.Settings.svDF_TMPcopyStreem = Helpers.Settings.svDF_TMPcopyStreem + Environment.NewLine +
                                                      " موضع  | السورة  | الآية | ترتيب   " + Environment.NewLine;



                try
                {
                    foreach (var itemNow in listprodWWJJ)
                    {
                        CpylistCntJ--;

                        string cnvStrX;
                        cnvStrX = "";

                        string cnvStr2;
                        cnvStr2 = "";

                        string cnvStr3;
                        cnvStr3 = "";

                        string cnvStr4;
                        cnvStr4 = "";

                        string cnvStr5;
                        cnvStr5 = "";

                        string cnvStr6;
                        cnvStr6 = "";

                        // Four fields are used: INTX_B, STRX_B, INTX_C and INTX_D. The last two
                        // slots are set empty, so they add nothing to the row.
                        cnvStrX = itemNow.INTX_B.ToString() ?? "";

                        cnvStr2 = itemNow.STRX_B ?? "";

                        cnvStr3 = itemNow.INTX_C.ToString() ?? "";

                        cnvStr4 = itemNow.INTX_D.ToString() ?? "";

                        cnvStr5 = "";

                        cnvStr6 = "";

                        // Example: INTX_A 12, INTX_B 1, STRX_B "s", INTX_C 5, INTX_D 9 give "12 ||
                        // | 1 - s | 5 | 9 ". The INTX_A number is turned into text by the string
                        // concatenation.
                        cnvStrX = itemNow.INTX_A + " ||  " +
                            ((cnvStrX != "") ? (" | " + cnvStrX) : "") +
                            ((cnvStr2 != "") ? (" - " + cnvStr2) : "") +
                            ((cnvStr3 != "") ? (" | " + cnvStr3) : "") +
                            ((cnvStr4 != "") ? (" | " + cnvStr4) : "") +
                            ((cnvStr5 != "") ? (" | " + cnvStr5) : "") +
                            ((cnvStr6 != "") ? (" | " + cnvStr6) : "") + " " + Environment.NewLine;

                        Helpers.Settings.svDF_TMPcopyStreem += cnvStrX + Environment.NewLine;
                        await Task.Delay(5);
                    }
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ", "  لم يتم النسخ", "ok");
                    return;
                }

                CpylistCntJ = 0;
                // The footer reports the row count only; no flag totals are used.
                Helpers.Settings.svDF_TMPcopyStreem = Helpers.Settings.svDF_TMPcopyStreem + "--- عدد <(( " + $"{listprodWWJJ.Count()}" + " ))> السجلات ---" + Environment.NewLine + Environment.NewLine;


            }

            else if (ShareNotCpy == 5)
            {
                //ayat
                CpylistCntJ = 0;
                // Branch 5 copies ItemsLtrViewAyaLtrNO. Each row has three columns, and the footer
                // counts rows by their INTX_A flag.
                var collection = ItemsLtrViewAyaLtrNO.ItemsSource;
                var outputString = Newtonsoft.Json.JsonConvert.SerializeObject(collection);

                var listprodWWJJ = Newtonsoft.Json.JsonConvert.
                    DeserializeObject<System.Collections.Generic.List<Models.sp_MobApp_ABC_Get>>(outputString) ?? new System.Collections.Generic.List<Models.sp_MobApp_ABC_Get>();

                CpylistCntJ = listprodWWJJ.Count();
                // As in branch 2, rows whose INTX_A is neither 1 nor 2 fall outside both totals.
                int cntin = listprodWWJJ.Where(x => x.INTX_A == 1).Count();
                int cntout = listprodWWJJ.Where(x => x.INTX_A == 2).Count();

                // The title combines the page fields XINTX_C and XSTRX_B, separated by " - ".
                Helpers.Settings.svDF_TMPcopyStreem = Helpers.Settings.svDF_TMPcopyStreem +
                    Environment.NewLine + " =  الأحرف المكونة للآية  = " + $"{XINTX_C}" + " - " + XSTRX_B + Environment.NewLine;

                Helpers.Settings.svDF_TMPcopyStreem = Helpers.Settings.svDF_TMPcopyStreem + Environment.NewLine +
                     " داخل  |  عدد  | خارج  " + Environment.NewLine;



                try
                {
                    foreach (var itemNow in listprodWWJJ)
                    {
                        CpylistCntJ--;
                        string cnvStrX;

                        // Unlike the other branches, there is no per-field empty check here. A
                        // null STRX_A or STRX_G simply leaves its column blank, and the " || "
                        // separators are always written.
                        cnvStrX = itemNow.STRX_A + " ||  " + itemNow.INTX_B.ToString() + " || " + itemNow.STRX_G + " " + Environment.NewLine;

                        Helpers.Settings.svDF_TMPcopyStreem += cnvStrX + Environment.NewLine;
                        await Task.Delay(5);
                    }
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    await DisplayAlert("خطأ", "  لم يتم النسخ", "ok");
                    return;
                }

                CpylistCntJ = 0;
                // The footer shows the two INTX_A counts taken before the loop.
                Helpers.Settings.svDF_TMPcopyStreem = Helpers.Settings.svDF_TMPcopyStreem + "--- الداخلة<(( " + $"{cntin}" + " ))>  --- الخارجة<(( " + $"{cntout}" + " ))> ---" + Environment.NewLine + Environment.NewLine;


            }

            // This point is reached only when no row loop failed. The whole buffer, header
            // included, is written to the clipboard in one call.
            IsBusy = true;
            //copi result
            await Clipboard.SetTextAsync(Helpers.Settings.svDF_TMPcopyStreem);
            IsBusy = false;

            //alert balloon 
            if (Helpers.Settings.svSYS_ShwCpyB4Cpy == true)
            {
                // This runs only when the svSYS_ShwCpyB4Cpy setting is true. It shows the full
                // copied text in an alert after the clipboard is already set, so dismissing the
                // alert does not undo the copy.
                await DisplayAlert("عرض ما تم نسخه" + Environment.NewLine, Helpers.Settings.svDF_TMPcopyStreem, "موافق");
            }

            try
            {
                // This shows a two-second confirmation snackbar. Any exception from it is caught
                // and ignored, so the copy still stands even if the snackbar fails.
                await this.DisplaySnackBarAsync(new SnackBarOptions
                {
                    MessageOptions = new MessageOptions { Foreground = Color.White, Padding = new Thickness(10), Message = "تم النسخ الى ذاكرة الجهاز " },
                    BackgroundColor = Color.Silver,
                    Duration = TimeSpan.FromSeconds(2),
                    Actions = new SnackBarActionOptions[]
                    {
            new SnackBarActionOptions
            {
                // Tapping the snackbar action repeats the confirmation as an alert. The action's
                // text is empty.
                Action = async () => await DisplayAlert("تنبيه", "تم النسخ الى ذاكرة الجهاز ", "موافق"),
                Text = "",ForegroundColor=Color.Brown
            }
                    },

                });
            }
            catch (Exception exx)
            {
            }

            // The busy flag is cleared again once the optional alert and the snackbar are done.
            IsBusy = false;
        }






        /// <summary>
        /// This pulses ImgAyaRCURUpDn and then shows a five-second hint snackbar anchored on the
        /// tapped element. The sura and whole-text handlers below follow the same steps and differ
        /// only in the image pulsed and the last line of the message.
        /// </summary>
        private async void ImgArrowAya_Clicked(object sender, EventArgs e)
        {
            // The pulse scales the image to double size over 100 ms, waits 100 ms and scales back
            // over 100 ms, about 300 ms in all. The snackbar appears only after the pulse
            // finishes.
            await ImgAyaRCURUpDn.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ImgAyaRCURUpDn.ScaleTo(1, 100, Easing.CubicIn);

            string MsgX = "ترتيب الكلمات عكسيا " + Environment.NewLine + "الى الموضع الحالي" + Environment.NewLine + " من نهاية الآية";
            try
            {
                // The snackbar is shown on the sender as a VisualElement, not on the page. Any
                // exception, including one from a sender of another type, is caught and ignored.
                await (sender as VisualElement).DisplaySnackBarAsync(new SnackBarOptions
                {
                    MessageOptions = new MessageOptions { Foreground = Color.White, Padding = new Thickness(10), Message = MsgX },
                    BackgroundColor = Color.FromHex("#009ef3"),
                    Duration = TimeSpan.FromSeconds(5),
                    Actions = new SnackBarActionOptions[]
                    {
            new SnackBarActionOptions
            {
                // The action button shows the same message again in an alert, for readers who miss
                // the five-second snackbar.
                Action = async () => await DisplayAlert("إشعار",MsgX, "موافق"),
                Text = "موافق",ForegroundColor=Color.Red
            }
                    }

                });
            }
            catch (Exception exx)
            {
            }
        }

        /// <summary>
        /// This is the same pulse-and-hint sequence for ImgSuraCURUpDn, with a message whose last
        /// line refers to the end of the sura.
        /// </summary>
        private async void ImgArrowSura_Clicked(object sender, EventArgs e)
        {
            await ImgSuraCURUpDn.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ImgSuraCURUpDn.ScaleTo(1, 100, Easing.CubicIn);

            string MsgX = "ترتيب الكلمات عكسيا " + Environment.NewLine + "الى الموضع الحالي" + Environment.NewLine + " من نهاية السورة";
            try
            {
                await (sender as VisualElement).DisplaySnackBarAsync(new SnackBarOptions
                {
                    MessageOptions = new MessageOptions { Foreground = Color.White, Padding = new Thickness(10), Message = MsgX },
                    BackgroundColor = Color.FromHex("#009ef3"),
                    Duration = TimeSpan.FromSeconds(5),
                    Actions = new SnackBarActionOptions[]
                    {
            new SnackBarActionOptions
            {
                Action = async () => await DisplayAlert("إشعار",MsgX, "موافق"),
                Text = "موافق",ForegroundColor=Color.Red
            }
                    }

                });
            }
            catch (Exception exx)
            {
            }
        }

        /// <summary>
        /// This is the same pulse-and-hint sequence for ImgCWOxRCUR, with a message whose last line
        /// refers to the end of the mushaf.
        /// </summary>
        private async void ImgArrowMshf_Clicked(object sender, EventArgs e)
        {
            await ImgCWOxRCUR.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ImgCWOxRCUR.ScaleTo(1, 100, Easing.CubicIn);

            string MsgX = "ترتيب الكلمات عكسيا " + Environment.NewLine + "الى الموضع الحالي" + Environment.NewLine + " من نهاية المصحف";
            try
            {
                await (sender as VisualElement).DisplaySnackBarAsync(new SnackBarOptions
                {
                    MessageOptions = new MessageOptions { Foreground = Color.White, Padding = new Thickness(10), Message = MsgX },
                    BackgroundColor = Color.FromHex("#009ef3"),
                    Duration = TimeSpan.FromSeconds(5),
                    Actions = new SnackBarActionOptions[]
                    {
            new SnackBarActionOptions
            {
                Action = async () => await DisplayAlert("إشعار",MsgX, "موافق"),
                Text = "موافق",ForegroundColor=Color.Red
            }
                    }

                });
            }
            catch (Exception exx)
            {
            }
        }
    }
}
