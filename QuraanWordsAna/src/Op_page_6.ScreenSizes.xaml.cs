/*
 * Recomputes the page's font sizes and width-based spacing values whenever Xamarin.Forms allocates
 * a size. When the size has really changed, it also rebuilds the result lists from the stored JSON
 * string and switches the layout between landscape and portrait. The sizes and flags live in
 * bindable properties whose setters each raise PropertyChanged, so XAML bindings pick up each new
 * value. PgCurStreem is the shared state: the resize handler deserializes it into
 * sp_MobApp_ABC_Get rows, sorts them and refreshes counts and totals, while ShwDataList,
 * ShwFormWay and FLDCapcntSlcd decide which list is refreshed. GetShwFormWay shows one of three
 * form stacks by ShwFormWay and can reset the query form, and AnimiStartX plays a short chain of
 * label animations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Newtonsoft.Json;
using QuraanWordsAna.Models;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_6 : ContentPage
    {
        /// <summary>
        /// Runs on each layout pass with the page's allocated size. Font values are recomputed on
        /// every call. The list refresh and orientation switch below run only when the size differs
        /// from the last one handled, which SWidth and SHeight record.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // ScreenWidth and ScreenHeight are set before the steps below, which read ScreenWidth
            // for FontOpcX50X and FontOpcX100X.
            ScreenWidth = width;
            ScreenHeight = height;

            // The width is truncated to an int and saved in the shared settings, e.g. 767.5 is
            // stored as 767.
            Helpers.Settings.svSYS_FontOpcDisplyWidth = (int)width;

            //LKhtmXqTip30 watch View and Layouts on Rotatio XAML (inside StackLayout)
            if (width <= 450) { FontOpcDifBy = 1; }
            else if ((width > 450) && width < 700) { FontOpcDifBy = (int)(width / 70); }
            else if ((width >= 700) && width < 900) { FontOpcDifBy = (int)(width / 60); }
            else if (width >= 900) { FontOpcDifBy = (int)(width / 50); }

            // FontOpcDifBy steps with width: up to 450 it is 1, below 700 it is width/70, below
            // 900 width/60, otherwise width/50, each truncated, so 600 gives 8, 800 gives 13 and
            // 1000 gives 20. Each size here is a base plus the user's size offset from settings
            // plus that step, e.g. with offset 2 at width 600 FontOpcSmall is 14 + 2 + 8 = 24.
            FontOpcMicroCapSz = 7 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy; //MASTER-DISPLAY-SIZE
            FontOpcMicro = 10 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy; //MASTER-DISPLAY-SIZE
            FontOpcSmall = 14 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy; //MASTER-DISPLAY-SIZE
            FontOpcMedium = 17 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy; //MASTER-DISPLAY-SIZE
            FontOpcLarge = 22 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy; //MASTER-DISPLAY-SIZE
            // FontOpcUsrNamSiz is fixed at 11 and ignores both width and the user offset.
            FontOpcUsrNamSiz = 11;

            // Integer division halves the step and drops the remainder, so a step of 13 gives 10 +
            // 6 = 16; the user offset is not added here.
            FontOpcMicroCap = 10 + (FontOpcDifBy / 2);

            // Each Xn value below keeps its fixed base up to width 500 and above that is width
            // divided by a constant, truncated. Most divisors are 500 divided by the base, so just
            // past 500 the value stays near the base: at 501 FontOpcX5X is 5 and FontOpcX10X is
            // 10, while at 1000 they are 10 and 20.
            if (width <= 500) { FontOpcX5X = 5; }
            else if (width > 500) { FontOpcX5X = (int)(width / 100); }
            else { FontOpcX5X = 5; } // noneed-lw

            if (width <= 500) { FontOpcX2X = 2; }
            else if (width > 500) { FontOpcX2X = (int)(width / 250); }
            else { FontOpcX2X = 2; } // noneed-lw

            if (width <= 500) { FontOpcX3X = 3; }
            else if (width > 500) { FontOpcX3X = (int)(width / 150); }
            else { FontOpcX3X = 3; } // noneed-lw

            if (width <= 500) { FontOpcX50X = 50; }
            else if (width > 500) { FontOpcX50X = (int)(width / 10); }
            else { FontOpcX50X = 50; } // noneed-lw

            if (width <= 500) { FontOpcX10X = 10; }
            else if (width > 500) { FontOpcX10X = (int)(width / 50); }
            else { FontOpcX10X = 10; } // noneed-lw

            if (width <= 500) { FontOpcX15X = 15; }
            else if (width > 500) { FontOpcX15X = (int)(width / 33); }
            else { FontOpcX15X = 15; } // noneed-lw

            if (width <= 500) { FontOpcX20X = 20; }
            else if (width > 500) { FontOpcX20X = (int)(width / 25); }
            else { FontOpcX20X = 20; } // noneed-lw

            if (width <= 500) { FontOpcX25X = 25; }
            else if (width > 500) { FontOpcX25X = (int)(width / 20); }
            else { FontOpcX25X = 25; } // noneed-lw

            // At width 501, 501 / 15 gives 33, so FontOpcX30X rises above its base of 30 as soon
            // as width passes 500.
            if (width <= 500) { FontOpcX30X = 30; }
            else if (width > 500) { FontOpcX30X = (int)(width / 15); }
            else { FontOpcX30X = 30; } // noneed-lw

            if (ScreenWidth <= 500) { FontOpcX50X = 50; }
            else if (ScreenWidth > 500) { FontOpcX50X = (int)ScreenWidth / 10; }
            else { FontOpcX50X = 50; } // noneed-lw

            // ScreenWidth holds the same width here; the cast truncates it before the integer
            // division, so 1000 gives 200 and 501 gives 100.
            if (ScreenWidth <= 500) { FontOpcX100X = 100; }
            else if (ScreenWidth > 500) { FontOpcX100X = (int)ScreenWidth / 5; }
            else { FontOpcX100X = 100; } // noneed-lw

            // Repeated calls with an unchanged size skip the list rebuild and orientation switch.
            // SWidth and SHeight are updated at the start of the block, so the next call compares
            // against this size.
            if ((width != SWidth) || (height != SHeight))
            {
                SWidth = width;
                SHeight = height;

                ScreenWidth = width;
                ScreenHeight = height;

                if (ShwDataList && PgCurStreem != "")
                {
                    // The current JSON string is parsed again on every resize rather than reusing
                    // the bound list, only while a result is stored (a new pick empties it).
                    List<sp_MobApp_ABC_Get> TXjsonres = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);

                    // The source is cleared before the new list is bound, so the ListView shows
                    // only the freshly parsed rows.
                    ItemsListView.ItemsSource = null;
                    // Rows are ordered by INTX_I, then by STRX_Q among rows with the same INTX_I,
                    // and copied into a list.
                    ItemsListView.ItemsSource = TXjsonres.OrderBy(x => x.INTX_I).ThenBy(x => x.STRX_Q).ToList();
                    
                    // ListCnt shows the row count in parentheses, e.g. ( 12 ); an empty JSON array
                    // gives ( 0 ) and zero totals and counts below.
                    ListCnt.Text = "( " + TXjsonres.Count().ToString() + " )";
                    ListRCcnt = TXjsonres.Count();
                    // Each total sums one int column over all rows. Enumerable.Sum on int uses
                    // checked arithmetic, so a total past int.MaxValue throws OverflowException.
                    ListTotB = TXjsonres.Sum(x => x.INTX_B);
                    ListTotC = TXjsonres.Sum(x => x.INTX_C);
                    ListTotD = TXjsonres.Sum(x => x.INTX_D);
                    ListTotF = TXjsonres.Sum(x => x.INTX_F);
                    ListTotE = TXjsonres.Sum(x => x.INTX_E);

                    // Rows are split by INTX_H: rows with 0 and rows with 1 are counted
                    // separately, and a row with any other value lands in neither count.
                    int itemHS0X = TXjsonres.Where(x => x.INTX_H == 0).Count();
                    int itemHS1X = TXjsonres.Where(x => x.INTX_H == 1).Count();

                    ListCntX_n.Text = itemHS0X.ToString();
                    ListCntX_o.Text = itemHS1X.ToString();
                }

                // The query-form list is refreshed only in form mode 1, only when at least one
                // caption field has been selected and a result is stored.
                if ((ShwFormWay == 1) && (FLDCapcntSlcd > 0) && PgCurStreem != "")
                {
                    // The JSON is parsed again, apart from the block above; when both blocks run,
                    // ListCnt.Text is written twice with the same count.
                    List<sp_MobApp_ABC_Get> TXjsonres = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);

                    ItemsListViewSQLqu.ItemsSource = null;
                    ItemsListViewSQLqu.ItemsSource = TXjsonres.OrderBy(x => x.INTX_I).ThenBy(x => x.STRX_Q).ToList();

                    ListCnt.Text = "( " + TXjsonres.Count().ToString() + " )";

                    try
                    {
                        // SumLst takes the INTX_F total. If the sum or the conversion throws, the
                        // empty catch leaves SumLst at its previous value, which GetShwFormWay
                        // sets to 0.
                        SumLst = TXjsonres.Sum(p => p.INTX_F).Equals(DBNull.Value) ? 0 : Convert.ToInt32(TXjsonres.Sum(p => p.INTX_F));
                    }
                    catch (Exception)
                    {
                    }
                }

                if (ShwListPikr)
                {
                    // Runs only while ShwListPikr is true, and only after a size change.
                    GetslcXtypX();
                }

                // Width greater than height counts as landscape; a square size, with width equal
                // to height, takes the portrait branch. Landscape uses FontOpcMicroCap for the
                // caption, lays both stacks out horizontally and clears HidLndScp.
                if (width > height)
                {
                    lblCap.FontSize = FontOpcMicroCap;
                    Stk4ScpRdySnDo.Orientation = StackOrientation.Horizontal;
                    Stk4ScpSlcRdyFrm.Orientation = StackOrientation.Horizontal;
                    HidLndScp = false;
                }
                else
                {
                    // Portrait uses FontOpcMedium for the caption, stacks both layouts vertically
                    // and sets HidLndScp true.
                    lblCap.FontSize = FontOpcMedium;
                    Stk4ScpRdySnDo.Orientation = StackOrientation.Vertical;
                    Stk4ScpSlcRdyFrm.Orientation = StackOrientation.Vertical;
                    HidLndScp = true;
                }
            }
        }

        #region Macrame_Sizes_Colors

        /// <summary>
        /// Each bindable property below stores its value in its backing field and raises
        /// PropertyChanged on every set, even when the value is unchanged, so each assignment in
        /// the resize handler notifies bound views.
        /// </summary>
        public double ScreenWidth
        {
            get { return this._screenWidth; }
            set
            {
                this._screenWidth = value;
                OnPropertyChanged(nameof(ScreenWidth));
            }
        }
        public double ScreenHeight
        {
            get { return this._screenHeight; }
            set
            {
                this._screenHeight = value;
                OnPropertyChanged(nameof(ScreenHeight));
            }
        }

        public int FontOpcHeigh
        {
            get { return this._fontOpcHeigh; }
            set
            {
                this._fontOpcHeigh = value;
                OnPropertyChanged(nameof(FontOpcHeigh));
            }
        }

        /// <summary>
        /// FontOpcDifBy is the width step added to the font sizes; the resize handler sets it
        /// before computing the sizes from it.
        /// </summary>
        public int FontOpcDifBy
        {
            get { return this._fontOpcDifBy; }
            set
            {
                this._fontOpcDifBy = value;
                OnPropertyChanged(nameof(FontOpcDifBy));
            }
        }

        public int FontOpcUsrNamSiz
        {
            get { return this._fontOpcUsrNamSiz; }
            set
            {
                this._fontOpcUsrNamSiz = value;
                OnPropertyChanged(nameof(FontOpcUsrNamSiz));
            }
        }
        public int FontOpcMicroCapSz
        {
            get { return this._fontOpcMicroCapSz; }
            set
            {
                this._fontOpcMicroCapSz = value;
                OnPropertyChanged(nameof(FontOpcMicroCapSz));
            }
        }
        public int FontOpcMicroCap
        {
            get { return this._fontOpcMicroCap; }
            set
            {
                this._fontOpcMicroCap = value;
                OnPropertyChanged(nameof(FontOpcMicroCap));
            }
        }

        public int FontOpcMicro
        {
            get { return this._fontOpcMicro; }
            set
            {
                this._fontOpcMicro = value;
                OnPropertyChanged(nameof(FontOpcMicro));
            }
        }
        public int FontOpcSmall
        {
            get { return this._fontOpcSmall; }
            set
            {
                this._fontOpcSmall = value;
                OnPropertyChanged(nameof(FontOpcSmall));
            }
        }
        public int FontOpcMedium
        {
            get { return this._fontOpcMedium; }
            set
            {
                this._fontOpcMedium = value;
                OnPropertyChanged(nameof(FontOpcMedium));
            }
        }
        public int FontOpcLarge
        {
            get { return this._fontOpcLarge; }
            set
            {
                this._fontOpcLarge = value;
                OnPropertyChanged(nameof(FontOpcLarge));
            }
        }

        public int FontOpcTitle
        {
            get { return this._fontOpcTitle; }
            set
            {
                this._fontOpcTitle = value;
                OnPropertyChanged(nameof(FontOpcTitle));
            }
        }

        /// <summary>
        /// HidLndScp is false in landscape and true in portrait, as set by the resize handler after
        /// a size change.
        /// </summary>
        public bool HidLndScp
        {
            get { return hidLndScp; }
            set
            {
                hidLndScp = value;
                OnPropertyChanged(nameof(HidLndScp));
            }
        }

        public int FontOpcX2X
        {
            get { return this._fontOpcX2X; }
            set
            {
                this._fontOpcX2X = value;
                OnPropertyChanged(nameof(FontOpcX2X));
            }
        }
        public int FontOpcX3X
        {
            get { return this._fontOpcX3X; }
            set
            {
                this._fontOpcX3X = value;
                OnPropertyChanged(nameof(FontOpcX3X));
            }
        }
        public int FontOpcX5X
        {
            get { return this._fontOpcX5X; }
            set
            {
                this._fontOpcX5X = value;
                OnPropertyChanged(nameof(FontOpcX5X));
            }
        }
        public int FontOpcX10X
        {
            get { return this._fontOpcX10X; }
            set
            {
                this._fontOpcX10X = value;
                OnPropertyChanged(nameof(FontOpcX10X));
            }
        }
        public int FontOpcX15X
        {
            get { return this._fontOpcX15X; }
            set
            {
                this._fontOpcX15X = value;
                OnPropertyChanged(nameof(FontOpcX15X));
            }
        }
        public int FontOpcX20X
        {
            get { return this._fontOpcX20X; }
            set
            {
                this._fontOpcX20X = value;
                OnPropertyChanged(nameof(FontOpcX20X));
            }
        }
        public int FontOpcX25X
        {
            get { return this._fontOpcX25X; }
            set
            {
                this._fontOpcX25X = value;
                OnPropertyChanged(nameof(FontOpcX25X));
            }
        }
        public int FontOpcX30X
        {
            get { return this._fontOpcX30X; }
            set
            {
                this._fontOpcX30X = value;
                OnPropertyChanged(nameof(FontOpcX30X));
            }
        }

        public int FontOpcX50X
        {
            get { return this._fontOpcX50X; }
            set
            {
                this._fontOpcX50X = value;
                OnPropertyChanged(nameof(FontOpcX50X));
            }
        }
        public int FontOpcX100X
        {
            get { return this._fontOpcX100X; }
            set
            {
                this._fontOpcX100X = value;
                OnPropertyChanged(nameof(FontOpcX100X));
            }
        }
        #endregion Macrame_Sizes

        bool shwListPikr, shwListSlcFldX;
        public bool ShwListPikr
        { get { return shwListPikr; } set { shwListPikr = value; OnPropertyChanged(nameof(ShwListPikr)); } }

        int fldSlcSlcdX;
        public int FldSlcSlcdX
        { get { return fldSlcSlcdX; } set { fldSlcSlcdX = value; OnPropertyChanged(nameof(FldSlcSlcdX)); } }
        public bool ShwListSlcFldX
        { get { return shwListSlcFldX; } set { shwListSlcFldX = value; OnPropertyChanged(nameof(ShwListSlcFldX)); } }

        public bool UsrAllowAnimiBegin
        {
            get { return this._usrAllowAnimiBegin; }
            set
            {
                this._usrAllowAnimiBegin = value;
                OnPropertyChanged(nameof(UsrAllowAnimiBegin));
            }
        }

        int cpylistCntJ;
        public int CpylistCntJ
        { get { return cpylistCntJ; } set { cpylistCntJ = value; OnPropertyChanged(nameof(CpylistCntJ)); } }

        bool frm0shwStrA;
        public bool Frm0ShwStrA
        { get { return frm0shwStrA; } set { frm0shwStrA = value; OnPropertyChanged(nameof(Frm0ShwStrA)); } }

        bool showInOut;
        public bool ShowInOut
        { get { return showInOut; } set { showInOut = value; OnPropertyChanged(nameof(ShowInOut)); } }

        bool shwStrA;
        public bool ShwStrA
        { get { return shwStrA; } set { shwStrA = value; OnPropertyChanged(nameof(ShwStrA)); } }

        int tmpsavedQu;
        public int TMPsavedQu
        { get { return tmpsavedQu; } set { tmpsavedQu = value; OnPropertyChanged(nameof(TMPsavedQu)); } }

        bool shwSavFormIcn;
        public bool ShwSavFormIcn
        { get { return shwSavFormIcn; } set { shwSavFormIcn = value; OnPropertyChanged(nameof(ShwSavFormIcn)); } }

        /// <summary>
        /// ShwDataList gates the main list refresh on resize; while it is false, ItemsListView
        /// keeps its last source.
        /// </summary>
        bool shwDataList;
        public bool ShwDataList
        { get { return shwDataList; } set { shwDataList = value; OnPropertyChanged(nameof(ShwDataList)); } }

        public string CapF1cap
        {
            get { return this._capF1cap; }
            set
            {
                this._capF1cap = value;
                OnPropertyChanged(nameof(CapF1cap));
            }
        }

        public string CapF2cap
        {
            get { return this._capF2cap; }
            set
            {
                this._capF2cap = value;
                OnPropertyChanged(nameof(CapF2cap));
            }
        }

        public string XtypPkrXInfo
        { get { return xtypPkrXInfo; } set { xtypPkrXInfo = value; OnPropertyChanged(nameof(XtypPkrXInfo)); } }

        int xtypPkrHasInfo;
        public int XtypPkrHasInfo
        { get { return xtypPkrHasInfo; } set { xtypPkrHasInfo = value; OnPropertyChanged(nameof(XtypPkrHasInfo)); } }

        int xtypPkrInfoShw;
        public int XtypPkrInfoShw
        { get { return xtypPkrInfoShw; } set { xtypPkrInfoShw = value; OnPropertyChanged(nameof(XtypPkrInfoShw)); } }

        /// <summary>
        /// ShwFormWay picks the form. Values 0, 1 and 2 each show one of the three stacks in
        /// GetShwFormWay, and only 1 lets a resize refresh ItemsListViewSQLqu.
        /// </summary>
        int shwFormWay;
        public int ShwFormWay
        { get { return shwFormWay; } set { shwFormWay = value; OnPropertyChanged(nameof(ShwFormWay)); } }

        int shwOrDeL;
        public int ShwOrDeL
        { get { return shwOrDeL; } set { shwOrDeL = value; OnPropertyChanged(nameof(ShwOrDeL)); } }

        public string XtpCap_1
        {
            get { return this._xtpCap_1; }
            set
            {
                this._xtpCap_1 = value;
                OnPropertyChanged(nameof(XtpCap_1));
            }
        }

        public string XtpCap_2
        {
            get { return this._xtpCap_2; }
            set
            {
                this._xtpCap_2 = value;
                OnPropertyChanged(nameof(XtpCap_2));
            }
        }

        public string XtpCap_3
        {
            get { return this._xtpCap_3; }
            set
            {
                this._xtpCap_3 = value;
                OnPropertyChanged(nameof(XtpCap_3));
            }
        }

        public string XtpCap_4
        {
            get { return this._xtpCap_4; }
            set
            {
                this._xtpCap_4 = value;
                OnPropertyChanged(nameof(XtpCap_4));
            }
        }

        public string XtpCap_5
        {
            get { return this._xtpCap_5; }
            set
            {
                this._xtpCap_5 = value;
                OnPropertyChanged(nameof(XtpCap_5));
            }
        }

        public string XtpCap_6
        {
            get { return this._xtpCap_6; }
            set
            {
                this._xtpCap_6 = value;
                OnPropertyChanged(nameof(XtpCap_6));
            }
        }
        public string XtpCap_7
        {
            get { return this._xtpCap_7; }
            set
            {
                this._xtpCap_7 = value;
                OnPropertyChanged(nameof(XtpCap_7));
            }
        }

        /// <summary>
        /// SumLst holds the INTX_F total of the form-mode list and is reset to 0 whenever
        /// GetShwFormWay runs.
        /// </summary>
        int _sumLst;
        public int SumLst
        {
            get { return this._sumLst; }
            set
            {
                this._sumLst = value;
                OnPropertyChanged(nameof(SumLst));
            }
        }

        public string SavedFrmCap
        {
            get { return this._savedFrmCap; }
            set
            {
                this._savedFrmCap = value;
                OnPropertyChanged(nameof(SavedFrmCap));
            }
        }

        /// <summary>
        /// ListRCcnt and the ListTot values below are filled from the parsed rows on each size
        /// change while the main list is shown.
        /// </summary>
        int listRCcnt;
        public int ListRCcnt
        { get { return listRCcnt; } set { listRCcnt = value; OnPropertyChanged(nameof(ListRCcnt)); } }

        int listTotB;
        public int ListTotB
        { get { return listTotB; } set { listTotB = value; OnPropertyChanged(nameof(ListTotB)); } }

        int listTotC;
        public int ListTotC
        { get { return listTotC; } set { listTotC = value; OnPropertyChanged(nameof(ListTotC)); } }

        int listTotD;
        public int ListTotD
        { get { return listTotD; } set { listTotD = value; OnPropertyChanged(nameof(ListTotD)); } }

        int listTotE;
        public int ListTotE
        { get { return listTotE; } set { listTotE = value; OnPropertyChanged(nameof(ListTotE)); } }

        int listTotF;
        public int ListTotF
        { get { return listTotF; } set { listTotF = value; OnPropertyChanged(nameof(ListTotF)); } }

        public string CurXtypXSlcd
        {
            get { return this._CurXtypXSlcd; }
            set
            {
                this._CurXtypXSlcd = value;
                OnPropertyChanged(nameof(CurXtypXSlcd));
            }
        }

        /// <summary>
        /// PgCurStreem holds the current result as a JSON array of sp_MobApp_ABC_Get rows; the
        /// resize handler treats an empty string as no result and skips both list refreshes.
        /// </summary>
        public string PgCurStreem
        {
            get { return this._pgCurStreem; }
            set
            {
                this._pgCurStreem = value;
                OnPropertyChanged(nameof(PgCurStreem));
            }
        }

        public string PgShwNam
        {
            get { return this._pgShwNam; }
            set
            {
                this._pgShwNam = value;
                OnPropertyChanged(nameof(PgShwNam));
            }
        }

        bool isBusy;
        public bool IsBusy
        { get { return isBusy; } set { isBusy = value; OnPropertyChanged(nameof(IsBusy)); } }

        bool sQLlikeStr;
        public bool SQLlikeStr
        { get { return sQLlikeStr; } set { sQLlikeStr = value; OnPropertyChanged(nameof(SQLlikeStr)); } }

        bool shw2num;
        public bool Shw2Numb
        { get { return shw2num; } set { shw2num = value; OnPropertyChanged(nameof(Shw2Numb)); } }

        int aPIxOpX;
        public int APIxOpX
        { get { return aPIxOpX; } set { aPIxOpX = value; OnPropertyChanged(nameof(APIxOpX)); } }

        bool shwAzOrd;
        public bool ShwAzOrd
        { get { return shwAzOrd; } set { shwAzOrd = value; OnPropertyChanged(nameof(ShwAzOrd)); } }

        bool shwOrdWay;
        public bool ShwOrdWay
        { get { return shwOrdWay; } set { shwOrdWay = value; OnPropertyChanged(nameof(ShwOrdWay)); } }

        bool dirRunLoad;
        public bool DirRunLoad
        { get { return dirRunLoad; } set { dirRunLoad = value; OnPropertyChanged(nameof(DirRunLoad)); } }

        /// <summary>
        /// Plays the caption pulse and spin, then the detail pulse, one after another. Each await
        /// lets the previous animation finish, so a full run takes about 50 + 30 + 200 + 100 + 100
        /// = 480 ms. Nothing plays while UsrAllowAnimiBegin is false. As an async void method it
        /// cannot be awaited by callers, and the empty catch keeps an exception from an animation
        /// from escaping it.
        /// </summary>
        private async void AnimiStartX()
        {
            try
            {
                if (UsrAllowAnimiBegin)
                {
                    await this.Animi_lblCap.ScaleTo(2, 50, Easing.SinInOut);
                    await this.Animi_lblCap.ScaleTo(1, 30, Easing.SinInOut);
                    await this.Animi_lblCap.RotateTo(360, 200, Easing.SinInOut);



                    await this.Animi_dtl.ScaleTo(2, 100, Easing.SinInOut);
                    await this.Animi_dtl.ScaleTo(1, 100, Easing.SinInOut);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows one form stack according to ShwFormWay: 0 shows StkRdyFrm, 1 shows StkSQLqu and 2
        /// shows StkSveFrm, each hiding the other two. SavedFrmCap and SumLst are reset on every
        /// call, even for other ShwFormWay values, which change no visibility.
        /// </summary>
        private void GetShwFormWay()
        {
            SavedFrmCap = "-";
            SumLst = 0;

            if (ShwFormWay == 0)
            {
                StkSQLqu.IsVisible = false; StkRdyFrm.IsVisible = true; StkSveFrm.IsVisible = false;
            }
            else if (ShwFormWay == 1)
            {
                // In mode 1 the query form is cleared only when TMPsavedQu is above 0. TMPsavedQu
                // is zeroed first, so a later call with the form already in use keeps the user's
                // entries.
                if (TMPsavedQu > 0)
                {
                    TMPsavedQu = 0;

                    // Every type picker goes back to index 0 and every caption entry is emptied.
                    slcXTypA.SelectedIndex = 0; EntCapA.Text = "";
                    slcXTypB.SelectedIndex = 0; EntCapB.Text = "";
                    slcXTypC.SelectedIndex = 0; EntCapC.Text = "";
                    slcXTypD.SelectedIndex = 0; EntCapD.Text = "";
                    slcXTypE.SelectedIndex = 0; EntCapE.Text = "";

                    slcXTypSUMfld.SelectedIndex = 0;

                    // The two condition buttons get their default captions back together with
                    // their pickers.
                    slcXTypWRB.SelectedIndex = 0; btnXTypWRB.Text = "أو";
                    slcXTypWRA.SelectedIndex = 0; btnXTypWRA.Text = "ان يكون";
                    slcXTypWRS.SelectedIndex = 0;

                    // The sum fragment goes back to the filler used when nothing is chosen, and
                    // the last one to W_OxR, the word id a row tap opens.
                    sQslcXTypF = " , anaStep ";
                    sQslcXTypG = " , W_OxR";

                    // The captions of the last two fields go back to the dash placeholder that
                    // SavedFrmCap also gets above.
                    XtpCap_6 = "-"; XtpCap_7 = "-";
                }

                StkSQLqu.IsVisible = true; StkRdyFrm.IsVisible = false; StkSveFrm.IsVisible = false;
            }
            else if (ShwFormWay == 2)
            {
                StkSQLqu.IsVisible = false; StkRdyFrm.IsVisible = false; StkSveFrm.IsVisible = true;
            }
        }
    }
}
