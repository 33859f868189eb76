/*
 * A bindable record for one guide or description entry. It stores its text in an encoded form and
 * decodes it whenever the text is read. Setting the text raises PropertyChanged so bound views
 * refresh. The other data properties are plain auto-properties that raise nothing. The
 * display-region properties compute font and spacing sizes from Settings.svSYS_FontOpcDisplyWidth
 * on every read, so they follow the current setting without any notification.
 */
using Newtonsoft.Json;
using QuraanWordsAna.Helpers;
using Rg.Plugins.Popup.Animations;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace QuraanWordsAna.Models
{
    public class sp_appUseGuide : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the text exactly as assigned, with its marker sequences still in place; only the
        /// useNotX getter turns them into real characters.
        /// </summary>
        private string optxt;

        //کار با تغییرات ادوب رو داره و به لیست اعمال میکنه
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the delegate to a local first, so a subscriber removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Reading returns the text with each marker replaced by a newline, question mark, slash,
        /// hash or plus, in that order of calls; a null backing value stays null. The setter stores
        /// its value without re-encoding it, so writing back a value that was read stores the
        /// decoded text.
        /// </summary>
        public string useNotX
        {
            get { return optxt?.Replace("_:-: :-:_", Environment.NewLine).Replace("-:_:-", "?").Replace("_:-:_", "/").Replace("_:-:h:-:_", "#").Replace("_:-:p:-:_", "+"); }
            // The property name is passed explicitly, so the notification carries "useNotX"
            // regardless of the caller.
            set { optxt = value; OnPropertyChanged("useNotX"); }
        }

        public int? ordX { get; set; }

        public string LinkPath { get; set; }

        public int? LinkTyp { get; set; }

        public int? DescBy { get; set; }

        public string DescByNam { get; set; }

        public string OpXno { get; set; }

        public int? VoteStarRate { get; set; }

        public int? shwLvl { get; set; }

        public int? DescTyp { get; set; }

        public int sysPerNo { get; set; }

        public int? Id { get; set; }

        #region "گزاش های نمایشی"

        /// <summary>
        /// Base size 9 plus the width divided by a band-specific divisor, using integer division.
        /// For example, width 600 gives 9+8=17, 800 gives 9+13=22, and 1000 gives 9+20=29. The size
        /// jumps at band edges: 699 gives 18 but 700 gives 20.
        /// </summary>
        public int FontOpcMicro
        {
            get
            {
                // Any exception while evaluating the bands falls back to a fixed size instead of
                // breaking the binding.
                try
                {
                    // The divisor shrinks from 70 to 60 to 50 as the width grows, so wider
                    // displays gain proportionally more size.
                    if (Settings.svSYS_FontOpcDisplyWidth <= 450)
                    {
                        return 09;
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 450 && Settings.svSYS_FontOpcDisplyWidth < 700)
                    {
                        return 09 + (Settings.svSYS_FontOpcDisplyWidth / 70);
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth >= 700 && Settings.svSYS_FontOpcDisplyWidth < 900)
                    {
                        return 09 + (Settings.svSYS_FontOpcDisplyWidth / 60);
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth >= 900)
                    {
                        return 09 + (Settings.svSYS_FontOpcDisplyWidth / 50);
                    }
                    else
                    {
                        return 10;
                    }
                }
                catch (Exception)
                {
                    return 10;
                }
            }
        }

        /// <summary>
        /// Same bands as FontOpcMicro with base 14. For example, width 800 gives 14+13=27, and
        /// width 450 or less stays at 14.
        /// </summary>
        public int FontOpcSmall
        {
            get
            {
                try
                {
                    if (Settings.svSYS_FontOpcDisplyWidth <= 450)
                    {
                        return 14;
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 450 && Settings.svSYS_FontOpcDisplyWidth < 700)
                    {
                        return 14 + (Settings.svSYS_FontOpcDisplyWidth / 70);
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth >= 700 && Settings.svSYS_FontOpcDisplyWidth < 900)
                    {
                        return 14 + (Settings.svSYS_FontOpcDisplyWidth / 60);
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth >= 900)
                    {
                        return 14 + (Settings.svSYS_FontOpcDisplyWidth / 50);
                    }
                    else
                    {
                        return 14;
                    }
                }
                catch (Exception)
                {
                    return 14;
                }
            }
        }

        /// <summary>
        /// Same bands with base 17. For example, width 600 gives 17+8=25, and width 1000 gives
        /// 17+20=37.
        /// </summary>
        public int FontOpcMedium
        {
            get
            {
                try
                {
                    if (Settings.svSYS_FontOpcDisplyWidth <= 450)
                    {
                        return 17;
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 450 && Settings.svSYS_FontOpcDisplyWidth < 700)
                    {
                        return 17 + (Settings.svSYS_FontOpcDisplyWidth / 70);
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth >= 700 && Settings.svSYS_FontOpcDisplyWidth < 900)
                    {
                        return 17 + (Settings.svSYS_FontOpcDisplyWidth / 60);
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth >= 900)
                    {
                        return 17 + (Settings.svSYS_FontOpcDisplyWidth / 50);
                    }
                    else
                    {
                        return 17;
                    }
                }
                catch (Exception)
                {
                    return 17;
                }
            }
        }

        /// <summary>
        /// Same bands with base 22. For example, width 1000 gives 22+20=42, and width 700 gives
        /// 22+11=33.
        /// </summary>
        public int FontOpcLarge
        {
            get
            {
                try
                {
                    if (Settings.svSYS_FontOpcDisplyWidth <= 450)
                    {
                        return 22;
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 450 && Settings.svSYS_FontOpcDisplyWidth < 700)
                    {
                        return 22 + (Settings.svSYS_FontOpcDisplyWidth / 70);
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth >= 700 && Settings.svSYS_FontOpcDisplyWidth < 900)
                    {
                        return 22 + (Settings.svSYS_FontOpcDisplyWidth / 60);
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth >= 900)
                    {
                        return 22 + (Settings.svSYS_FontOpcDisplyWidth / 50);
                    }
                    else
                    {
                        return 22;
                    }
                }
                catch (Exception)
                {
                    return 22;
                }
            }
        }


        /// <summary>
        /// Scales linearly as one tenth of the width above 500, with 50 as the floor. Width 501
        /// still yields 50 and 800 yields 80, so the value has no jump at the threshold.
        /// </summary>
        public int FontOpcX50X
        {
            get
            {
                try
                {

                    if (Settings.svSYS_FontOpcDisplyWidth <= 500)
                    {
                        return 50;
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 500)
                    {
                        return Settings.svSYS_FontOpcDisplyWidth / 10;
                    }
                    else
                    {
                        return 50;
                    }
                }
                catch (Exception)
                {
                    return 50;
                }
            }
        }

        /// <summary>
        /// One hundredth of the width above 500, and 5 at or below it. For example, 800 gives 8 and
        /// 501 gives 5. The else and catch branches return 50, not 5.
        /// </summary>
        public int FontOpcX5X
        {
            get
            {
                try
                {

                    if (Settings.svSYS_FontOpcDisplyWidth <= 500)
                    {
                        return 5;
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 500)
                    {
                        return Settings.svSYS_FontOpcDisplyWidth / 100;
                    }
                    else
                    {
                        return 50;
                    }
                }
                catch (Exception)
                {
                    return 50;
                }
            }
        }

        /// <summary>
        /// One hundred-fiftieth of the width above 500, and 3 at or below it. For example, 501
        /// gives 3 and 900 gives 6. The else and catch branches return 50.
        /// </summary>
        public int FontOpcX3X
        {
            get
            {
                try
                {

                    if (Settings.svSYS_FontOpcDisplyWidth <= 500)
                    {
                        return 3;
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 500)
                    {
                        return Settings.svSYS_FontOpcDisplyWidth / 150;
                    }
                    else
                    {
                        return 50;
                    }
                }
                catch (Exception)
                {
                    return 50;
                }
            }
        }
        #endregion
    }
}
