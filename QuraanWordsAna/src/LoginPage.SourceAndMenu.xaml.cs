/*
 * Event handlers for the login page's menu. They animate the tapped button, then open a prayer
 * popup only when there is internet access, open the store link, or confirm before exiting through
 * a platform exit service. They also let the user pick an analysis step from a list, which saves
 * the step to Settings and resets search values. The ShwListWFnd flag is shared: btnAnaStep sets
 * it to show the step list, and picking an item or pressing back clears it.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views.Options;

using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;

using MvvmHelpers;
using MvvmHelpers.Commands;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

using QuraanWordsAna.Models;
using QuraanWordsAna.Views;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.DependencyServices;

namespace QuraanWordsAna.Views
{
    public partial class LoginPage : ContentPage
    {
        [Obsolete]
        private async void PrayerLst_Clicked(object sender, EventArgs e)
        {
            // Each await finishes before the next starts, so the grow, pause and shrink run in
            // order and delay the network check by about 700 ms.
            await PrayerLst.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(500);
            await PrayerLst.ScaleTo(1, 100, Easing.CubicIn);

            // Only full internet access counts; any other access level goes to the alert branch.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                // IsBusy stays true through the short delay and the popup push, and is cleared
                // once the push has completed.
                IsBusy = true;
                
                await Task.Delay(300);

                var popup = new APopupPrayer()
                {
                    Animation = new ScaleAnimation
                    {
                        PositionIn = MoveAnimationOptions.Bottom, 
                        PositionOut = MoveAnimationOptions.Top
                    }
                };

                await PopupNavigation.PushAsync(popup, true);

                IsBusy = false;
            }
            else
            {
                IsBusy = false;

                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
            }
        }

        /// <summary>
        /// Only shows the list; a selection in ItemsListViewWFnd_ItemSelected or the back button
        /// hides it again.
        /// </summary>
        private void btnAnaStep_Clicked(object sender, EventArgs e)
        {
            ShwListWFnd = true;
        }
        [Obsolete]
        void AppStore_Clicked(System.Object sender, System.EventArgs e)
        {
            // StoreAppPkgeNam must be an absolute URI string, otherwise the Uri constructor throws
            // and nothing in this handler catches it.
            Device.OpenUri(new Uri(StoreAppPkgeNam));
        }
        [Obsolete]
        async void ExitPtn_Clicked(System.Object sender, System.EventArgs e)
        {
            await ExitPtn.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await ExitPtn.ScaleTo(1, 100, Easing.CubicIn);

            try
            {
                bool answer = await DisplayAlert("تأكيد", "هل تريد بالتأكيد إغلاق التطبيق..؟", "نعم", "لا");

                if (answer == true)
                {
                    // An exception from resolving or calling the exit service goes to the catch,
                    // which tells the user how to close the app by hand.
                    DependencyService.Get<IExitAppInterface>().Exit();
                }
            }
            catch (Exception)
            {
                await DisplayAlert("خطأ", "لم يتعرف على أمر الخروج في الجهاز الحالي  !!!  يمكنك الخروج عبر لمس رمز القائمة في الجهاز لعرض التطبيقات المفتوحة واختيار الخروج", "موافق");
            }
        }

        void ItemsListViewWFnd_ItemSelected(object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as sp_MobApp_ABC_Get;
            // Clearing SelectedItem at the end of this method can raise the event again with a
            // null item, which stops here.
            if (item == null) return;


            // Convert throws on a non-numeric INTX_A. The step is stored both in page fields and
            // in Settings, so it is still there the next time the page loads.
            AnaStepX = Convert.ToInt32(item.INTX_A);
            Settings.svSYS_CurAnaStep = Convert.ToInt32(item.INTX_A);
            AnaStepXnam = item.STRX_A;
            AnaStepXdtl = item.STRX_H;
            Settings.svSYS_CurAnaStepNam = item.STRX_A;
            Settings.svSYS_CurAnaStepDtL = item.STRX_H;

            lblStepXdtl.Text = Settings.svSYS_CurAnaStepDtL;
            btnAnaStep.Text = Settings.svSYS_CurAnaStepNam;

            Settings.svSYS_CurAnaxOpX = Convert.ToInt32(item.INTX_E);
            Settings.svSYS_CurAnaxOpXAyat = Convert.ToInt16(item.STRX_C);

            // A new step clears the filter, the search numbers and the four FWO/TWO values to
            // zero, so nothing from the last step carries over.
            Settings.svDF_SrchFilNo = 0;
            Settings.svDF_SrchFilNam = "";

            Settings.svSYS_SpSrchNo = 0;
            Settings.svSYS_PubSrchNo = 0;

            Settings.svSYS_FWOxRFGA = 0;
            Settings.svSYS_TWOxRTGA = 0;
            Settings.svSYS_FWOxRFGB = 0;
            Settings.svSYS_TWOxRTGB = 0;

            this.ShwListWFnd = false;
            // Resetting the selection lets the same row be chosen again later.
            this.ItemsListViewWFnd.SelectedItem = null;
        }
        void ShwListWFndback_Clicked(System.Object sender, System.EventArgs e)
        {
            this.ShwListWFnd = false;
        }


        /// <summary>
        /// Shows the current source detail in a five-second snackbar. Its action button repeats the
        /// text in an alert, and any failure is silently swallowed.
        /// </summary>
        async void TouchCommand_XSTRX_N()
        {
            string MsgX = "المصدر الحالي وقاعدة البيانات المستخدمة حاليا في تحليل الإحصاء" +
            Environment.NewLine + " ( " + AnaStepXdtl + " ) ";

            try
            {
                SnackBarActionOptions TouchActionX = new SnackBarActionOptions
                {
                    Action = () => DisplayAlert("تلميح", MsgX, "موافق"),
                    Text = "موافق",
                    ForegroundColor = Color.Red
                };

                var toastOptions = new SnackBarOptions
                {
                    MessageOptions = new MessageOptions
                    {
                        Foreground = Color.Blue,
                        Padding = 10,
                        Message = MsgX
                    },
                    BackgroundColor = Color.FromHex("#FBF5FE"),
                    Duration = TimeSpan.FromSeconds(5),
                    Actions = new[] { TouchActionX }
                };

                await this.DisplaySnackBarAsync(toastOptions);

            }
            catch (Exception)
            {
            }
        }
    }
}
