/*
 * Holds one detail row made of an int key, two name strings, an ordering number, and three int and
 * three string values, all plain auto-properties. The class implements INotifyPropertyChanged, but
 * assigning any of these properties raises no event, so bound views only see the values present
 * when the binding reads them. The FontOpc getters derive font and spacing sizes from
 * Settings.svSYS_FontOpcDisplyWidth each time they are read, using the same bands and fallbacks as
 * sp_MobApp_MSGs_Shw.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using QuraanWordsAna.Helpers;

namespace QuraanWordsAna.Models
{
    public class sp_MobApp_XTyp_Detail: INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot lead to a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// These auto-properties do not call OnPropertyChanged, so changing one after binding does
        /// not update the view.
        /// </summary>
        public int DTypNo { get; set; }
        public string DtTypNam { get; set; }
        public string DtTypNem { get; set; }
        public int DTordX { get; set; }

        public int vnx1 { get; set; }
        public int vnx2 { get; set; }
        public int vnx3 { get; set; }

        public string vx1 { get; set; }
        public string vx2 { get; set; }
        public string vx3 { get; set; }

        public int FontOpcMicro
        {
            get
            {
                // Widths up to 450 give 9. Above that, the result is 9 plus the width divided by
                // 70, 60 or 50, depending on the band, using integer division. For example, a
                // width of 500 gives 9+7=16, 850 gives 9+14=23, and 950 gives 9+19=28.
                try
                {
                    if (Settings.svSYS_FontOpcDisplyWidth <= 450)
                    {
                        return 9;
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 450 && Settings.svSYS_FontOpcDisplyWidth < 700)
                    {
                        return (9 + (Settings.svSYS_FontOpcDisplyWidth / 70));
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 700 && Settings.svSYS_FontOpcDisplyWidth < 900)
                    {
                        return (9 + (Settings.svSYS_FontOpcDisplyWidth / 60));
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 900)
                    {
                        return (9 + (Settings.svSYS_FontOpcDisplyWidth / 50));
                    }
                    else
                    {
                        // Reached only by widths of exactly 700 or 900, which fall between the
                        // bands and get 10.
                        return 10;
                    }
                }
                catch (Exception)
                {
                    // Any exception while reading the setting yields 10.
                    return 10;
                }
            }
        }

        public int FontOpcSmall
        {
            get
            {
                // Uses the same bands with a base of 14. A width of 500 gives 21, and a width of
                // exactly 700 or 900 drops back to 14.
                try
                {
                    if (Settings.svSYS_FontOpcDisplyWidth <= 450)
                    {
                        return 14;
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 450 && Settings.svSYS_FontOpcDisplyWidth < 700)
                    {
                        return (14 + (Settings.svSYS_FontOpcDisplyWidth / 70));
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 700 && Settings.svSYS_FontOpcDisplyWidth < 900)
                    {
                        return (14 + (Settings.svSYS_FontOpcDisplyWidth / 60));
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 900)
                    {
                        return (14 + (Settings.svSYS_FontOpcDisplyWidth / 50));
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

        public int FontOpcMedium
        {
            get
            {
                // Uses the same bands with a base of 17. For example, a width of 850 gives
                // 17+14=31.
                try
                {
                    if (Settings.svSYS_FontOpcDisplyWidth <= 450)
                    {
                        return 17;
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 450 && Settings.svSYS_FontOpcDisplyWidth < 700)
                    {
                        return (17 + (Settings.svSYS_FontOpcDisplyWidth / 70));
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 700 && Settings.svSYS_FontOpcDisplyWidth < 900)
                    {
                        return (17 + (Settings.svSYS_FontOpcDisplyWidth / 60));
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 900)
                    {
                        return (17 + (Settings.svSYS_FontOpcDisplyWidth / 50));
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

        public int FontOpcLarge
        {
            get
            {
                // Uses the same bands with a base of 22. For example, a width of 950 gives
                // 22+19=41.
                try
                {
                    if (Settings.svSYS_FontOpcDisplyWidth <= 450)
                    {
                        return 22;
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 450 && Settings.svSYS_FontOpcDisplyWidth < 700)
                    {
                        return (22 + (Settings.svSYS_FontOpcDisplyWidth / 70));
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 700 && Settings.svSYS_FontOpcDisplyWidth < 900)
                    {
                        return (22 + (Settings.svSYS_FontOpcDisplyWidth / 60));
                    }
                    else if (Settings.svSYS_FontOpcDisplyWidth > 900)
                    {
                        return (22 + (Settings.svSYS_FontOpcDisplyWidth / 50));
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

        public int FontOpcX50X
        {
            get
            {
                // Widths up to 500 give 50, and wider screens give width/10, so a width of 1200
                // gives 120.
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
        public int FontOpcX5X
        {
            get
            {
                // Widths up to 500 give 5, and wider screens give width/100, so a width of 1200
                // gives 12.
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

        public int FontOpcX3X
        {
            get
            {
                // Widths up to 500 give 3, and wider screens give width/150, truncated, so a width
                // of 1200 gives 8.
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
    }
}
