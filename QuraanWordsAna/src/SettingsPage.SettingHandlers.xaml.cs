/*
 * Event handlers and bindable properties for the settings screen. Most handlers read a control,
 * write the value into the app's persisted Settings, and then copy it into a page property whose
 * setter raises PropertyChanged so bound views refresh. Network actions check Connectivity first,
 * raise IsBusy around the HTTP call to the backend, and report the result with alerts. The two
 * font-degree editors share one path: buttons or the entry change the value, DeviceUsrDegV or
 * DeviceUsrDegH parses and stores it, and TurnDeviceToActiValue asks the user to rotate the
 * device. Most button handlers play a short scale-up and scale-down animation before acting, and
 * many swallow exceptions so a failure ends the handler silently.
 */
using Plugin.Settings;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views.Options;
using System.Net.Http;

namespace QuraanWordsAna.Views
{
    public partial class SettingsPage : ContentPage
    {
        #region "San:Prop MVM"
        /// <summary>
        /// Each setter below assigns its backing field and raises PropertyChanged with the
        /// property's name. There is no equality check, so every assignment notifies bound views
        /// even when the value is unchanged.
        /// </summary>
        public string PrayerCountry
        {
            get { return prayerCountry; }
            set
            {
                prayerCountry = value;
                OnPropertyChanged("PrayerCountry");
            }
        }
        public string StoreAppPkgeNam
        {
            get { return sPkgeNam; }
            set
            {
                sPkgeNam = value;
                OnPropertyChanged("StoreAppPkgeNam");
            }
        }
        public string AppPkgeNam
        {
            get { return appPkgeNam; }
            set
            {
                appPkgeNam = value;
                OnPropertyChanged("AppPkgeNam");
            }
        }
        public string DesctopLinkWin
        {
            get { return _desctopLinkWin; }
            set
            {
                _desctopLinkWin = value;
                OnPropertyChanged("DesctopLinkWin");
            }
        }
        public string DesctopLinkMac
        {
            get { return _desctopLinkMac; }
            set
            {
                _desctopLinkMac = value;
                OnPropertyChanged("DesctopLinkMac");
            }
        }
        public string PgShwNam
        {
            get { return _pgShwNam; }
            set
            {
                _pgShwNam = value;
                OnPropertyChanged("PgShwNam");
            }
        }

        /// <summary>
        /// PgInfo_Clicked and X54X also set this back to false in their catch blocks, so a failed
        /// request there does not leave it set.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        /// <summary>
        /// Follows the same pattern as the properties above. The name string passed to
        /// OnPropertyChanged must match the property name for bindings to update.
        /// </summary>
        public int Op43vs1op0vt1
        {
            get { return _op43vs1op0vt1; }
            set
            {
                _op43vs1op0vt1 = value;
                OnPropertyChanged("Op43vs1op0vt1");
            }
        }
        #endregion


