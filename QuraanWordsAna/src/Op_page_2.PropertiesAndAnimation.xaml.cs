/*
 * Holds page state in bindable properties that store the value in a backing field and then raise
 * OnPropertyChanged, so bound views refresh on every assignment, even when the value is unchanged.
 * AnimiStartX plays a short scale-and-rotate sequence on two elements when UsrAllowAnimiBegin is
 * set.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Plugin.Settings;
using Rg.Plugins.Popup.Services;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_2 : ContentPage
    {
        public string FontXsz { get => _fontXsz; set { _fontXsz = value; OnPropertyChanged(); } }
        public int ShwListPikrCNTs { get => shwListPikrCNTs; set { shwListPikrCNTs = value; OnPropertyChanged(); } }

        public string ListTotXCap { get => listTotXCap; set { listTotXCap = value; OnPropertyChanged(); } }
        public string ListTotZCap { get => listTotZCap; set { listTotZCap = value; OnPropertyChanged(); } }
        public int ListTotB { get => listTotB; set { listTotB = value; OnPropertyChanged(); } }
        public int ListTotC { get => listTotC; set { listTotC = value; OnPropertyChanged(); } }
        public int ListTotD { get => listTotD; set { listTotD = value; OnPropertyChanged(); } }

        public int ListTotE { get => listTotE; set { listTotE = value; OnPropertyChanged(); } }
        public int ListTotF { get => listTotF; set { listTotF = value; OnPropertyChanged(); } }
        public int ListRCcnt { get => listRCcnt; set { listRCcnt = value; OnPropertyChanged(); } }
        public bool ShwListPikr { get => shwListPikr; set { shwListPikr = value; OnPropertyChanged(); } }
        public bool IsBusy { get => isBusy; set { isBusy = value; OnPropertyChanged(); } }
        public int APIxOpX { get => aPIxOpX; set { aPIxOpX = value; OnPropertyChanged(); } }
        public bool ShwAzOrd { get => shwAzOrd; set { shwAzOrd = value; OnPropertyChanged(); } }
        public bool ShwSuraID { get => shwSuraID; set { shwSuraID = value; OnPropertyChanged(); } }
        public bool ShwOrdWay { get => shwOrdWay; set { shwOrdWay = value; OnPropertyChanged(); } }
        public bool DirRunLoad { get => dirRunLoad; set { dirRunLoad = value; OnPropertyChanged(); } }

        /// <summary>
        /// Being async void, callers cannot await it. Each step is awaited, so the steps run one
        /// after another, about 480 ms in all (50+30+200+100+100).
        /// </summary>
        private async void AnimiStartX()
        {
            // Any exception from the animations is caught and discarded, so a failure skips the
            // remaining steps without reaching the caller.
            try
            {
                if (UsrAllowAnimiBegin)
                {
                    // Pulses the caption to double size in 50 ms, then back to normal in 30 ms.
                    await Animi_lblCap.ScaleTo(2, 50, Easing.SinInOut);
                    await Animi_lblCap.ScaleTo(1, 30, Easing.SinInOut);
                    // The target angle is absolute, so a later run starts from 360 and shows no
                    // turn unless Rotation is reset.
                    await Animi_lblCap.RotateTo(360, 200, Easing.SinInOut);
                    await Animi_dtl.ScaleTo(2, 100, Easing.SinInOut);
                    await Animi_dtl.ScaleTo(1, 100, Easing.SinInOut);
                }
            }
            catch (Exception) { }
        }
    }
}
