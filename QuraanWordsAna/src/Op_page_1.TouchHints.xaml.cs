/*
 * Shows short hint messages on this page as snackbars, each with an OK action that repeats the
 * same text in a modal alert. The image-button handlers first pulse their icon (double size,
 * pause, back to normal size, about 300 ms in all) and then build a message, often from the text
 * in entPWord or from the page's counters. The TouchCommand_ methods assign the shared MsgX field
 * and pass it to TouchCommand_MsgX, which shows it anchored to the page. The copy buttons only
 * pick a ShareNotCpy code and then await GetCopyShare, and the picker handler copies the chosen
 * index into an entry before calling SlcLtrSurAyaDo.
 */
using System;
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
        /// Pulses ImgAprv, then shows a fixed hint for three seconds; the OK action opens an alert
        /// with the same text.
        /// </summary>
        async void ImageButtonN12_Clicked(object sender, EventArgs e)
        {
            // Each ScaleTo call runs for 100 ms and is awaited, so the grow, the 100 ms pause and
            // the shrink run one after another before the snackbar appears.
            await ImgAprv.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ImgAprv.ScaleTo(1, 100, Easing.CubicIn);

            String MsgX;
            MsgX = "الكلمات قبل الموضع الحالي حسب التوضيح";
           
            // The snackbar is anchored to the tapped view; any exception while showing it is
            // caught and dropped, so the handler ends without a message.
            try { await (sender as View).DisplaySnackBarAsync(new SnackBarOptions
            { MessageOptions = new MessageOptions
                { Foreground = Color.White,
                    Padding = 10, Message = MsgX},
                BackgroundColor = Color.FromHex("#34014A"),
                Duration = TimeSpan.FromSeconds(3),
                Actions = new[] {new SnackBarActionOptions
                    {
                        // The lambda captures the local MsgX, so the alert shows exactly the text
                        // the snackbar was built with.
                        Action = () => DisplayAlert("إشعار", MsgX, "موافق"),
                        Text = "موافق",
                        ForegroundColor = Color.Red
                    } } });}
            catch (Exception) { }
        }
    /// <summary>
    /// Same steps as ImageButtonN12_Clicked, but it pulses ImgAnxt and shows a different fixed
    /// hint.
    /// </summary>
    async void ImageButtonN13_Clicked(object sender, EventArgs e)
    {
            await ImgAnxt.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ImgAnxt.ScaleTo(1, 100, Easing.CubicIn);

            String MsgX;
            MsgX = "الكلمات بعد الموضع الحالي حسب التوضيح";

            try
            {
                await (sender as View).DisplaySnackBarAsync(new SnackBarOptions
                {
                    MessageOptions = new MessageOptions { Foreground = Color.White, Padding = 10, Message = MsgX },
                    BackgroundColor = Color.FromHex("#34014A"),

                    Duration = TimeSpan.FromSeconds(3),
                    Actions = new[] { new SnackBarActionOptions
                    {
                        Action = () => DisplayAlert("إشعار", MsgX, "موافق"),
                        Text = "موافق",
                        ForegroundColor = Color.Red
                    } }
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Pulses ImgNXN44M14 and shows a three-second hint that names the current word, using the
        /// light blue background shared with ImageButton1stHlf_Clicked.
        /// </summary>
        async void ImageButton2ndHlf_Clicked(object sender, EventArgs e)
        {
            await ImgNXN44M14.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ImgNXN44M14.ScaleTo(1, 100, Easing.CubicIn);
            String MsgX;
            // The word is read from entPWord at tap time and placed on its own line between
            // parentheses, for example a word "x" becomes the middle line " ( x ) ".
            MsgX = "عدد الكمات نفس الكلمة الحالية" + Environment.NewLine + " ( " + entPWord.Text + " ) " + Environment.NewLine + " في النصف الثاني";

            try
            {
                await(sender as View).DisplaySnackBarAsync(new SnackBarOptions
                {
                    MessageOptions = new MessageOptions { Foreground = Color.White, Padding = 10, Message = MsgX },
                    BackgroundColor = Color.FromHex("#7ab7d5"),

                    Duration = TimeSpan.FromSeconds(3),
                    Actions = new[] { new SnackBarActionOptions
                    {
                        Action = () => DisplayAlert("إشعار", MsgX, "موافق"),
                        Text = "موافق",
                        ForegroundColor = Color.Red
                    } }
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Matches ImageButton2ndHlf_Clicked except that it pulses ImgN44 and uses a different
        /// closing line.
        /// </summary>
        async void ImageButton1stHlf_Clicked(object sender, EventArgs e)
        {
            await ImgN44.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ImgN44.ScaleTo(1, 100, Easing.CubicIn);
            String MsgX;
            MsgX = "عدد الكمات نفس الكلمة الحالية" + Environment.NewLine + " ( " + entPWord.Text + " ) " + Environment.NewLine + " في النصف الأول";
            try
            {
                await (sender as View).DisplaySnackBarAsync(new SnackBarOptions
                {
                    MessageOptions = new MessageOptions { Foreground = Color.White, Padding = 10, Message = MsgX },
                    BackgroundColor = Color.FromHex("#7ab7d5"),

                    Duration = TimeSpan.FromSeconds(3),
                    Actions = new[] { new SnackBarActionOptions
                    {
                        Action = () => DisplayAlert("إشعار", MsgX, "موافق"),
                        Text = "موافق",
                        ForegroundColor = Color.Red
                    } }
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Pulses ImgMid and shows a five-second hint with the current word and the two counters
        /// N12 and N13, each on its own line.
        /// </summary>
        async void ImgMid_Clicked(object sender, EventArgs e)
        {
            await ImgMid.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ImgMid.ScaleTo(1, 100, Easing.CubicIn);
            String MsgX;
            // N12 and N13 are read when the button is tapped, so the message shows the values the
            // page holds at that moment.
            MsgX = "تقع الكلمة الحالية في منتصف الكلمات المشابهة للكلمة الحالية" + Environment.NewLine + " ( " + entPWord.Text + " ) " + Environment.NewLine + " قبل الموضع الحالي = " + N12.ToString() + Environment.NewLine + " بعد الموضع الحالي = " + N13.ToString();
            try
            {
                await (sender as View).DisplaySnackBarAsync(new SnackBarOptions
                {
                    MessageOptions = new MessageOptions { Foreground = Color.Blue, Padding = 10, Message = MsgX },
                    BackgroundColor = Color.FromHex("#FBF5FE"),

                    Duration = TimeSpan.FromSeconds(5),
                    Actions = new[] { new SnackBarActionOptions
                    {
                        Action = () => DisplayAlert("إشعار", MsgX, "موافق"),
                        Text = "موافق",
                        ForegroundColor = Color.Red
                    } }
                });
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Shows XSTRX_N inside a fixed explanation, anchored to the page itself rather than to a
        /// sender; unlike the other TouchCommand_ methods it uses a local message and its own
        /// snackbar call.
        /// </summary>
        async void TouchCommand_XSTRX_N()
        {
            String MsgX;
            MsgX = "الكلمات المكونة للآية = الكلمات التي تتكون منها الآية مجمعة بدون تكرار" + Environment.NewLine + " ( " + XSTRX_N + " ) ";
            try
            {
                // The page is a ContentPage and therefore a VisualElement, so the cast always
                // succeeds and the page serves as the snackbar anchor.
                await (this as VisualElement).DisplaySnackBarAsync(new SnackBarOptions
                {
                    MessageOptions = new MessageOptions { Foreground = Color.Blue, Padding = 10, Message = MsgX },
                    BackgroundColor = Color.FromHex("#FBF5FE"),

                    Duration = TimeSpan.FromSeconds(5),
                    Actions = new[] { new SnackBarActionOptions
                    {
                        Action = () => DisplayAlert("تلميح", MsgX, "موافق"),
                        Text = "موافق",
                        ForegroundColor = Color.Red
                    } }
                });
            }
            catch (Exception)
            { }

        }

        /// <summary>
        /// Builds a four-line summary from N27, N37, N42 and N32 in the shared MsgX field and hands
        /// it to TouchCommand_MsgX.
        /// </summary>
        void TouchCommand_ThwrMaCap()
        {
            MsgX = "موقع أو ترتيب الكلمة في الآية حسب  " + Environment.NewLine +
                "أول ظهور = ( " + N27.ToString() + " ) " + Environment.NewLine + " الظهور السابق =  ( " + N37.ToString() + " ) " + Environment.NewLine +
                " الظهور التالي =  ( " + N42.ToString() + " ) " + Environment.NewLine +
                " الظهور الأخير =  ( " + N32.ToString() + " ) "; TouchCommand_MsgX(MsgX);
        }
        /// <summary>
        /// Same layout as TouchCommand_ThwrMaCap, filled from N26, N36, N41 and N31.
        /// </summary>
        void TouchCommand_ThwrMsCap()
        {
            MsgX = "موقع أو ترتيب الكلمة في السورة حسب  " + Environment.NewLine +
                "أول ظهور =  ( " + N26.ToString() + " )" + Environment.NewLine + " الظهور السابق = ( " + N36.ToString() + " )" + Environment.NewLine +
                " الظهور التالي = ( " + N41.ToString() + " )" + Environment.NewLine + " الظهور الأخير =  ( " + N31.ToString() + " )"; TouchCommand_MsgX(MsgX);
        }
        /// <summary>
        /// Same layout, with the middle two values taken from XINTX_F and XINTX_H between N21 and
        /// N22.
        /// </summary>
        void TouchCommand_ThwrMmCap()
        {
            MsgX = "موقع أو ترتيب الكلمة في المصحف حسب  " + Environment.NewLine +
                "أول ظهور = ( " + N21.ToString() + " ) " + Environment.NewLine + " الظهور السابق =  ( " + XINTX_F.ToString() + " ) " + Environment.NewLine +
                " الظهور التالي =  ( " + XINTX_H.ToString() + " ) " + Environment.NewLine +
                " الظهور الأخير =  ( " + N22.ToString() + " ) ";
            // MsgX has to be assigned before this call, because TouchCommand_MsgX reads the field
            // for the snackbar text.
            TouchCommand_MsgX(MsgX);
        }
        /// <summary>
        /// Same four-line layout filled from N24, N34, N39 and N29.
        /// </summary>
        void TouchCommand_ThwrSoraCap()
        {
            MsgX = "السورة التي ظهرت فيها الكلمة حسب موقع الظهور  " +
                Environment.NewLine +
                "أول ظهور = ( " + N24.ToString() + " ) " + Environment.NewLine + " الظهور السابق =  ( " + N34.ToString() + " ) " + Environment.NewLine +
                " الظهور التالي =  ( " + N39.ToString() + " ) " + Environment.NewLine +
                " الظهور الأخير =  ( " + N29.ToString() + " ) ";
            TouchCommand_MsgX(MsgX);
        }
        /// <summary>
        /// Pairs each value with a second one on the same line: N24 with N25, N34 with N35, N39
        /// with N40 and N29 with N30.
        /// </summary>
        void TouchCommand_ThwrAyaCap()
        {
            MsgX = "الأيات التي ظهرت فيها الكلمة حسب موقع الظهور  " +
                                Environment.NewLine +
                "أول ظهور = سورة : ( " + N24.ToString() + " ) - اية : ( " + N25.ToString() + " )" + Environment.NewLine + " الظهور السابق = سورة  ( " + N34.ToString() + " ) - اية : ( " + N35.ToString() + " )" + Environment.NewLine +
                " الظهور التالي = سورة ( " + N39.ToString() + " ) - اية : ( " + N40.ToString() + " )" + Environment.NewLine +
                " الظهور الأخير =  ( " + N29.ToString() + " ) - اية : ( " + N30.ToString() + " )";
            TouchCommand_MsgX(MsgX);
        }
        /// <summary>
        /// Shows a fixed multi-line explanation with no page values in it.
        /// </summary>
        void TouchCommand_ThwrCap()
        {
            MsgX = "بيان موقع الظهور للكلمة المطابقة للكلمة الحالية " +
                Environment.NewLine +
                "مع ملاحظة ظهور أو اختفاء بعض المواضع حسب الكلمة" + Environment.NewLine +
                " فقد يكون لبعض الكلمات ظهور سابق اضافة الى أول ظهور  " + Environment.NewLine +
                " وبعظها ظهور أول وظهور أخير أو ظهور وحيد " + Environment.NewLine +
                " وفي بعض الكلمات قد يظهر موضع = ( وسط ) = وهذا يعني تساوي كلمات قبل وبعد الموضع الحالي ";
            TouchCommand_MsgX(MsgX);
        }
        /// <summary>
        /// Same four-line layout filled from N28, XINTX_G, XINTX_I and N33.
        /// </summary>
        void TouchCommand_ThwrFaselCap()
        {
            MsgX = "فارق عدد الكلمات مابين الموضع الحالي للكمة و  " +
                Environment.NewLine +
                " أول ظهور  = ( " + N28.ToString() + " ) " + Environment.NewLine + " الظهور السابق =  ( " + XINTX_G.ToString() + " ) " + Environment.NewLine +
                " الظهور التالي =  ( " + XINTX_I.ToString() + " ) " + Environment.NewLine +
                " الظهور الأخير =  ( " + N33.ToString() + " ) ";
            TouchCommand_MsgX(MsgX);
        }

        /// <summary>
        /// Combines the strings XSTRX_M and XSTRX_N into one message; they are concatenated as they
        /// are, with no formatting.
        /// </summary>
        void TouchCommand_KlmatAya()
        {
            MsgX = "عدد كلمات الاية" + Environment.NewLine +
                " بشكل عام =  ( " + XSTRX_M + " ) " + Environment.NewLine +
                " الكلمات المكونة =  ( " + XSTRX_N + " ) " + Environment.NewLine +
                " المكونة = بدون تكرار";
            TouchCommand_MsgX(MsgX);
        }
        /// <summary>
        /// Same layout as TouchCommand_KlmatAya, built from XSTRX_I and XSTRX_J.
        /// </summary>
        void TouchCommand_AhrfAya()
        {
            MsgX = "عدد احرف الاية" + Environment.NewLine +
                " بشكل عام =  ( " + XSTRX_I + " ) " + Environment.NewLine +
                " الأحرف المكونة =  ( " + XSTRX_J + " ) " + Environment.NewLine +
                " المكونة = بدون تكرار";
            TouchCommand_MsgX(MsgX);

        }
        /// <summary>
        /// Shows CurWOxR and CurWOxRUpDn, the second one on a separate line after the first.
        /// </summary>
        void TouchCommand_MM()
        {
            MsgX = "موقع أو ترتيب الكلمة الحالية في المصحف" + Environment.NewLine + "  =  ( " + CurWOxR.ToString() + " ) = " + Environment.NewLine +
             " الترتيب تنازلي من نهاية المصحف =  ( " + CurWOxRUpDn.ToString() + " ) ";
            TouchCommand_MsgX(MsgX);
        }
        /// <summary>
        /// Takes the first value from XINTX_E and the second from the text already shown in
        /// SuraCURUpDn, so the message matches that label.
        /// </summary>
        void TouchCommand_MS()
        {
            MsgX = "موقع أو ترتيب الكلمة الحالية في السورة" + Environment.NewLine +
                "  =  ( " + XINTX_E.ToString() + " ) = " + Environment.NewLine +
                " الترتيب تنازلي من نهاية السورة =  ( " + SuraCURUpDn.Text + " ) ";
            TouchCommand_MsgX(MsgX);
        }
        /// <summary>
        /// Same pattern as TouchCommand_MS, using XINTX_D and the text of AyaRCURUpDn.
        /// </summary>
        void TouchCommand_MA()
        {
            MsgX = "موقع أو ترتيب الكلمة الحالية في الآية" + Environment.NewLine +
                "  =  ( " + XINTX_D.ToString() + " ) = " + Environment.NewLine + " الترتيب تنازلي من نهاية الآية =  ( " + AyaRCURUpDn.Text + " ) ";
            TouchCommand_MsgX(MsgX);
        }
        /// <summary>
        /// Lists the strings XSTRX_P, XSTRX_Q and XSTRX_O, one per line.
        /// </summary>
        void TouchCommand_CNTxPer()
        {
            MsgX = "نسبة أو معدل تكرار الكلمة الحالية حسب " + Environment.NewLine + " المصحف =  ( " + XSTRX_P + " ) = "
                + Environment.NewLine + " المصحف باستثناء السورة الحالية =  ( " + XSTRX_Q + " ) " + Environment.NewLine +
                "  السورة الحالية =  ( " + XSTRX_O + " ) ";
            TouchCommand_MsgX(MsgX);
        }
        /// <summary>
        /// Uses the same three counters, NXN14, NXN17 and NXN20, as TouchCommand_CNTxTot; only the
        /// heading line differs.
        /// </summary>
        void TouchCommand_CNTxCap()
        {
            MsgX = "بيان تكرار الكلمة مفصلة حسب  " + Environment.NewLine + " المصحف كاملا =  ( " + NXN14.ToString() + " ) = "
                + Environment.NewLine + " المصحف باستثناء السورة الحالية =  ( " + NXN17.ToString() + " ) " + Environment.NewLine +
                "  السورة الحالية =  ( " + NXN20.ToString() + " ) ";
            TouchCommand_MsgX(MsgX);
        }
        /// <summary>
        /// Shows N12, N15 and N18, one per line.
        /// </summary>
        void TouchCommand_CNTxPrv()
        {
            MsgX = "عدد مرات تكرار الكلمة قبل الموضع الحالي مفصلة حسب  " + Environment.NewLine + " المصحف كاملا =  ( " + N12.ToString() + " ) = "
                + Environment.NewLine + " المصحف باستثناء السورة الحالية =  ( " + N15.ToString() + " ) " + Environment.NewLine +
                "  السورة الحالية =  ( " + N18.ToString() + " ) ";
            TouchCommand_MsgX(MsgX);
        }
        void TouchCommand_CNTxTot()
        {
            MsgX = "بيان اجمالي الكلمة الحالية حسب  " + Environment.NewLine + " المصحف كاملا =  ( " + NXN14.ToString() + " ) = "
                + Environment.NewLine + " المصحف باستثناء السورة الحالية =  ( " + NXN17.ToString() + " ) " + Environment.NewLine +
                "  السورة الحالية =  ( " + NXN20.ToString() + " ) ";
            TouchCommand_MsgX(MsgX);
        }
        /// <summary>
        /// Mirrors TouchCommand_CNTxPrv with N13, N16 and N19.
        /// </summary>
        void TouchCommand_CNTxNxt()
        {
            MsgX = "عدد مرات تكرار الكلمة بعد الموضع الحالي مفصلة حسب  " + Environment.NewLine + " المصحف كاملا =  ( " + N13.ToString() + " ) = "
                + Environment.NewLine + " المصحف باستثناء السورة الحالية =  ( " + N16.ToString() + " ) " + Environment.NewLine +
                "  السورة الحالية =  ( " + N19.ToString() + " ) ";
            TouchCommand_MsgX(MsgX);
        }

        /// <summary>
        /// Shows a five-second snackbar on the page whose OK action opens an alert with XMsG.
        /// </summary>
        async void TouchCommand_MsgX(String XMsG)
        {
            try
            {
                // The snackbar text comes from the MsgX field while the alert uses the XMsG
                // parameter; every caller here passes MsgX right after assigning it, so both show
                // the same text.
                await (this as VisualElement).DisplaySnackBarAsync(new SnackBarOptions
                {
                    MessageOptions = new MessageOptions { Foreground = Color.Blue, Padding = 10, Message = MsgX },
                    BackgroundColor = Color.FromHex("#FBF5FE"),

                    Duration = TimeSpan.FromSeconds(5),
                    Actions = new[] { new SnackBarActionOptions
                    {
                        // The parameter is captured, so reassigning MsgX later does not change
                        // what this alert shows.
                        Action = () => DisplayAlert("تلميح", XMsG, "موافق"),
                        Text = "موافق",
                        BackgroundColor = Color.White,
                        ForegroundColor = Color.Red
                    } }
                });
            }
            catch (Exception ePz)
            { await DisplayAlert("err", "  snk " + ePz, "ok"); }
        }

        /// <summary>
        /// Pulses the button, then sets ShareNotCpy to 2 when ShwLtrVSura is true and to 5
        /// otherwise, before awaiting GetCopyShare.
        /// </summary>
        async void btnCpySuraLtrSx_Clicked(object sender, EventArgs e)
        {
            await btnCpySuraLtrSx.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await btnCpySuraLtrSx.ScaleTo(1, 100, Easing.CubicIn);
            if (ShwLtrVSura)
            { ShareNotCpy = 2; }
            else { ShareNotCpy = 5; }
            // ShareNotCpy is assigned before this await, so GetCopyShare starts with the value
            // chosen just above.
            await GetCopyShare();
        }
        /// <summary>
        /// Same steps as btnCpySuraLtrSx_Clicked, but ShareNotCpy is always 3.
        /// </summary>
        async void btnCpyFrmWSura_Clicked(object sender, EventArgs e)
        {
            await btnCpyFrmWSura.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await btnCpyFrmWSura.ScaleTo(1, 100, Easing.CubicIn);
            ShareNotCpy = 3;
            await GetCopyShare();
        }
        /// <summary>
        /// Same steps again, with ShareNotCpy fixed at 4.
        /// </summary>
        async void btnCpyWTextSrch_Clicked(object sender, EventArgs e)
        {
            await btnCpyWTextSrch.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await btnCpyWTextSrch.ScaleTo(1, 100, Easing.CubicIn);
            ShareNotCpy = 4;
            await GetCopyShare();
        }
        
        /// <summary>
        /// Gives focus to the SlcLtrSurAya picker so that its selection list opens.
        /// </summary>
        void btnLtrSurAya_Clicked(object sender, EventArgs e)
        {SlcLtrSurAya.Focus(); }
        /// <summary>
        /// Acts only while ShwLtrV is true; otherwise a selection change is ignored.
        /// </summary>
        void SlcLtrSurAya_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ShwLtrV) { 
            // The picker's SelectedIndex is written as text, so a cleared picker gives "-1"; the
            // entry is filled before SlcLtrSurAyaDo runs, so that method sees the new value.
            EntslcSlcLtrSurAya.Text = SlcLtrSurAya.SelectedIndex.ToString(); SlcLtrSurAyaDo(); }
        }
    }
}