        /// <summary>
        /// Callers don't await this method. It shows a 2-second snackbar asking the user to rotate
        /// the phone so the new value takes effect, and its OK action opens an alert with the same
        /// text. A failure to show it is ignored.
        /// </summary>
        private async void TurnDeviceToActiValue()
        {
            string MsgX = "أدر الهاتف لتفعيل القيمة الجديدة" + Environment.NewLine;
            try
            {

                #region "to7:Snackbar"
                var action = new SnackBarActionOptions
                {
                    Action = () => DisplayAlert("تلميح", MsgX, "موافق"),
                    Text = "موافق",
                    ForegroundColor = Color.Red,
                };
                var options = new SnackBarOptions
                {
                    MessageOptions = new MessageOptions
                    {
                        Foreground = Color.Blue,
                        Padding = 10,
                        Message = MsgX,
                    },
                    BackgroundColor = Color.FromHex("#FBF5FE"),
                    Duration = TimeSpan.FromSeconds(2),
                    Actions = new[] { action },
                };
                await this.DisplaySnackBarAsync(options);
                #endregion


            }
            catch (Exception) { }
        }
        #region "X:Page"
        /// <summary>
        /// Fades lblConnct out (opacity 0 over 250 ms) when internet access returns and fades it
        /// back in when access is lost, so the label shows while offline. The empty continuations
        /// do nothing.
        /// </summary>
        private async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            try
            {
                if (e.NetworkAccess == NetworkAccess.Internet)
                {
                    await lblConnct.FadeTo(0, 250).ContinueWith(result =>
                    {

                    });
                }
                else
                {
                    await lblConnct.FadeTo(1, 250).ContinueWith(result =>
                    {

                    });
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Plays only when UsrAllowAnimiBegin is true. Each await finishes before the next starts:
        /// the caption grows to twice its size in 50 ms, returns in 30 ms and rotates to 360
        /// degrees in 200 ms. Only then does the detail view pulse over 200 ms.
        /// </summary>
        private async void AnimiStartX()
        {
            try
            {
                if (UsrAllowAnimiBegin == true)
                {
                    await Animi_lblCap.ScaleTo(2, 50, Easing.SinInOut);
                    await Animi_lblCap.ScaleTo(1, 30, Easing.SinInOut);
                    await Animi_lblCap.RotateTo(360, 200, Easing.SinInOut);

                    await Animi_dtl.ScaleTo(2, 100, Easing.SinInOut);
                    await Animi_dtl.ScaleTo(1, 100, Easing.SinInOut);

                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Fills the theme picker's source with two entries, day and night. ReDflt_Clicked finds
        /// the day entry by its CIx value "Light".
        /// </summary>
        void LoadThemes()
        {
            Themex = new ObservableCollection<Theme>()
            {
                new Theme("نهار", "Light"),
                new Theme("ليل", "Dark")
            };
        }
        [Obsolete]
        private void slcTheme_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen Theme's CIx is both saved in svDF_Theme and passed to ThemeManager, so
            // the stored key and the applied theme match.
            var indexX = (slcTheme.ItemsSource[slcTheme.SelectedIndex] as Theme).CIx.ToString();
            QuraanWordsAna.Helpers.Settings.svDF_Theme = indexX;
            ThemeManager.ChangeTheme(indexX);
        }
        private async void PgInfo_Clicked(object sender, EventArgs e)
        {
            await PgInfo.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await PgInfo.ScaleTo(1, 100, Easing.CubicIn);
            try
            {
                IsBusy = true;
                // Fetches the guide text from a backend path built from GuideSys and this page's
                // name, and stores it in svDF_AppUseGuideStreem before AAPageInfo is pushed. If
                // the request throws, the catch resets IsBusy and no page opens.
                QuraanWordsAna.Helpers.Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAppUseGuide/" + App.GuideSys + "/" + PGnAM);
                IsBusy = false;
                await Navigation.PushModalAsync(new AAPageInfo(PGnAM, "إعدادات التطبيق"));
            }
            catch (Exception)
            {
                IsBusy = false;
            }
        }


        private async void DelTmp_Clicked(object sender, EventArgs e)
        {
            // The offline copy in svDF_AppUsrOpSStreem is cleared by setting it to null, and only
            // after the user confirms. Choosing No leaves it untouched.
            if (await DisplayAlert("تحذير", "سيتم حذف البيانات التي تم تنزيلها من السيرفر والتي تمكنك من التصفح في عدم وجود الانترنت ... هل تريد بالتاكيد حذف كل البيانات المنزلة ", "نعم", "لا"))
            {
                QuraanWordsAna.Helpers.Settings.svDF_AppUsrOpSStreem = null;
                await DisplayAlert("إشعار", " تم حذف البيانات المؤقتة ... ", "موافق");
            }
        }


        #region "Prayer Setting"
        [Obsolete]
        private async void PrayerLst_Clicked(object sender, EventArgs e)
        {
            try
            {
                await PrayerLst.ScaleTo(2, 100, Easing.CubicInOut);
                await Task.Delay(500);
                await PrayerLst.ScaleTo(1, 100, Easing.CubicIn);

                // The prayer popup opens only with internet access; it slides in from the bottom
                // and out through the top. Without access, an alert is shown instead.
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    IsBusy = true;
                    await Task.Delay(300);
                    APopupPrayer _POPupPrayer = new APopupPrayer
                    {
                        Animation = new ScaleAnimation
                        {
                            PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Bottom,
                            PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Top
                        }
                    };
                    await PopupNavigation.PushAsync(_POPupPrayer, true);
                    IsBusy = false;
                }
                else
                {
                    IsBusy = false;
                    await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
                }
            }
            catch (Exception) { }
        }
        #endregion

        #region "Prayer WEB API"
        private async void btnPrayerAPIsrs_Clicked(object sender, EventArgs e)
        {
            // Opens the address held in App.PrayerWAPI in the platform's preferred browser.
            await Browser.OpenAsync(App.PrayerWAPI, BrowserLaunchMode.SystemPreferred);
        }
        #endregion
        private void entPrayerMethod_Completed(object sender, EventArgs e)
        {
            // The text is parsed twice, once for the stored setting and once for the bound
            // property, so both always get the same integer. A null text gives 0, while empty or
            // non-numeric text is ignored.
            try
            {
                QuraanWordsAna.Helpers.Settings.svSYS_PrayerMethod = System.Convert.ToInt32(entPrayerMethod.Text);
                PrayerMethod = System.Convert.ToInt32(entPrayerMethod.Text);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException) { }
        }
        private void entPrayerCity_Completed(object sender, EventArgs e)
        {
            // The city is stored as typed, then the property is read back from the setting so the
            // page shows exactly what was saved.
            QuraanWordsAna.Helpers.Settings.svSYS_PrayerCity = entPrayerCity.Text;
            PrayerCity = QuraanWordsAna.Helpers.Settings.svSYS_PrayerCity;
        }
        private void entPrayerCountry_Completed(object sender, EventArgs e)
        {
            // Same store-then-read-back order as the city, for the country code.
            QuraanWordsAna.Helpers.Settings.svSYS_PrayerCountry = entPrayerCountry.Text;
            PrayerCountry = QuraanWordsAna.Helpers.Settings.svSYS_PrayerCountry; ;
        }
        #region "Hijri Days"
        private void entHjryAddMin_Completed(object sender, EventArgs e)
        {
            // The Hijri adjustment is saved as raw text with no number check, unlike the prayer
            // method.
            QuraanWordsAna.Helpers.Settings.svSYS_HjryAddMin = entHjryAddMin.Text;
            HjryAddMin = entHjryAddMin.Text;
        }
        #endregion

        private async void ImageButton_Clicked(object sender, EventArgs e)
        {
            await arr2back.ScaleTo(2, 50, Easing.SpringOut);
            await Task.Delay(100);
            await arr2back.ScaleTo(1, 50, Easing.SpringIn);

            try
            {
                // Any exception from popping the modal stack is ignored, after the press animation
                // has already played.
                await Navigation.PopModalAsync();
            }
            catch (Exception) { }
        }

        #region "Disc Link"
        private void ReDflt_Clicked(object sender, EventArgs e)
        {
            // Each setting this page edits goes back to the default its Settings property
            // declares, through the same controls and handlers the user would use. The theme
            // picker's handler saves and applies the theme; the switches are saved when the page
            // closes, as any change made on this screen is.
            slcTheme.SelectedItem = Themex.FirstOrDefault(x => x.CIx == "Light");
            NoAnimi.IsToggled = true; ChkKeepScreenOn.IsToggled = false; SWShwCpyB4Cpy.IsToggled = false;
            SWSPkrInfoShw.IsToggled = true; SWDrewShowPath.IsToggled = false;
            // Zeroes the property first. DeviceUsrDegV then saves the value parsed from the
            // entry's text and shows the rotate-device snackbar.
            DeviceUsrFntSzDegAdd = 0; this.DeviceUsrDegV();
            DeviceUsrFntSzDegAddLndW = 0; this.DeviceUsrDegH();
            // Each entry's text is set before its Completed handler is called, because those
            // handlers read the value from the control and ignore sender and e.
            entPrayerMethod.Text = "3"; entPrayerMethod_Completed(sender, e);
            entPrayerCity.Text = "sanaa"; entPrayerCity_Completed(sender, e);
            entPrayerCountry.Text = "ye"; entPrayerCountry_Completed(sender, e);
            entHjryAddMin.Text = "0"; entHjryAddMin_Completed(sender, e);
        }
        private async void btnDscLinkWin_Clicked(object sender, EventArgs e)
        {
            await btnDscLinkWin.ScaleTo(2, 50, Easing.SpringOut);
            await Task.Delay(150);
            await btnDscLinkWin.ScaleTo(1, 50, Easing.SpringIn);
            try
            {
                #region "to7:openbrowser"
                // Opens the Windows download address in the preferred browser. Any exception from
                // the launch is swallowed.
                await Browser.OpenAsync(DesctopLinkWin, BrowserLaunchMode.SystemPreferred);
                #endregion
            }
            catch (Exception) { }
        }
        private async void btnDscLinkMac_Clicked(object sender, EventArgs e)
        {
            await btnDscLinkMac.ScaleTo(2, 50, Easing.SpringOut);
            await Task.Delay(150);
            await btnDscLinkMac.ScaleTo(1, 50, Easing.SpringIn);
            try
            {
                #region "to7:openbrowser"
                // Same as the Windows link, using DesctopLinkMac.
                await Browser.OpenAsync(DesctopLinkMac, BrowserLaunchMode.SystemPreferred);
                #endregion
            }
            catch (Exception) { }
        }

        #endregion

        #region "a:Edit U i1x x54x Name"
        async void X54X()
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                // Both an empty and a null name are rejected before any request is made. Focus
                // returns to the entry so the user can type one.
                if (EntUserName.Text == "" || EntUserName.Text == null)
                {
                    await DisplayAlert("خطأ", "لم تقم بتحديد الاسم", "موافق");
                    EntUserName.Focus();
                }
                else
                {
                    try
                    {
                        IsBusy = true;
                        // Operation code 54 is sent in the path right after App.SchoXno. intA
                        // carries the stored page-user value converted to an integer. The
                        // remaining int, str and dat fields go out with whatever values the page
                        // currently holds.
                        xOpX = 54;
                        intA = System.Convert.ToInt32(Helpers.Settings.svSYSpub_PubPageUser);
                        strA = Uri.EscapeDataString(EntUserName.Text);
                        // Every field becomes one path segment in a fixed order, so the server
                        // reads each value by its position. The user's name is escaped, so it stays
                        // one segment whatever it holds.
                        string sUrl = App.AzureBackendUrl + "/api/SpQuraanABCSET/" + App.SchoXno + "/" + xOpX + "/"
                            + anaStep + "/" + intA + "/" + intB + "/" + intC + "/" + intD + "/" + intE + "/" + intF + "/" + intG + "/"
                            + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + strF + "/" + strG + "/" + strNotX + "/"
                            + datA + "/" + datB;
                        IsBusy = true;
                        string returnValue = await httpClient.GetStringAsync(sUrl);
                        IsBusy = false;
                        // The server's reply is parsed as an integer. A value above zero reports
                        // success, and zero or less reports "not saved". A non-numeric reply or an
                        // HTTP failure lands in the catch, which shows the longer error alert.
                        if (Convert.ToInt32(returnValue) > 0)
                        {
                            await DisplayAlert("إشعار", "تم الحفظ", "موافق");
                        }
                        else
                        {
                            await DisplayAlert("إشعار", "لم يتم الحفظ ", "موافق");
                        }
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                        await DisplayAlert("خطأ", "لم يتم الحفظ ... ربما أنك أدخلت رموز وعلامات لايقبلها السيرفر .. أو حاول مرة أخرى فربما أن الاتصال لم يتم  ", "موافق");
                    }
                }
            }
            else
            {
                await DisplayAlert("خطأ", "لايتوفر اتصال بالانترنت", "موافق");
            }
        }
        private void EntUserName_Completed(object sender, EventArgs e)
        {
            X54X();
        }

        [Obsolete]
        private void EntUserName_Unfocused(object sender, FocusEventArgs e)
        {
            // On iOS, losing focus also runs the save, in addition to the Completed event.
            if (Device.OS == TargetPlatform.iOS)
            {
                X54X();
            }
        }

        #endregion

        #region "o:Info By Youtube"
        private async void BtnInfoPDF_Clicked(object sender, EventArgs e)
        {
            await BtnInfoPDF.ScaleTo(2, 50, Easing.SpringOut);
            await Task.Delay(150);
            await BtnInfoPDF.ScaleTo(1, 50, Easing.SpringIn);
            try
            {
                #region "to7:openbrowser"
                // Opens the address in AppInfoPDF. Any launch failure is ignored.
                await Browser.OpenAsync(AppInfoPDF, BrowserLaunchMode.SystemPreferred);
                #endregion
            }
            catch (Exception) { }
        }

        private async void BtnInfoYTub_Clicked(object sender, EventArgs e)
        {
            await BtnInfoYTub.ScaleTo(2, 50, Easing.SpringOut);
            await Task.Delay(150);
            await BtnInfoYTub.ScaleTo(1, 50, Easing.SpringIn);
            try
            {
                #region "to7:openbrowser"
                // Opens the video address in VideoLnkDesc. Any launch failure is ignored.
                await Browser.OpenAsync(VideoLnkDesc, BrowserLaunchMode.SystemPreferred);
                #endregion
            }
            catch (Exception) { }
        }
        #endregion

        #region "o:Animi Property"
        private void NoAnimi_Toggled(object sender, ToggledEventArgs e)
        {
            // The animation plays only when the switch turns on; turning it off does nothing here.
            if (NoAnimi.IsToggled == true) { AnimiStartX(); }
        }
        #endregion

        #region "Deg Psition"
        void DeviceUsrDegV()
        {
            // An emptied entry is reset to "0" before parsing. ToInt16 accepts -32768 to 32767,
            // and non-numeric or out-of-range text returns early, so nothing is saved and no
            // snackbar shows. For "5", the setting becomes 5, the property is reread from it, and
            // the snackbar asks for a rotation.
            if (EntDeviceUsrFntSzDegAdd.Text == "") { EntDeviceUsrFntSzDegAdd.Text = "0"; }

            try
            {
                QuraanWordsAna.Helpers.Settings.svSYS_DeviceUsrFntSzDegAdd = System.Convert.ToInt16(EntDeviceUsrFntSzDegAdd.Text);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException) { return; }
            DeviceUsrFntSzDegAdd = QuraanWordsAna.Helpers.Settings.svSYS_DeviceUsrFntSzDegAdd;
            this.TurnDeviceToActiValue();
        }

        private void EntDeviceUsrFntSzDegAdd_Completed(object sender, EventArgs e)
        {
            this.DeviceUsrDegV();
        }

        [Obsolete]
        private void EntDeviceUsrFntSzDegAdd_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                // On iOS, leaving the entry saves the value just as the Completed event does.
                this.DeviceUsrDegV();
            }
        }
        private async void ImgSigAdd_Clicked(object sender, EventArgs e)
        {
            await ImgSigAdd.ScaleTo(2, 50, Easing.CubicInOut);
            await Task.Delay(50);
            await ImgSigAdd.ScaleTo(1, 50, Easing.CubicIn);
            // The property is incremented, but DeviceUsrDegV saves the number parsed from the
            // entry's text. The stored value follows the click only when the entry displays this
            // property.
            DeviceUsrFntSzDegAdd++;
            this.DeviceUsrDegV();
        }

