/*
 * Derives font sizes and spacing values from the page width each time the page is sized, and
 * exposes them as properties whose setters raise change notifications for bindings. When the width
 * or height differs from the last recorded size, it deserializes JSON result strings held in
 * fields, sorts them and binds them to list views. It does this only for lists whose show flag is
 * set, and also refreshes count labels. It then switches margins, stack orientation and the
 * HidLndScp flag between landscape and portrait, so the spacing values must be computed before
 * that step. A connectivity handler fades a status label according to network access.
 */
using Newtonsoft.Json;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Events;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_1 : ContentPage
    {
        /// <summary>
        /// Xamarin.Forms calls this whenever the page gets a size, possibly several times with the
        /// same size. Font and spacing values are recomputed on every call, but the list rebuild
        /// and layout switch run only when the size differs from SWidth/SHeight.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            // The base implementation must run first so the page still lays out its content
            // normally.
            base.OnSizeAllocated(width, height);


            ScreenWidth = width;
            ScreenHeight = height;

            // The cast drops any fraction, so a width of 600.7 is stored as 600.
            Settings.svSYS_FontOpcDisplyWidth = (Int32)width;

            // easy calculation for main display
            if (width <= 450)
            {
                // Narrow screens get the minimum offset of 1, with no scaling.
                FontOpcDifBy = 1;
            }
            else if (width > 450 && width < 700)
            {
                // A width of 600 gives 600 / 70 = 8.57, truncated to 8.
                FontOpcDifBy = (Int32)(width / 70);
            }
            else if (width >= 700 && width < 900)
            {
                // A width of 800 gives 800 / 60 = 13.3, truncated to 13.
                FontOpcDifBy = (Int32)(width / 60);
            }
            else if (width >= 900)
            {
                // A width of 1000 gives 1000 / 50 = 20.
                FontOpcDifBy = (Int32)(width / 50);
            }

            // Each size is a fixed base plus the user's font size setting plus the width offset.
            // At width 600 with a user setting of 2, this gives 7+2+8=17, and FontOpcSmall becomes
            // 14+2+8=24.
            FontOpcMicroCapSz = 7 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            // The user name size stays at 11 whatever the width or user setting.
            FontOpcUsrNamSiz = 11;
            // Only half the width offset is added here, using integer division, and the user
            // setting is ignored. At width 600 this gives 10 + 8/2 = 14; at width 1000 it gives 10
            // + 20/2 = 20.
            FontOpcMicroCap = 10 + FontOpcDifBy / 2;

            // Each spacing value is a fixed number up to width 500, and above that the width
            // divided by a constant, truncated. At width 1000, X5X is 10, X2X is 4, X3X is 6 and
            // X30X is 66. At width 600, X2X stays 2 because 600 / 250 = 2.4.
            if (width <= 500) { FontOpcX5X = 5; } else if (width > 500) { FontOpcX5X = (Int32)(width / 100); } else { FontOpcX5X = 5; }
            if (width <= 500) { FontOpcX2X = 2; } else if (width > 500) { FontOpcX2X = (Int32)(width / 250); } else { FontOpcX2X = 2; }
            if (width <= 500) { FontOpcX3X = 3; } else if (width > 500) { FontOpcX3X = (Int32)(width / 150); } else { FontOpcX3X = 3; }
            if (width <= 500) { FontOpcX50X = 50; } else if (width > 500) { FontOpcX50X = (Int32)(width / 10); } else { FontOpcX50X = 50; }
            if (width <= 500) { FontOpcX10X = 10; } else if (width > 500) { FontOpcX10X = (Int32)(width / 50); } else { FontOpcX10X = 10; }
            if (width <= 500) { FontOpcX15X = 15; } else if (width > 500) { FontOpcX15X = (Int32)(width / 33); } else { FontOpcX15X = 15; }
            if (width <= 500) { FontOpcX20X = 20; } else if (width > 500) { FontOpcX20X = (Int32)(width / 25); } else { FontOpcX20X = 20; }
            if (width <= 500) { FontOpcX25X = 25; } else if (width > 500) { FontOpcX25X = (Int32)(width / 20); } else { FontOpcX25X = 25; }
            if (width <= 500) { FontOpcX30X = 30; } else if (width > 500) { FontOpcX30X = (Int32)(width / 15); } else { FontOpcX30X = 30; }

            // ScreenWidth was set to width above, so X50X comes out the same here. X100X is 100 up
            // to width 500 and width / 5 above, so width 1000 gives 200.
            if (ScreenWidth <= 500) { FontOpcX50X = 50; } else if (ScreenWidth > 500) { FontOpcX50X = (Int32)(ScreenWidth / 10); } else { FontOpcX50X = 50; }
            if (ScreenWidth <= 500) { FontOpcX100X = 100; } else if (ScreenWidth > 500) { FontOpcX100X = (Int32)(ScreenWidth / 5); } else { FontOpcX100X = 100; }





            //
            //  we set our layout up with changes that applied on width and height changes ,
            //

            if (width != SWidth || height != SHeight)
            {
                // Recording the applied size makes the next call with identical dimensions skip
                // the rebuild.
                SWidth = width;
                SHeight = height;

                ScreenWidth = width;
                ScreenHeight = height;
                #region ShwLtrsFrm

                // Every block below follows the same pattern: it runs only if its flag is set,
                // deserializes its JSON field, clears ItemsSource, and then binds a freshly sorted
                // list. If deserializing throws, the view keeps its old items. If the JSON is the
                // literal null, ItemsSource has already been cleared before the sort throws, so
                // the view is left empty. All exceptions are swallowed.
                if (ShwLtrsFrm)
                {

                    try
                    {
                        var rootLTR130 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResABC130);

                        ItemsListLTRView.ItemsSource = null;
                        // OrderBy is a stable ascending sort, so rows with equal INTX_A keep their
                        // JSON order.
                        ItemsListLTRView.ItemsSource = rootLTR130.OrderBy(x => x.INTX_A).ToList<sp_MobApp_ABC_Get>();
                    }
                    catch (Exception ERRORx)
                    {

                    }
                }
                #endregion

                #region ShwListWSura

                if (ShwListWSura)
                {

                    try
                    {
                        var rootWSura = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResABC73);

                        ItemsListWSuraView.ItemsSource = null;
                        ItemsListWSuraView.ItemsSource = rootWSura.OrderBy(x => x.INTX_A).ToList<sp_MobApp_ABC_Get>();

                        // Two labels show totals in the form " ( n )". The first sums INTX_F over
                        // all rows and the second counts the rows. For rows with INTX_F values 2,
                        // 5 and 1, they read " ( 8 )" and " ( 3 )". An empty array gives " ( 0 )"
                        // in both.
                        ListWSuraCnt.Text = " ( " + rootWSura.Sum(c => c.INTX_F).ToString() + " )";
                        ListXSuraCnt.Text = " ( " + rootWSura.Count().ToString() + " )";


                    }
                    catch (Exception ERRORx)
                    {

                    }
                }

                #endregion

                #region ShwListV

                if (ShwListV)
                {

                    try
                    {

                        var rootListVPs = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResABC32);

                        ItemsListView.ItemsSource = null;
                        // Sorting by the string STRX_A uses the default string comparer, so the
                        // order follows the current culture's string comparison.
                        ItemsListView.ItemsSource = rootListVPs.OrderBy(x => x.STRX_A).ToList<sp_MobApp_ABC_Get>();




                        ListCnt.Text = " ( " + rootListVPs.Count().ToString() + " )";


                    }
                    catch (Exception ERRORx) { }
                }

                #endregion

                #region ShwPgInfo2List

                if (ShwPgInfo2List)
                {

                    try
                    {
                        var rootPageInfo2 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResABC209);

                        ItemsPgInfoListView.ItemsSource = null;
                        // Rows are ordered by INTX_I, and the label shows the row count with no
                        // leading space.
                        ItemsPgInfoListView.ItemsSource = rootPageInfo2.OrderBy(x => x.INTX_I).ToList<sp_MobApp_ABC_Get>();

                        List209Cnt.Text = "( " + rootPageInfo2.Count().ToString() + " )";
                    }
                    catch (Exception ERRORx)
                    {

                    }
                }

                #endregion

                #region ShwLtrV

                if (ShwLtrV)
                {

                    try
                    {
                        // The picker's selected index is copied into the entry as text, and that
                        // text picks the branch. Index 0 uses ResABC68. Any other index, including
                        // -1 when nothing is selected, uses ResABC256 and fills a different list
                        // view.
                        EntslcSlcLtrSurAya.Text = SlcLtrSurAya.SelectedIndex.ToString();


                        if (EntslcSlcLtrSurAya.Text == "0")
                        {

                            var rootLTR68 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResABC68);

                            ItemsLtrView.ItemsSource = null;
                            // This list keeps the JSON order and is not sorted.
                            ItemsLtrView.ItemsSource = rootLTR68.ToList<sp_MobApp_ABC_Get>();

                            // Only INTX_H values 1 and 2 are counted. A row with any other value
                            // is included in neither count, so the two counts can add up to less
                            // than the row count.
                            int SraCheked = rootLTR68.Where(x => x.INTX_H == 1).Count();
                            int SraNotCheked = rootLTR68.Where(x => x.INTX_H == 2).Count();


                            // These labels join Arabic text with the INTX_B and INTX_C totals. The
                            // counts from the step above fill the middle label.
                            ListLtrSum_S.Text = "( " + rootLTR68.Sum(c => c.INTX_B).ToString() + " )سورة";
                            ListLtrCnt_L.Text = "داخل (" + SraCheked.ToString() + ")- خارج (" + SraNotCheked.ToString() + ") ";

                            ListLtrSum_M.Text = "( " + rootLTR68.Sum(c => c.INTX_C).ToString() + " )مصحف ";

                        }
                        else
                        {
                            var rootLTR256 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResABC256);

                            ItemsLtrViewAyaLtrNO.ItemsSource = null;

                            // Rows are ordered by INTX_I, and rows with equal INTX_I are then
                            // ordered by the string STRX_Q.
                            ItemsLtrViewAyaLtrNO.ItemsSource = rootLTR256.OrderBy(x => x.INTX_I).ThenBy(x => x.STRX_Q).ToList<sp_MobApp_ABC_Get>();

                            // Here the two counts come from INTX_A rather than INTX_H. A row whose
                            // INTX_A is neither 1 nor 2 falls in neither count.
                            int AyaCheked = rootLTR256.Where(x => x.INTX_A == 1).Count();
                            int AyaNotCheked = rootLTR256.Where(x => x.INTX_A == 2).Count();

                            ListLtrCnt_LTRno.Text = "داخل (" + AyaCheked.ToString() + ")- خارج (" + AyaNotCheked.ToString() + ") ";
                        }
                    }
                    catch (Exception ERRORx)
                    {

                    }
                }

                #endregion

                #region ShwPgMoreInfoShose

                if (ShwPgMoreInfoShose)
                {

                    try
                    {
                        var rootPgMoreInfoShose = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResABC10x18);

                        ItemsPgMorInfoShoseView.ItemsSource = null;
                        // Rows with INTX_A of zero or less are dropped before sorting by INTX_I,
                        // so the list can be shorter than the JSON array.
                        ItemsPgMorInfoShoseView.ItemsSource = rootPgMoreInfoShose
                            .Where(x => x.INTX_A > 0).OrderBy(x => x.INTX_I).ToList<sp_MobApp_ABC_Get>();
                    }
                    catch (Exception ERRORx)
                    {

                    }
                }
                #endregion

                #region ShwPgMoreInfo

                if (ShwPgMoreInfo)
                {

                    try
                    {
                        var rootPgMoreInfo = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResABC210);

                        ItemsPgMorInfoView.ItemsSource = null;
                        ItemsPgMorInfoView.ItemsSource = rootPgMoreInfo.OrderBy(x => x.INTX_I).ToList<sp_MobApp_ABC_Get>();
                    }
                    catch (Exception ERRORx)
                    {

                    }
                }
                #endregion

                #region --> layout /main layout landscape or potrate       
                // Only a width strictly greater than the height counts as landscape, so a square
                // size takes the portrait branch.
                if (width > height)
                {

                    lblCap.FontSize = FontOpcMicroCap;
                    SuraLtrSx.Margin = new Thickness(10, 10, 10, 10);
                    WTextSrch.Margin = new Thickness(10, 10, 10, 10);
                    frmWSura.Margin = new Thickness(10, 10, 10, 10);

                    Stk4ScpPgInfo.Margin = new Thickness(10, 10, 10, 10);
                    Stk4ScpPgMoreInfo.Margin = new Thickness(50, 10, 50, 10);
                    // The width is truncated before the integer division, so 1000.9 gives 1000 / 4
                    // = 250. This branch sets no HeightRequest, so a value set by an earlier
                    // portrait pass stays in place.
                    Stk4ScpPgMoreInfoShose.WidthRequest = ((Int32)width / 4);
                    // This margin uses FontOpcX50X, which is computed above in the same call, so
                    // that computation has to stay ahead of this block.
                    Stk4ScpPgMoreInfoShose.Margin = new Thickness(0, FontOpcX50X, FontOpcX50X, FontOpcX50X);


                    Stk4ScpWT.Orientation = StackOrientation.Horizontal;
                    Stk4ScpFWS.Orientation = StackOrientation.Horizontal;


                    // HidLndScp is false in landscape and true in portrait. Its setter raises a
                    // change notification so bindings to it update.
                    HidLndScp = false;

                }
                else
                {
                    // In portrait the caption uses the medium size, which includes the user
                    // setting. In landscape it uses FontOpcMicroCap, which does not.
                    lblCap.FontSize = FontOpcMedium;
                    SuraLtrSx.Margin = new Thickness(5, 50, 5, 35);
                    WTextSrch.Margin = new Thickness(5, 70, 5, 10);
                    frmWSura.Margin = new Thickness(10, 50, 10, 35);

                    Stk4ScpPgInfo.Margin = new Thickness(30, 50, 30, 50);
                    Stk4ScpPgMoreInfo.Margin = new Thickness(30, 200, 30, 50);
                    // Portrait fixes both the height and the width of this stack at a quarter of
                    // the page, with each dimension truncated before dividing.
                    Stk4ScpPgMoreInfoShose.HeightRequest = ((Int32)height / 4);
                    Stk4ScpPgMoreInfoShose.WidthRequest = ((Int32)width / 4);
                    Stk4ScpPgMoreInfoShose.Margin = new Thickness(0, FontOpcX50X, FontOpcX50X, FontOpcX50X);

                    // Both stacks switch to vertical in portrait and back to horizontal in
                    // landscape.
                    Stk4ScpWT.Orientation = StackOrientation.Vertical;
                    Stk4ScpFWS.Orientation = StackOrientation.Vertical;

                    HidLndScp = true;

                }
                #endregion --> layout /main layout landscape or potrate ---
            } // if (width != SWidth || height != SHeight)
        }


        #region Main layout

        /// <summary>
        /// Each property in this region stores its value and then raises PropertyChanged under its
        /// own name. The notification fires even when the new value equals the old one, so every
        /// assignment in OnSizeAllocated refreshes its bindings.
        /// </summary>
        public double ScreenWidth
        {
            get { return _screenWidth; }
            set { _screenWidth = value; OnPropertyChanged(nameof(ScreenWidth)); }
        }

        public double ScreenHeight
        {
            get { return _screenHeight; }
            set { _screenHeight = value; OnPropertyChanged(nameof(ScreenHeight)); }
        }

        public int FontOpcHeigh
        {
            get { return _fontOpcHeigh; }
            set { _fontOpcHeigh = value; OnPropertyChanged(nameof(FontOpcHeigh)); }
        }

        /// <summary>
        /// This is the width offset added to most font sizes. It is 1 at width 450 or less and
        /// grows with width above that.
        /// </summary>
        public int FontOpcDifBy
        {
            get { return _fontOpcDifBy; }
            set { _fontOpcDifBy = value; OnPropertyChanged(nameof(FontOpcDifBy)); }
        }

        public int FontOpcUsrNamSiz
        {
            get { return _fontOpcUsrNamSiz; }
            set { _fontOpcUsrNamSiz = value; OnPropertyChanged(nameof(FontOpcUsrNamSiz)); }
        }



        public int FontOpcMicroCapSz
        {
            get { return _fontOpcMicroCapSz; }
            set { _fontOpcMicroCapSz = value; OnPropertyChanged(nameof(FontOpcMicroCapSz)); }
        }

        public int FontOpcMicroCap
        {
            get { return _fontOpcMicroCap; }
            set { _fontOpcMicroCap = value; OnPropertyChanged(nameof(FontOpcMicroCap)); }
        }

        public int FontOpcMicro
        {
            get { return _fontOpcMicro; }
            set { _fontOpcMicro = value; OnPropertyChanged(nameof(FontOpcMicro)); }
        }

        public int FontOpcSmall
        {
            get { return _fontOpcSmall; }
            set { _fontOpcSmall = value; OnPropertyChanged(nameof(FontOpcSmall)); }
        }

        public int FontOpcMedium
        {
            get { return _fontOpcMedium; }
            set { _fontOpcMedium = value; OnPropertyChanged(nameof(FontOpcMedium)); }
        }

        public int FontOpcLarge
        {
            get { return _fontOpcLarge; }
            set { _fontOpcLarge = value; OnPropertyChanged(nameof(FontOpcLarge)); }
        }

        public int FontOpcTitle
        {
            get { return _fontOpcTitle; }
            set { _fontOpcTitle = value; OnPropertyChanged(nameof(FontOpcTitle)); }
        }

        /// <summary>
        /// The layout step sets this to true in portrait and false in landscape.
        /// </summary>
        public bool HidLndScp
        {
            get { return hidLndScp; }
            set { hidLndScp = value; OnPropertyChanged(nameof(HidLndScp)); }
        }

        public int FontOpcX2X
        {
            get { return _fontOpcX2X; }
            set { _fontOpcX2X = value; OnPropertyChanged(nameof(FontOpcX2X)); }
        }
        public int FontOpcX3X
        {
            get { return _fontOpcX3X; }
            set { _fontOpcX3X = value; OnPropertyChanged(nameof(FontOpcX3X)); }
        }
        public int FontOpcX5X
        {
            get { return _fontOpcX5X; }
            set { _fontOpcX5X = value; OnPropertyChanged(nameof(FontOpcX5X)); }
        }
        public int FontOpcX10X
        {
            get { return _fontOpcX10X; }
            set { _fontOpcX10X = value; OnPropertyChanged(nameof(FontOpcX10X)); }
        }
        public int FontOpcX15X
        {
            get { return _fontOpcX15X; }
            set { _fontOpcX15X = value; OnPropertyChanged(nameof(FontOpcX15X)); }
        }
        public int FontOpcX20X
        {
            get { return _fontOpcX20X; }
            set { _fontOpcX20X = value; OnPropertyChanged(nameof(FontOpcX20X)); }
        }
        public int FontOpcX25X
        {
            get { return _fontOpcX25X; }
            set { _fontOpcX25X = value; OnPropertyChanged(nameof(FontOpcX25X)); }
        }
        public int FontOpcX30X
        {
            get { return _fontOpcX30X; }
            set { _fontOpcX30X = value; OnPropertyChanged(nameof(FontOpcX30X)); }
        }

        public int FontOpcX50X
        {
            get { return _fontOpcX50X; }
            set { _fontOpcX50X = value; OnPropertyChanged(nameof(FontOpcX50X)); }
        }
        public int FontOpcX100X
        {
            get { return _fontOpcX100X; }
            set { _fontOpcX100X = value; OnPropertyChanged(nameof(FontOpcX100X)); }
        }

        public bool UsrAllowAnimiBegin
        {
            get { return _usrAllowAnimiBegin; }
            set { _usrAllowAnimiBegin = value; OnPropertyChanged(nameof(UsrAllowAnimiBegin)); }
        }











        #endregion Main layout







        #region Copy Sura Area

        /// <summary>
        /// Like the properties above, this one notifies bindings on every set.
        /// </summary>
        public string MsgX
        {
            get { return _msgX; }
            set { _msgX = value; OnPropertyChanged(nameof(MsgX)); }
        }

        public bool ShwCpyB4Cpy
        {
            get { return _shwCpyB4Cpy; }
            set { _shwCpyB4Cpy = value; OnPropertyChanged(nameof(ShwCpyB4Cpy)); }
        }

        /// <summary>
        /// The parameterless OnPropertyChanged call takes the caller's member name, so it notifies
        /// as "CpylistCntJ".
        /// </summary>
        public Int32 CpylistCntJ
        {
            get { return cpylistCntJ; }
            set { cpylistCntJ = value; OnPropertyChanged(); }
        }





        #endregion Copy Sura Area



        #region Message To User
        /// <summary>
        /// The change notification takes its name from the caller, here "XSTRX_B_INTX".
        /// </summary>
        public string XSTRX_B_INTX
        {
            get { return _sTRX_B_INTX; }
            set { _sTRX_B_INTX = value; OnPropertyChanged(); }
        }

        #endregion Message To User


        #region STRX values.
        /// <summary>
        /// Each STRX property raises a change notification under its own name on every set, through
        /// the caller-name form of OnPropertyChanged.
        /// </summary>
        public string XSTRX_A
        {
            get { return _sTRX_A; }
            set { _sTRX_A = value; OnPropertyChanged(); }
        }
        public string XSTRX_B
        {
            get { return _sTRX_B; }
            set { _sTRX_B = value; OnPropertyChanged(); }
        }
        public string XSTRX_C
        {
            get { return _sTRX_C; }
            set { _sTRX_C = value; OnPropertyChanged(); }
        }
        public string XSTRX_D
        {
            get { return _sTRX_D; }
            set { _sTRX_D = value; OnPropertyChanged(); }
        }
        public string XSTRX_E
        {
            get { return _sTRX_E; }
            set { _sTRX_E = value; OnPropertyChanged(); }
        }
        public string XSTRX_F
        {
            get { return _sTRX_F; }
            set { _sTRX_F = value; OnPropertyChanged(); }
        }
        public string XSTRX_G
        {
            get { return _sTRX_G; }
            set { _sTRX_G = value; OnPropertyChanged(); }
        }
        public string XSTRX_H
        {
            get { return _sTRX_H; }
            set { _sTRX_H = value; OnPropertyChanged(); }
        }
        public string XSTRX_I
        {
            get { return _sTRX_I; }
            set { _sTRX_I = value; OnPropertyChanged(); }
        }
        public string XSTRX_J
        {
            get { return _sTRX_J; }
            set { _sTRX_J = value; OnPropertyChanged(); }
        }
        #endregion STRX Values


        #region Connectivity_ConnectivityChanged
        /// <summary>
        /// The status label fades over 250 ms. It goes to full transparency when there is internet
        /// access and to full opacity otherwise. Any exception is swallowed, because this async
        /// void handler would otherwise let it escape.
        /// </summary>
        private async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            try
            {
                // Only NetworkAccess.Internet counts as connected. ConstrainedInternet, Local,
                // None and Unknown all take the else branch and show the label.
                if (e.NetworkAccess == NetworkAccess.Internet)
                {
                    await lblConnct.FadeTo(0, 250).ContinueWith((result) =>
                    {
                    });
                }
                else
                {
                    await lblConnct.FadeTo(1, 250).ContinueWith((result) =>
                    {
                        // IsBusy is cleared only after the fade-in has finished, and only on the
                        // no-internet path.
                        IsBusy = false;
                    });
                }
            }
            catch (Exception ex)
            {

            }
        }
        #endregion  //  Connectivity_ConnectivityChanged

    }
}
