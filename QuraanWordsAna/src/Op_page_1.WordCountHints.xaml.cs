/*
 * Click handlers on a Xamarin.Forms page. Each one plays a short pulse animation on one image,
 * then builds a fixed multi-line Arabic message and shows it in a Xamarin Community Toolkit
 * snackbar raised from the tapped control. Every handler keeps the same order: it awaits the grow,
 * the 100 ms pause and the shrink, then composes the text, then awaits the snackbar, so the
 * message never appears before the pulse ends. The first six handlers put the current entPWord
 * text in parentheses and use a 3-second bar with one background color. The last six leave that
 * text out and use a 5-second bar with another color. Each bar has one action button that opens a
 * DisplayAlert repeating the message, and an empty catch drops any exception raised while the
 * snackbar is built or shown.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_1 : ContentPage
    {
        /// <summary>
        /// Handler whose message has four lines: a fixed heading, the entPWord text in parentheses,
        /// and two fixed range lines. It animates the field ImgN12 rather than the sender, so the
        /// pulse plays on ImgN12 whichever control raised the event.
        /// </summary>
        private async void ImageButtonPrvM_Clicked(object sender, EventArgs e)
        {
            // ScaleTo(2, 100, ...) doubles the scale over 100 ms. Because the call is awaited, the
            // pause below starts only when the growth has finished.
            await ImgN12.ScaleTo(2, 100, Easing.CubicInOut);
            // Holds the enlarged image for 100 ms, so about 300 ms (100 grow + 100 hold + 100
            // shrink) pass between the tap and composing the message.
            await Task.Delay(100);
            // Brings the scale back to 1, so every tap leaves the image at normal size once its
            // animation completes.
            await ImgN12.ScaleTo(1, 100, Easing.CubicIn);

            // entPWord.Text is read when the button is clicked, so the message reflects what the
            // entry holds at that moment. A null Text concatenates as an empty string, leaving
            // just " (  ) " on the second line. Environment.NewLine separates the four lines.
            string MsgX = "عدد الكمات نفس الكلمة الحالية" + Environment.NewLine +
                          " ( " + entPWord.Text + " ) " + Environment.NewLine +
                          "قبل الموضع الحالي" + Environment.NewLine +
                          " من بداية المصحف";

            // The try covers only building the options and showing the snackbar. An exception from
            // the awaited animations above it is not caught here.
            try
            {
                // Action is a Func<Task>. The lambda returns DisplayAlert's task instead of
                // awaiting it, and it captures MsgX. Tapping the bar's button therefore opens an
                // alert with the identical text, whose single button uses the same label string as
                // the action.
                var Action1 = new SnackBarActionOptions()
                {
                    Action = () =>
                    {
                        return DisplayAlert("إشعار", MsgX, "موافق");
                    },
                    Text = "موافق",
                    ForegroundColor = Color.Red,
                };

                // White text with padding 10 on a fixed background. The 3-second Duration is how
                // long the bar stays visible when its action is not tapped.
                var options = new SnackBarOptions
                {

                    MessageOptions = new MessageOptions
                    {
                        Foreground = Color.White,
                        Padding = 10,
                        Message = MsgX,
                    },

                    BackgroundColor = Color.FromHex("#34014A"),
                    Duration = TimeSpan.FromSeconds(3),
                    Actions = new List<SnackBarActionOptions> { Action1, },
                };

                // The bar is raised from the sender cast to VisualElement, so it attaches to the
                // control that fired Clicked. Awaiting it keeps this handler running until the
                // snackbar task completes.
                await (sender as VisualElement).DisplaySnackBarAsync(options);
            }

            catch (Exception) { }
        }

        /// <summary>
        /// Same flow as the handler above, except it pulses ImgN13 and its message differs only in
        /// the third and fourth lines.
        /// </summary>
        private async void ImageButtonNxtM_Clicked(object sender, EventArgs e)
        {
            await ImgN13.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ImgN13.ScaleTo(1, 100, Easing.CubicIn);

            // The entry text is read again on this tap, so two taps with different entry contents
            // give different messages.
            string MsgX = "عدد الكمات نفس الكلمة الحالية" + Environment.NewLine +
                          " ( " + entPWord.Text + " ) " + Environment.NewLine +
                          "بعد الموضع الحالي" + Environment.NewLine +
                          " الى نهاية المصحف";

            try
            {
                // This action builds its own closure over this handler's MsgX, so the alert always
                // matches the bar it was opened from.
                var Action1 = new SnackBarActionOptions()
                {
                    Action = () =>
                    {
                        return DisplayAlert("إشعار", MsgX, "موافق");
                    },
                    Text = "موافق",
                    ForegroundColor = Color.Red,
                };

                var options = new SnackBarOptions
                {

                    MessageOptions = new MessageOptions
                    {
                        Foreground = Color.White,
                        Padding = 10,
                        Message = MsgX,
                    },

                    BackgroundColor = Color.FromHex("#34014A"),
                    Duration = TimeSpan.FromSeconds(3),
                    Actions = new List<SnackBarActionOptions> { Action1, },
                };

                // If the cast yields a VisualElement, the bar anchors to it. Any exception from
                // this call falls to the empty catch, and the tap then ends with only the
                // animation visible.
                await (sender as VisualElement).DisplaySnackBarAsync(options);
            }

            catch (Exception) { }
        }

        /// <summary>
        /// Pulses ImgN16. It reuses the previous handler's first four lines (the fourth now ends
        /// with a space) and adds a fifth fixed line, so this message is the longest in the file.
        /// </summary>
        private async void ImageButtonNxtO_Clicked(object sender, EventArgs e)
        {
            await ImgN16.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ImgN16.ScaleTo(1, 100, Easing.CubicIn);

            // The NewLine after the fourth line is what starts the fifth line; without it, the
            // last two phrases would run together on one line.
            string MsgX = "عدد الكمات نفس الكلمة الحالية" + Environment.NewLine +
                          " ( " + entPWord.Text + " ) " + Environment.NewLine +
                          "بعد الموضع الحالي" + Environment.NewLine +
                          " الى نهاية المصحف " + Environment.NewLine +
                          " باستثناء السورة الحالية";

            try
            {
                var Action1 = new SnackBarActionOptions()
                {
                    Action = () =>
                    {
                        // The alert shows all five lines, so the full text stays readable after
                        // the 3-second bar closes.
                        return DisplayAlert("إشعار", MsgX, "موافق");
                    },
                    Text = "موافق",
                    ForegroundColor = Color.Red,
                };

                // Options are the same as in the four-line handlers. Only the Message text
                // differs, so the bar's timing and colors match the rest of the entry-based group.
                var options = new SnackBarOptions
                {

                    MessageOptions = new MessageOptions
                    {
                        Foreground = Color.White,
                        Padding = 10,
                        Message = MsgX,
                    },

                    BackgroundColor = Color.FromHex("#34014A"),
                    Duration = TimeSpan.FromSeconds(3),
                    Actions = new List<SnackBarActionOptions> { Action1, },
                };

                await (sender as VisualElement).DisplaySnackBarAsync(options);
            }

            catch (Exception) { }
        }

        /// <summary>
        /// Counterpart of the handler at ImgN12: the same four lines, plus the fifth fixed line
        /// used in the ImgN16 handler. It pulses ImgN15.
        /// </summary>
        private async void ImageButtonPrvO_Clicked(object sender, EventArgs e)
        {
            await ImgN15.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ImgN15.ScaleTo(1, 100, Easing.CubicIn);

            // The third and fourth lines equal those of the ImgN12 handler, apart from the
            // trailing space before the added fifth line.
            string MsgX = "عدد الكمات نفس الكلمة الحالية" + Environment.NewLine +
                          " ( " + entPWord.Text + " ) " + Environment.NewLine +
                          "قبل الموضع الحالي" + Environment.NewLine +
                          " من بداية المصحف " + Environment.NewLine +
                          " باستثناء السورة الحالية";

            try
            {
                var Action1 = new SnackBarActionOptions()
                {
                    Action = () =>
                    {
                        return DisplayAlert("إشعار", MsgX, "موافق");
                    },
                    Text = "موافق",
                    ForegroundColor = Color.Red,
                };

                // As in every handler, a new SnackBarOptions and action list are built on each
                // tap, so no snackbar state is shared between taps or handlers.
                var options = new SnackBarOptions
                {

                    MessageOptions = new MessageOptions
                    {
                        Foreground = Color.White,
                        Padding = 10,
                        Message = MsgX,
                    },

                    BackgroundColor = Color.FromHex("#34014A"),
                    Duration = TimeSpan.FromSeconds(3),
                    Actions = new List<SnackBarActionOptions> { Action1, },
                };

                await (sender as VisualElement).DisplaySnackBarAsync(options);
            }

            catch (Exception) { }
        }

        /// <summary>
        /// Pulses ImgN19. Its message has the four-line shape of the ImgN13 handler, with a
        /// different fourth line.
        /// </summary>
        private async void ImageButtonNxtS_Clicked(object sender, EventArgs e)
        {
            await ImgN19.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ImgN19.ScaleTo(1, 100, Easing.CubicIn);

            // Four lines with no fifth. The fourth line is the only part that separates this
            // message from the ImgN13 one.
            string MsgX = "عدد الكمات نفس الكلمة الحالية" + Environment.NewLine +
                          " ( " + entPWord.Text + " ) " + Environment.NewLine +
                          "بعد الموضع الحالي" + Environment.NewLine +
                          " الى نهاية السورة الحالية";

            try
            {
                var Action1 = new SnackBarActionOptions()
                {
                    Action = () =>
                    {
                        return DisplayAlert("إشعار", MsgX, "موافق");
                    },
                    Text = "موافق",
                    ForegroundColor = Color.Red,
                };

                var options = new SnackBarOptions
                {

                    MessageOptions = new MessageOptions
                    {
                        Foreground = Color.White,
                        Padding = 10,
                        Message = MsgX,
                    },

                    BackgroundColor = Color.FromHex("#34014A"),
                    Duration = TimeSpan.FromSeconds(3),
                    Actions = new List<SnackBarActionOptions> { Action1, },
                };

                await (sender as VisualElement).DisplaySnackBarAsync(options);
            }

            catch (Exception) { }
        }

        /// <summary>
        /// Pulses ImgN18. Its message has the four-line shape of the ImgN12 handler, with a
        /// different fourth line.
        /// </summary>
        private async void ImageButtonPrvS_Clicked(object sender, EventArgs e)
        {
            await ImgN18.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ImgN18.ScaleTo(1, 100, Easing.CubicIn);

            // Together with the ImgN19 handler, this message forms a pair whose third lines match
            // those of the ImgN12 and ImgN13 handlers.
            string MsgX = "عدد الكمات نفس الكلمة الحالية" + Environment.NewLine +
                          " ( " + entPWord.Text + " ) " + Environment.NewLine +
                          "قبل الموضع الحالي" + Environment.NewLine +
                          " من بداية السورة الحالية";

            try
            {
                var Action1 = new SnackBarActionOptions()
                {
                    Action = () =>
                    {
                        return DisplayAlert("إشعار", MsgX, "موافق");
                    },
                    Text = "موافق",
                    ForegroundColor = Color.Red,
                };

                var options = new SnackBarOptions
                {

                    MessageOptions = new MessageOptions
                    {
                        Foreground = Color.White,
                        Padding = 10,
                        Message = MsgX,
                    },

                    BackgroundColor = Color.FromHex("#34014A"),
                    Duration = TimeSpan.FromSeconds(3),
                    Actions = new List<SnackBarActionOptions> { Action1, },
                };

                // Same anchoring and await as the other handlers. Failures are dropped without
                // feedback.
                await (sender as VisualElement).DisplaySnackBarAsync(options);
            }

            catch (Exception) { }
        }

        /// <summary>
        /// First of the six handlers whose message has no entPWord text. It pulses IMGb4wNm, and
        /// its 5-second, differently colored bar marks it apart from the first group.
        /// </summary>
        private async void ImageButtonPPM_Clicked(object sender, EventArgs e)
        {
            await IMGb4wNm.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await IMGb4wNm.ScaleTo(1, 100, Easing.CubicIn);

            // No field is read, so this three-line string is the same on every tap, whatever the
            // entry holds.
            string MsgX = "عدد الكمات بشكل عام" + Environment.NewLine +
                          "قبل الموضع الحالي" + Environment.NewLine +
                          " من بداية المصحف ";

            try
            {
                var Action1 = new SnackBarActionOptions()
                {
                    Action = () =>
                    {
                        // The alert text is the same three-line constant, so reopening it always
                        // shows identical wording.
                        return DisplayAlert("إشعار", MsgX, "موافق");
                    },
                    Text = "موافق",
                    ForegroundColor = Color.Red,
                };

                // Differs from the first group in two values only: the background hex and a
                // Duration of 5 seconds instead of 3.
                var options = new SnackBarOptions
                {

                    MessageOptions = new MessageOptions
                    {
                        Foreground = Color.White,
                        Padding = 10,
                        Message = MsgX,
                    },

                    BackgroundColor = Color.FromHex("#921B06"),
                    Duration = TimeSpan.FromSeconds(5),
                    Actions = new List<SnackBarActionOptions> { Action1, },
                };

                await (sender as VisualElement).DisplaySnackBarAsync(options);
            }

            catch (Exception) { }
        }

        /// <summary>
        /// Pulses IMGafwNm. Its message differs from the IMGb4wNm one only in the second and third
        /// lines.
        /// </summary>
        private async void ImageButtonPNM_Clicked(object sender, EventArgs e)
        {
            await IMGafwNm.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await IMGafwNm.ScaleTo(1, 100, Easing.CubicIn);

            // Three lines joined by two NewLines. The trailing space on the last line carries
            // through to both the bar and the alert.
            string MsgX = "عدد الكمات بشكل عام" + Environment.NewLine +
                          "بعد الموضع الحالي" + Environment.NewLine +
                          " الى نهاية المصحف ";

            try
            {
                var Action1 = new SnackBarActionOptions()
                {
                    Action = () =>
                    {
                        return DisplayAlert("إشعار", MsgX, "موافق");
                    },
                    Text = "موافق",
                    ForegroundColor = Color.Red,
                };

                // Same 5-second bar and color as the IMGb4wNm handler, so the handlers without
                // entry text look identical apart from their wording.
                var options = new SnackBarOptions
                {

                    MessageOptions = new MessageOptions
                    {
                        Foreground = Color.White,
                        Padding = 10,
                        Message = MsgX,
                    },

                    BackgroundColor = Color.FromHex("#921B06"),
                    Duration = TimeSpan.FromSeconds(5),
                    Actions = new List<SnackBarActionOptions> { Action1, },
                };

                await (sender as VisualElement).DisplaySnackBarAsync(options);
            }

            catch (Exception) { }
        }

        /// <summary>
        /// Pulses IMGb4wNs. Its message keeps the second line of the IMGb4wNm handler and changes
        /// only the third.
        /// </summary>
        private async void ImageButtonPPS_Clicked(object sender, EventArgs e)
        {
            await IMGb4wNs.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await IMGb4wNs.ScaleTo(1, 100, Easing.CubicIn);

            // Constant text. Only the final line separates it from the IMGb4wNm message.
            string MsgX = "عدد الكمات بشكل عام" + Environment.NewLine +
                          "قبل الموضع الحالي" + Environment.NewLine +
                          " من بداية السورة ";

            try
            {
                var Action1 = new SnackBarActionOptions()
                {
                    Action = () =>
                    {
                        return DisplayAlert("إشعار", MsgX, "موافق");
                    },
                    Text = "موافق",
                    ForegroundColor = Color.Red,
                };

                var options = new SnackBarOptions
                {

                    MessageOptions = new MessageOptions
                    {
                        Foreground = Color.White,
                        Padding = 10,
                        Message = MsgX,
                    },

                    BackgroundColor = Color.FromHex("#921B06"),
                    Duration = TimeSpan.FromSeconds(5),
                    Actions = new List<SnackBarActionOptions> { Action1, },
                };

                // The bar attaches to the sender, not to IMGb4wNs, so it appears at the tapped
                // control.
                await (sender as VisualElement).DisplaySnackBarAsync(options);
            }

            catch (Exception) { }
        }

        /// <summary>
        /// Pulses IMGafwNs. Its message keeps the second line of the IMGafwNm handler and changes
        /// only the third.
        /// </summary>
        private async void ImageButtonPNS_Clicked(object sender, EventArgs e)
        {
            await IMGafwNs.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await IMGafwNs.ScaleTo(1, 100, Easing.CubicIn);

            // Constant three-line text, shown both in the bar and in the action's alert.
            string MsgX = "عدد الكمات بشكل عام" + Environment.NewLine +
                          "بعد الموضع الحالي" + Environment.NewLine +
                          " الى نهاية السورة ";

            try
            {
                var Action1 = new SnackBarActionOptions()
                {
                    Action = () =>
                    {
                        return DisplayAlert("إشعار", MsgX, "موافق");
                    },
                    Text = "موافق",
                    ForegroundColor = Color.Red,
                };

                var options = new SnackBarOptions
                {

                    MessageOptions = new MessageOptions
                    {
                        Foreground = Color.White,
                        Padding = 10,
                        Message = MsgX,
                    },

                    BackgroundColor = Color.FromHex("#921B06"),
                    Duration = TimeSpan.FromSeconds(5),
                    Actions = new List<SnackBarActionOptions> { Action1, },
                };

                await (sender as VisualElement).DisplaySnackBarAsync(options);
            }

            catch (Exception) { }
        }

        /// <summary>
        /// Pulses ImgB4wNa (the capitalization differs from IMGb4wNm and IMGb4wNs). The message
        /// keeps the same second line as those handlers, with a new third line.
        /// </summary>
        private async void ImageButtonPPA_Clicked(object sender, EventArgs e)
        {
            await ImgB4wNa.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ImgB4wNa.ScaleTo(1, 100, Easing.CubicIn);

            // Constant text, so the snackbar content does not depend on any page state.
            string MsgX = "عدد الكمات بشكل عام" + Environment.NewLine +
                          "قبل الموضع الحالي" + Environment.NewLine +
                          " من بداية الآية ";

            try
            {
                var Action1 = new SnackBarActionOptions()
                {
                    Action = () =>
                    {
                        return DisplayAlert("إشعار", MsgX, "موافق");
                    },
                    Text = "موافق",
                    ForegroundColor = Color.Red,
                };

                var options = new SnackBarOptions
                {

                    MessageOptions = new MessageOptions
                    {
                        Foreground = Color.White,
                        Padding = 10,
                        Message = MsgX,
                    },

                    BackgroundColor = Color.FromHex("#921B06"),
                    Duration = TimeSpan.FromSeconds(5),
                    Actions = new List<SnackBarActionOptions> { Action1, },
                };

                // Awaited like the others. An exception here is swallowed by the empty catch that
                // follows.
                await (sender as VisualElement).DisplaySnackBarAsync(options);
            }

            catch (Exception) { }
        }

        /// <summary>
        /// Last handler. It pulses ImgAfwNa, and its message keeps the second line of the IMGafwNm
        /// and IMGafwNs handlers with a new third line.
        /// </summary>
        private async void ImageButtonPNA_Clicked(object sender, EventArgs e)
        {
            await ImgAfwNa.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ImgAfwNa.ScaleTo(1, 100, Easing.CubicIn);

            // Three constant lines. Only the final line differs from the IMGafwNs message.
            string MsgX = "عدد الكمات بشكل عام" + Environment.NewLine +
                          "بعد الموضع الحالي" + Environment.NewLine +
                          " الى نهاية الآية ";

            try
            {
                var Action1 = new SnackBarActionOptions()
                {
                    Action = () =>
                    {
                        return DisplayAlert("إشعار", MsgX, "موافق");
                    },
                    Text = "موافق",
                    ForegroundColor = Color.Red,
                };

                // Same 5-second duration and background as the other handlers without entry text.
                var options = new SnackBarOptions
                {

                    MessageOptions = new MessageOptions
                    {
                        Foreground = Color.White,
                        Padding = 10,
                        Message = MsgX,
                    },

                    BackgroundColor = Color.FromHex("#921B06"),
                    Duration = TimeSpan.FromSeconds(5),
                    Actions = new List<SnackBarActionOptions> { Action1, },
                };

                // Shows the bar from the sender. The handler ends when this await completes or an
                // exception is caught.
                await (sender as VisualElement).DisplaySnackBarAsync(options);
            }

            catch (Exception) { }
        }
    }
}
