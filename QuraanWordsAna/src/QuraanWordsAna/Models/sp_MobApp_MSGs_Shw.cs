/*
 * Models one message item for list display, with text and link fields, a MsgTyp code that drives
 * icon flags and template choice, and font sizes scaled from a stored display width. Only MsgShw
 * and shwImgZoom notify bound views when they are set; the other fields are plain auto-properties.
 * ShwLnkICN, ShwStoreICN and the FontOpc values are recomputed on every read from MsgTyp and
 * Settings.svSYS_FontOpcDisplyWidth, and they raise no change event of their own. Each font getter
 * returns a fixed size if reading the setting throws.
 */
using QuraanWordsAna.Helpers;
using System;
using System.ComponentModel;
using Xamarin.Forms;


namespace QuraanWordsAna.Models
{
    public class sp_MobApp_MSGs_Shw : INotifyPropertyChanged
    {
        /// <summary>
        /// Seeded once from Settings.svSYS_shwImgZoom when the instance is created, so a later
        /// change to the setting does not reach existing items; the setter changes only this
        /// instance.
        /// </summary>
        bool _shwImgZoom = Settings.svSYS_shwImgZoom;
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // The handler is copied to a local first, so a subscriber removed on another thread
            // between the null check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        //---------------------------------------
        // int
        private int msgShw;

        //--------------------
        //  sp_MobApp_MSGs
        //--------------------
        public int MsgNo { get; set; }
        public string MsgCap { get; set; }
        public string MsgTxt { get; set; }
        public string MsgNotX { get; set; }
        public int OpXno { get; set; }
        public int hasDateing { get; set; } = 0;
        public int OpTxtLinkTyp { get; set; }
        public string OpTxtLink { get; set; }
        /// <summary>
        /// Read by ShwLnkICN (14), ShwStoreICN (11) and AMsgAlarmDataTemplateSelector (3). Its
        /// setter raises no notification, so changing it after binding leaves those results stale
        /// in the view.
        /// </summary>
        public int MsgTyp { get; set; }
        public string MsgRepX { get; set; }

        //--------------------
        //  int
        //--------------------
        public int MsgShw
        {
            get
            {
                return msgShw;
            }
            set
            {
                msgShw = value;
                // Raising the event here lets bound views refresh when MsgShw changes.
                OnPropertyChanged(nameof(MsgShw));
            }
        }
        public bool ShwLnkICN
        {
            // True only when MsgTyp is exactly 14. The value is computed on each read.
            get
            {
                if (MsgTyp == 14)
                {
                    return true;
                }
                return false;
            }
        }
        public bool ShwStoreICN
        {
            // True only when MsgTyp is exactly 11.
            get
            {
                if (MsgTyp == 11)
                {
                    return true;
                }
                return false;
            }
        }
        public bool shwImgZoom
        {
            get
            {
                return _shwImgZoom;
            }
            set
            {
                _shwImgZoom = value;
                OnPropertyChanged(nameof(shwImgZoom));
            }
        }


        //--------------------
        //  Responsiv View
        //--------------------

        public int FontOpcMicro
        {
            // Returns a base size of 9 plus the width divided by a band divisor, using integer
            // division. For example, a width of 600 gives 9+8=17, 800 gives 9+13=22, and 1000
            // gives 9+20=29. The size jumps at the first band edge: a width of 449 gives 9, but
            // 451 gives 15.
            get
            {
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
                        // Only widths of exactly 700 or 900 reach this branch, because no range
                        // includes them; they get 10.
                        return 10;
                    }
                }
                catch (Exception)
                {
                    // If reading the setting throws, the getter returns 10 instead of propagating
                    // the exception.
                    return 10;
                }
            }
        }

        public int FontOpcSmall
        {
            // Uses the same bands as FontOpcMicro with a base of 14. A width of 600 gives 22, and
            // widths of exactly 700 or 900 give 14.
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
            // Uses the same bands with a base of 17. For example, a width of 1000 gives 17+20=37.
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
            // Uses the same bands with a base of 22. For example, a width of 800 gives 22+13=35.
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
            // Widths up to 500 give 50, and wider screens give a tenth of the width. The result is
            // continuous at the edge, since 500/10 is 50; a width of 800 gives 80.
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
        public int FontOpcX5X
        {
            // Widths up to 500 give 5, and wider screens give width/100. A width of 501 still
            // gives 5, and 800 gives 8.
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

        public int FontOpcX3X
        {
            // Widths up to 500 give 3, and wider screens give width/150, truncated. A width of 501
            // gives 3, and 800 gives 5.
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


    }
}