        private async void ImgSigDisc_Clicked(object sender, EventArgs e)
        {
            await ImgSigDisc.ScaleTo(2, 50, Easing.CubicInOut);
            await Task.Delay(50);
            await ImgSigDisc.ScaleTo(1, 50, Easing.CubicIn);
            // Same as the add button, moving the value down by one before DeviceUsrDegV reads the
            // entry.
            DeviceUsrFntSzDegAdd--;
            this.DeviceUsrDegV();
        }

        #endregion

        #region "Deg Psition Landscap Width"
        void DeviceUsrDegH()
        {
            // Same flow as DeviceUsrDegV, for the landscape-width value. Empty text becomes "0",
            // and invalid or out-of-range text stops before saving. A valid number is stored,
            // copied into DeviceUsrFntSzDegAddLndW and followed by the snackbar.
            if (EntDeviceUsrFntSzDegAddLndW.Text == "") { EntDeviceUsrFntSzDegAddLndW.Text = "0"; }

            try
            {
                QuraanWordsAna.Helpers.Settings.svSYS_DeviceUsrFntSzDegAddLndW = System.Convert.ToInt16(EntDeviceUsrFntSzDegAddLndW.Text);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException) { return; }
            DeviceUsrFntSzDegAddLndW = QuraanWordsAna.Helpers.Settings.svSYS_DeviceUsrFntSzDegAddLndW;
            this.TurnDeviceToActiValue();
        }

        [Obsolete]
        private void EntDeviceUsrFntSzDegAddLndW_Unfocused(object sender, FocusEventArgs e)
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                this.DeviceUsrDegH();
            }
        }

        private void EntDeviceUsrFntSzDegAddLndW_Completed(object sender, EventArgs e)
        {
            this.DeviceUsrDegH();
        }

        private async void ImgSigAddLndW_Clicked(object sender, EventArgs e)
        {
            await ImgSigAddLndW.ScaleTo(2, 50, Easing.CubicInOut);
            await Task.Delay(50);
            await ImgSigAddLndW.ScaleTo(1, 50, Easing.CubicIn);
            // As in the portrait handlers, the saved number comes from
            // EntDeviceUsrFntSzDegAddLndW's text, not from this property.
            DeviceUsrFntSzDegAddLndW++;
            this.DeviceUsrDegH();
        }

        private async void ImgSigDiscLndW_Clicked(object sender, EventArgs e)
        {
            await ImgSigDiscLndW.ScaleTo(2, 50, Easing.CubicInOut);
            await Task.Delay(50);
            await ImgSigDiscLndW.ScaleTo(1, 50, Easing.CubicIn);
            DeviceUsrFntSzDegAddLndW--;
            this.DeviceUsrDegH();
        }

        #endregion
        #endregion

        private void SWDrewShowPath_Toggled(object sender, ToggledEventArgs e)
        {
            // Saved as soon as the switch changes, then DrewShowPath is reread from the setting so
            // both hold the same value.
            QuraanWordsAna.Helpers.Settings.svSYS_DrewShowPath = SWDrewShowPath.IsToggled;
            DrewShowPath = QuraanWordsAna.Helpers.Settings.svSYS_DrewShowPath;
        }
    }
}
