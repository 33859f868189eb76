/*
 * Code-behind for a Xamarin.Forms page that sizes its fonts and spacing to the screen and shows a
 * list of sp_MobApp_ABC_Get rows. It can also copy that list to the clipboard as text and fetch
 * two counts from a backend. On each size allocation it recomputes the bound size properties; only
 * when the size really changes does it rebind ItemsListView from the JSON in PgCurStreem and
 * switch the stacks between portrait and landscape. GetCopyShare reads back whatever ItemsListView
 * currently shows and builds the copy text in Settings.svDF_TMPcopyStreem. ShdAnaRef sends two GET
 * requests built from the private int, string and date fields, and stores each result both in a
 * page property and in Settings.
 */
using Newtonsoft.Json;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_3 : ContentPage
    {
        public string PGnAM = "Op_page_3";

        /// <summary>
        /// One client is kept for the page and reused by both requests in ShdAnaRef.
        /// </summary>
        readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// Read from Settings once, when the page object is built.
        /// </summary>
        public int UsrTypX = Settings.svSYS_UsrTyp;
        /// <summary>
        /// Operation code sent as the second path segment of the backend URL; ShdAnaRef sets it to
        /// 60 for the first request and 61 for the second.
        /// </summary>
        private int xOpX;
        /// <summary>
        /// intA to intE become five consecutive URL path segments; in this code only intA changes
        /// (ShdAnaRef sets it to the account number), and the others stay 0.
        /// </summary>
        private int intA;
        private int intB;
        private int intC;
        private int intD;
        private int intE;
        /// <summary>
        /// Read once when the page is built and sent as the last URL segment, so later changes to
        /// Settings.svSYS_CurAnaStep are not seen by this page.
        /// </summary>
        private readonly int anaStep = Settings.svSYS_CurAnaStep;
        /// <summary>
        /// The "-" default keeps each of these string path segments non-empty in the URL.
        /// </summary>
        private string strA = "-";
        private string strB = "-";
        private string strC = "-";
        private string strD = "-";
        private string strE = "-";
        private string datA = "";
        private string datB = "";
        /// <summary>
        /// Last size for which the rebind and orientation branch of OnSizeAllocated ran; both start
        /// at 0, so the first real allocation always enters that branch.
        /// </summary>
        private double SWidth;
        private double SHeight;

        /// <summary>
        /// Runs on every layout pass and recomputes all size properties each time, even when the
        /// size is unchanged; the list and stack work further down is guarded so it runs only when
        /// the size changes.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            ScreenWidth = width;
            ScreenHeight = height;

            // Stored globally so later page instances can read the width; this class's own
            // cpylistCntJ initializer uses it when a page is constructed.
            Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // Step added to every font size; for example, width 600 gives 600/70 = 8.57, truncated
            // to 8, and width 800 gives 800/60 = 13.33, giving 13. Width 450 or less always adds
            // 1.
            if (width <= 450) { FontOpcDifBy = (1); }
            else if (width > 450 && width < 700) { FontOpcDifBy = (int)(width / 70); }
            else if (width >= 700 && width < 900) { FontOpcDifBy = (int)(width / 60); }
            else if (width >= 900) { FontOpcDifBy = (int)(width / 50); }

            // Each size is base + user offset from Settings + step; with width 800 and a user
            // offset of 2, FontOpcSmall = 14 + 2 + 13 = 29 and FontOpcLarge = 22 + 2 + 13 = 37.
            FontOpcMicroCapSz = (7) + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = (10) + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = (14) + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = (17) + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = (22) + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;

            FontOpcUsrNamSiz = 11;
            // Ignores the user offset and halves the step with integer division: a step of 13
            // gives 10 + 6 = 16.
            FontOpcMicroCap = (10) + (FontOpcDifBy / 2);

            // Each spacing value below is a fixed number up to width 500 and a fraction of the
            // width above it; the final else is reached only when width is NaN, because both
            // comparisons are then false. For width 1000: X5X = 10, X2X = 4, X3X = 1000/150 = 6
            // (truncated).
            if (width <= 500) { FontOpcX5X = (5); }
            else if (width > 500) { FontOpcX5X = (int)(width / 100); }
            else { FontOpcX5X = (5); }

            if (width <= 500) { FontOpcX2X = (2); }
            else if (width > 500) { FontOpcX2X = (int)(width / 250); }
            else { FontOpcX2X = (2); }

            if (width <= 500) { FontOpcX3X = (3); }
            else if (width > 500) { FontOpcX3X = (int)(width / 150); }
            else { FontOpcX3X = (3); }

            // Width 1000 gives 100; width 500 or less gives 50.
            if (width <= 500) { FontOpcX50X = (50); }
            else if (width > 500) { FontOpcX50X = (int)(width / 10); }
            else { FontOpcX50X = (50); }

            if (width <= 500) { FontOpcX10X = (10); }
            else if (width > 500) { FontOpcX10X = (int)(width / 50); }
            else { FontOpcX10X = (10); }

            if (width <= 500) { FontOpcX15X = (15); }
            else if (width > 500) { FontOpcX15X = (int)(width / 33); }
            else { FontOpcX15X = (15); }

            // For width 1000: X15X = 1000/33 = 30, X20X = 40, X25X = 50, X30X = 66.
            if (width <= 500) { FontOpcX20X = (20); }
            else if (width > 500) { FontOpcX20X = (int)(width / 25); }
            else { FontOpcX20X = (20); }

            if (width <= 500) { FontOpcX25X = (25); }
            else if (width > 500) { FontOpcX25X = (int)(width / 20); }
            else { FontOpcX25X = (25); }

            if (width <= 500) { FontOpcX30X = (30); }
            else if (width > 500) { FontOpcX30X = (int)(width / 15); }
            else { FontOpcX30X = (30); }


            if (ScreenWidth <= 500) { FontOpcX50X = (50); }
            else if (ScreenWidth > 500) { FontOpcX50X = (int)(ScreenWidth / 10); }
            else { FontOpcX50X = (50); }

            // ScreenWidth was set to width at the top of this method, so this tracks width: 1000
            // gives 200, and 500 or less gives 100.
            if (ScreenWidth <= 500) { FontOpcX100X = (100); }
            else if (ScreenWidth > 500) { FontOpcX100X = (int)(ScreenWidth / 5); }
            else { FontOpcX100X = (100); }

            // Layout passes that repeat the same size stop here, so the list is not rebuilt on
            // every pass.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;
                ScreenWidth = width;
                ScreenHeight = height;

                // Assumes PgCurStreem holds a JSON array of rows whenever the list is shown; the
                // list is rebuilt from that string, not from the current ItemsSource.
                if (ShwListV)
                {
                    var lPgCurStreemD = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);
                    // Nulling ItemsSource first makes the view drop its current items before it
                    // binds the new list.
                    ItemsListView.ItemsSource = null;
                    // Rows are shown in ascending STRX_A order, and GetCopyShare later copies them
                    // in this same order.
                    ItemsListView.ItemsSource = lPgCurStreemD.OrderBy(x => x.STRX_A).ToList(); ;

                    // One label shows the row count and the other the sum of INTX_E over all rows.
                    ListCnt.Text = " ( " + lPgCurStreemD.Count().ToString() + " )";
                    ListlTRCnt.Text = "( " + lPgCurStreemD.Sum(c => c.INTX_E).ToString() + " )";
                }

                // Only width strictly greater than height counts as landscape, so a square size
                // takes the portrait branch; HidLndScp is true in portrait and false in landscape.
                if (width > height)
                {
                    lblCap.FontSize = FontOpcMicroCap;
                    Stk4ScpFndX.Orientation = StackOrientation.Horizontal;
                    Stk4ScpFndXZ.Orientation = StackOrientation.Horizontal;
                    Stk4ScpSuraFT.Orientation = StackOrientation.Horizontal;
                    Stk4ScpPoZ.Orientation = StackOrientation.Horizontal;
                    HidLndScp = false;
                }
                else
                {
                    lblCap.FontSize = FontOpcMedium;
                    Stk4ScpFndX.Orientation = StackOrientation.Vertical;
                    Stk4ScpFndXZ.Orientation = StackOrientation.Vertical;
                    Stk4ScpSuraFT.Orientation = StackOrientation.Vertical;
                    Stk4ScpPoZ.Orientation = StackOrientation.Vertical;
                    HidLndScp = true;
                }

            }


        }


        private double _screenWidth;
        /// <summary>
        /// Each property from here on stores its value and raises PropertyChanged with its own name
        /// so XAML bindings refresh; no setter compares with the old value, so every assignment
        /// notifies, even one that repeats the current value.
        /// </summary>
        public double ScreenWidth
        {
            set { _screenWidth = value; OnPropertyChanged("ScreenWidth"); }
            get { return _screenWidth; }
        }

        private double _screenHeight;
        public double ScreenHeight
        {
            set { _screenHeight = value; OnPropertyChanged("ScreenHeight"); }
            get { return _screenHeight; }
        }

        private int _fontOpcHeigh;
        public int FontOpcHeigh
        {
            get { return _fontOpcHeigh; }
            set { _fontOpcHeigh = value; OnPropertyChanged("FontOpcHeigh"); }
        }

        private int _fontOpcDifBy;
        public int FontOpcDifBy
        {
            get { return _fontOpcDifBy; }
            set { _fontOpcDifBy = value; OnPropertyChanged("FontOpcDifBy"); }
        }

        private int _fontOpcUsrNamSiz;
        public int FontOpcUsrNamSiz
        {
            get { return _fontOpcUsrNamSiz; }
            set { _fontOpcUsrNamSiz = value; OnPropertyChanged("FontOpcUsrNamSiz"); }
        }

        private int _fontOpcMicroCapSz;
        public int FontOpcMicroCapSz
        {
            get { return _fontOpcMicroCapSz; }
            set { _fontOpcMicroCapSz = value; OnPropertyChanged("FontOpcMicroCapSz"); }
        }

        private int _fontOpcMicroCap;
        public int FontOpcMicroCap
        {
            get { return _fontOpcMicroCap; }
            set { _fontOpcMicroCap = value; OnPropertyChanged("FontOpcMicroCap"); }
        }

        private int _fontOpcMicro;
        public int FontOpcMicro
        {
            get { return _fontOpcMicro; }
            set { _fontOpcMicro = value; OnPropertyChanged("FontOpcMicro"); }
        }

        private int _fontOpcSmall;
        public int FontOpcSmall
        {
            get { return _fontOpcSmall; }
            set { _fontOpcSmall = value; OnPropertyChanged("FontOpcSmall"); }
        }

        private int _fontOpcMedium;
        public int FontOpcMedium
        {
            get { return _fontOpcMedium; }
            set { _fontOpcMedium = value; OnPropertyChanged("FontOpcMedium"); }
        }

        private int _fontOpcLarge;
        public int FontOpcLarge
        {
            get { return _fontOpcLarge; }
            set { _fontOpcLarge = value; OnPropertyChanged("FontOpcLarge"); }
        }

        private int _fontOpcTitle;
        public int FontOpcTitle
        {
            get { return _fontOpcTitle; }
            set { _fontOpcTitle = value; OnPropertyChanged("FontOpcTitle"); }
        }

        private bool hidLndScp;
        public bool HidLndScp
        {
            get { return hidLndScp; }
            set { hidLndScp = value; OnPropertyChanged("HidLndScp"); }
        }

        private int _fontOpcX2X;
        public int FontOpcX2X
        {
            get { return _fontOpcX2X; }
            set { _fontOpcX2X = value; OnPropertyChanged("FontOpcX2X"); }
        }


        private int _fontOpcX3X;
        public int FontOpcX3X
        {
            get { return _fontOpcX3X; }
            set { _fontOpcX3X = value; OnPropertyChanged("FontOpcX3X"); }
        }


        private int _fontOpcX5X;
        public int FontOpcX5X
        {
            get { return _fontOpcX5X; }
            set { _fontOpcX5X = value; OnPropertyChanged("FontOpcX5X"); }
        }

        private int _fontOpcX10X;
        public int FontOpcX10X
        {
            get { return _fontOpcX10X; }
            set { _fontOpcX10X = value; OnPropertyChanged("FontOpcX10X"); }
        }

        private int _fontOpcX15X;
        public int FontOpcX15X
        {
            get { return _fontOpcX15X; }
            set { _fontOpcX15X = value; OnPropertyChanged("FontOpcX15X"); }
        }

        private int _fontOpcX20X;
        public int FontOpcX20X
        {
            get { return _fontOpcX20X; }
            set { _fontOpcX20X = value; OnPropertyChanged("FontOpcX20X"); }
        }


        private int _fontOpcX25X;
        public int FontOpcX25X
        {
            get { return _fontOpcX25X; }
            set { _fontOpcX25X = value; OnPropertyChanged("FontOpcX25X"); }
        }

        private int _fontOpcX30X;
        public int FontOpcX30X
        {
            get { return _fontOpcX30X; }
            set { _fontOpcX30X = value; OnPropertyChanged("FontOpcX30X"); }
        }

        private int _fontOpcX50X;
        public int FontOpcX50X
        {
            get { return _fontOpcX50X; }
            set { _fontOpcX50X = value; OnPropertyChanged("FontOpcX50X"); }
        }

        private int _fontOpcX100X;
        public int FontOpcX100X
        {
            get { return _fontOpcX100X; }
            set { _fontOpcX100X = value; OnPropertyChanged("FontOpcX100X"); }
        }


        private bool _shwCpyB4Cpy;
        public bool ShwCpyB4Cpy
        {
            get { return _shwCpyB4Cpy; }
            set { _shwCpyB4Cpy = value; OnPropertyChanged("ShwCpyB4Cpy"); }
        }

        /// <summary>
        /// Starts at 1000 when the stored display width is over 600 and at 300 otherwise, using
        /// whatever width Settings holds when the page is constructed; GetCopyShare later
        /// overwrites it with row counts.
        /// </summary>
        private int cpylistCntJ = ((Settings.svSYS_FontOpcDisplyWidth > 600) ? 1000 : 300);
        public int CpylistCntJ { set { cpylistCntJ = value; OnPropertyChanged("CpylistCntJ"); } get { return cpylistCntJ; } }

        private bool _usrAllowAnimiBegin;
        public bool UsrAllowAnimiBegin
        {
            get { return _usrAllowAnimiBegin; }
            set { _usrAllowAnimiBegin = value; OnPropertyChanged("UsrAllowAnimiBegin"); }
        }

        private bool findShwX = false;
        public bool FindShwX { set { findShwX = value; OnPropertyChanged("FindShwX"); } get { return findShwX; } }


        private int srthTyp;
        public int SrthTyp { set { srthTyp = value; OnPropertyChanged("SrthTyp"); } get { return srthTyp; } }

        private bool shwXpik;
        public bool ShwXpik { set { shwXpik = value; OnPropertyChanged("ShwXpik"); } get { return shwXpik; } }



        private string _xtpCap_1;
        public string XtpCap_1 { set { _xtpCap_1 = value; OnPropertyChanged("XtpCap_1"); } get { return _xtpCap_1; } }

        private string _xtpCap_2;
        public string XtpCap_2 { set { _xtpCap_2 = value; OnPropertyChanged("XtpCap_2"); } get { return _xtpCap_2; } }

        private string _xtpCap_3;
        public string XtpCap_3 { set { _xtpCap_3 = value; OnPropertyChanged("XtpCap_3"); } get { return _xtpCap_3; } }

        private string _xtpCap_4;
        public string XtpCap_4 { set { _xtpCap_4 = value; OnPropertyChanged("XtpCap_4"); } get { return _xtpCap_4; } }

        private string _xtpCap_5;
        public string XtpCap_5 { set { _xtpCap_5 = value; OnPropertyChanged("XtpCap_5"); } get { return _xtpCap_5; } }

        private string _xtpCap_6;
        public string XtpCap_6 { set { _xtpCap_6 = value; OnPropertyChanged("XtpCap_6"); } get { return _xtpCap_6; } }

        private string _xtpCap_7;
        public string XtpCap_7 { set { _xtpCap_7 = value; OnPropertyChanged("XtpCap_7"); } get { return _xtpCap_7; } }


        private string _pgCurStreem;
        public string PgCurStreem { set { _pgCurStreem = value; OnPropertyChanged("PgCurStreem"); } get { return _pgCurStreem; } }


        private string _pgShwNam;
        public string PgShwNam { set { _pgShwNam = value; OnPropertyChanged("PgShwNam"); } get { return _pgShwNam; } }

        private int _tmpAccNo = -1;
        public int tmpAccNo { set { _tmpAccNo = value; OnPropertyChanged("tmpAccNo"); } get { return _tmpAccNo; } }

        /// <summary>
        /// -1 marks a count that has not been fetched yet; ShdAnaRef sets it to 0 before each
        /// request, so a failed request leaves 0 rather than -1.
        /// </summary>
        private int spSrch3Cnt = -1;
        public int SpSrch3Cnt { set { spSrch3Cnt = value; OnPropertyChanged("SpSrch3Cnt"); } get { return spSrch3Cnt; } }

        private int pubSrch3Cnt = -1;
        public int PubSrch3Cnt { set { pubSrch3Cnt = value; OnPropertyChanged("PubSrch3Cnt"); } get { return pubSrch3Cnt; } }

        private int srchFilNo = 1;
        public int SrchFilNo { set { srchFilNo = value; OnPropertyChanged("SrchFilNo"); } get { return srchFilNo; } }

        private string _srchFilNam = "SN";
        public string SrchFilNam { set { _srchFilNam = value; OnPropertyChanged("SrchFilNam"); } get { return _srchFilNam; } }


        private int _op43vs1op0vt2;
        public int Op43vs1op0vt2 { set { _op43vs1op0vt2 = value; OnPropertyChanged("Op43vs1op0vt2"); } get { return _op43vs1op0vt2; } }


        private bool isSavedXWOxRX = false;
        public bool IsSavedXWOxRX { set { isSavedXWOxRX = value; OnPropertyChanged("IsSavedXWOxRX"); } get { return isSavedXWOxRX; } }

        private bool isSavedGAF = false;
        public bool IsSavedGAF { set { isSavedGAF = value; OnPropertyChanged("IsSavedGAF"); } get { return isSavedGAF; } }

        private bool isSavedGAT = false;
        public bool IsSavedGAT { set { isSavedGAT = value; OnPropertyChanged("IsSavedGAT"); } get { return isSavedGAT; } }


        private bool isBusy;
        public bool IsBusy { set { isBusy = value; OnPropertyChanged("IsBusy"); } get { return isBusy; } }


        private int srch3SuraF;
        public int Srch3SuraF { set { srch3SuraF = value; OnPropertyChanged("Srch3SuraF"); } get { return srch3SuraF; } }

        private int srch3SuraFAya;
        public int Srch3SuraFAya { set { srch3SuraFAya = value; OnPropertyChanged("Srch3SuraFAya"); } get { return srch3SuraFAya; } }

        private int srch3SuraFW;
        public int Srch3SuraFW { set { srch3SuraFW = value; OnPropertyChanged("Srch3SuraFW"); } get { return srch3SuraFW; } }


        private int srch3SuraT;
        public int Srch3SuraT { set { srch3SuraT = value; OnPropertyChanged("Srch3SuraT"); } get { return srch3SuraT; } }

        private int srch3SuraTAya;
        public int Srch3SuraTAya { set { srch3SuraTAya = value; OnPropertyChanged("Srch3SuraTAya"); } get { return srch3SuraTAya; } }

        private int srch3SuraTW;
        public int Srch3SuraTW { set { srch3SuraTW = value; OnPropertyChanged("Srch3SuraTW"); } get { return srch3SuraTW; } }


        private bool shwAzOrd;
        public bool ShwAzOrd { set { shwAzOrd = value; OnPropertyChanged("ShwAzOrd"); } get { return shwAzOrd; } }


        private int fWOxRF;
        public int FWOxRF { set { fWOxRF = value; OnPropertyChanged("FWOxRF"); } get { return fWOxRF; } }

        private int tWOxRT;
        public int TWOxRT { set { tWOxRT = value; OnPropertyChanged("TWOxRT"); } get { return tWOxRT; } }

        private int xWOxRX;
        public int XWOxRX { set { xWOxRX = value; OnPropertyChanged("XWOxRX"); } get { return xWOxRX; } }

        private int xWOxRZ;
        public int XWOxRZ { set { xWOxRZ = value; OnPropertyChanged("XWOxRZ"); } get { return xWOxRZ; } }


        private bool shwPoz;
        public bool ShwPoz { set { shwPoz = value; OnPropertyChanged("ShwPoz"); } get { return shwPoz; } }


        private int srchFWOxR;
        public int SrchFWOxR { set { srchFWOxR = value; OnPropertyChanged("SrchFWOxR"); } get { return srchFWOxR; } }

        private int srchTWOxR;
        public int SrchTWOxR { set { srchTWOxR = value; OnPropertyChanged("SrchTWOxR"); } get { return srchTWOxR; } }


        /// <summary>
        /// Setting this swaps the captions (search or back) and icons on both the portrait and the
        /// landscape controls; the field is assigned first because the check reads it back through
        /// the getter. It does not rebind the list itself.
        /// </summary>
        private bool shwListV;
        public bool ShwListV
        {
            set
            {
                shwListV = value;

                if (ShwListV)
                {
                    FndEntryX.Text = "عودة"; FndEntryX4SCP.Text = "عودة";
                    btnShowStatus.Source = "goD.png"; btnShowStatus4SCP.Source = "goD.png";
                }
                else
                {
                    FndEntryX.Text = "بحث"; FndEntryX4SCP.Text = "بحث";
                    btnShowStatus.Source = "Send.png"; btnShowStatus4SCP.Source = "Send.png";
                }

                OnPropertyChanged("ShwListV");
            }
            get { return shwListV; }
        }


        private bool shwSuraID;
        public bool ShwSuraID { set { shwSuraID = value; OnPropertyChanged("ShwSuraID"); } get { return shwSuraID; } }


        private bool shwOrdWay;
        public bool ShwOrdWay { set { shwOrdWay = value; OnPropertyChanged("ShwOrdWay"); } get { return shwOrdWay; } }


        private bool dirRunLoad = false;
        public bool DirRunLoad { set { dirRunLoad = value; OnPropertyChanged("DirRunLoad"); } get { return dirRunLoad; } }

        private int addPozPrp;
        public int AddPozPrp { set { addPozPrp = value; OnPropertyChanged("AddPozPrp"); } get { return addPozPrp; } }



        /// <summary>
        /// Plays a pulse and spin on the caption and then a pulse on the detail element, one step
        /// after another for about 480 ms in total, and only when UsrAllowAnimiBegin is set.
        /// RotateTo sets an absolute angle, so a later call with the rotation still at 360 does not
        /// spin again. Errors are swallowed, and async void means callers cannot await it.
        /// </summary>
        private async void AnimiStartX()
        {
            try
            {
                if (UsrAllowAnimiBegin)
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
        /// Builds the copy text in this order: a header from Settings and PgShwNam, a caption row,
        /// one line per shown row, then a totals footer. It puts the text on the clipboard, shows
        /// it in a dialog if Settings asks for that, and then shows a snackbar.
        /// </summary>
        private async System.Threading.Tasks.Task GetCopyShare()
        {
            IsBusy = true;

            string myLineCopys = "";
            Settings.svDF_TMPcopyStreem = "";
            Settings.svDF_TMPcopyStreem = Settings.svSYS_SchoNam + Environment.NewLine +
                                        " ----- <( " + Settings.svSYS_CurAnaStepNam + " )> ----- " + Environment.NewLine +
                                        Settings.svSYS_SchoNem + Environment.NewLine +
                                        " --------------------- " + Environment.NewLine +
                                        PgShwNam + Environment.NewLine +
                                        " -------------- " + Environment.NewLine + Environment.NewLine;

            CpylistCntJ = 0;
            // Serializing ItemsSource and reading it back produces a typed list whatever
            // collection type the view holds; a null ItemsSource serializes to "null",
            // deserializes to null, and so becomes an empty list.
            List<sp_MobApp_ABC_Get> lPgCurStreem = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(JsonConvert.SerializeObject(ItemsListView.ItemsSource)) ?? new List<sp_MobApp_ABC_Get>();

            // Set to the row count and decremented once per row in the loop, so during the loop it
            // counts the rows still left to copy.
            CpylistCntJ = lPgCurStreem.Count();

            // Taken before the loop so the footer can show the total of INTX_E.
            int x_e_Count = lPgCurStreem.Sum(x => x.INTX_E);
            Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem +
                                             Environment.NewLine + " | موضع | الكلمة | السورة | الآية | ترتيب | احرف" + Environment.NewLine;

            IsBusy = true;
            int i_Erx = 0;
            try
            {
                foreach (sp_MobApp_ABC_Get Lp in lPgCurStreem)
                {
                    string x_Axt, x_Bxt, x_Cxt, x_Dxt, x_Exi, x_Ent;

                    CpylistCntJ--;

                    x_Axt = "";
                    x_Bxt = "";
                    x_Cxt = "";
                    x_Dxt = "";
                    x_Exi = "";
                    x_Ent = "";

                    // A field whose text comes out empty is left out together with its separator.
                    x_Axt = Lp.STRX_A == null ? "" : Lp.STRX_A;
                    x_Bxt = Lp.INTX_B.ToString() == null ? "" : (Lp.INTX_B.ToString());
                    x_Cxt = Lp.STRX_B == null ? "" : Lp.STRX_B;
                    x_Dxt = Lp.INTX_C.ToString() == null ? "" : Lp.INTX_C.ToString();
                    x_Exi = Lp.INTX_D.ToString() == null ? "" : Lp.INTX_D.ToString();
                    x_Ent = Lp.INTX_E.ToString() == null ? "" : Lp.INTX_E.ToString();

                    // For a row with INTX_A 3, STRX_A "x", INTX_B 2, STRX_B "y", INTX_C 5, INTX_D
                    // 1 and INTX_E 4, the line reads "3 ||   | x - 2 | y | 5 | 1 | 4 ".
                    myLineCopys = Lp.INTX_A.ToString() + " ||  "
                                + (x_Axt != "" ? " | " + x_Axt : "")
                                + (x_Bxt != "" ? " - " + x_Bxt : "")
                                + (x_Cxt != "" ? " | " + x_Cxt : "")
                                + (x_Dxt != "" ? " | " + x_Dxt : "")
                                + (x_Exi != "" ? " | " + x_Exi : "")
                                + (x_Ent != "" ? " | " + x_Ent : "")
                                + " " + Environment.NewLine;

                    // The extra newline leaves a blank line between copied rows.
                    Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem + myLineCopys + Environment.NewLine;
                }
            }
            catch (Exception) { i_Erx = 1; }

            // If any row failed, an alert is shown and the method returns before anything reaches
            // the clipboard.
            if (i_Erx == 1)
            {
                await DisplayAlert("خطأ", "  لم يتم النسخ", "ok");
                return;
            }

            CpylistCntJ = 0;
            // Footer with the row count and the INTX_E total computed before the loop; for 12 rows
            // totalling 57 it shows 12 and 57.
            Settings.svDF_TMPcopyStreem = Settings.svDF_TMPcopyStreem +
                                    "--- الكلمات<(( "
                                    + lPgCurStreem.Count().ToString() + " ))>  --- الأحرف<(( "
                                    + x_e_Count.ToString() + " ))> ---"
                                    + Environment.NewLine
                                    + Environment.NewLine;

            await Clipboard.SetTextAsync(Settings.svDF_TMPcopyStreem);

            // Uses the Settings flag, not this page's ShwCpyB4Cpy property, to decide whether to
            // preview the copied text.
            if (Settings.svSYS_ShwCpyB4Cpy)
            {
                await DisplayAlert(("عرض ما تم نسخه") + Environment.NewLine, Settings.svDF_TMPcopyStreem, "موافق");
            }

            try
            {

                // The snackbar lasts two seconds, and its single action, which has empty text,
                // opens a confirmation alert; any failure while showing it is ignored, so IsBusy
                // is still cleared afterwards.
                var snackbarActionOptions = new SnackBarActionOptions()
                {
                    Action = () => DisplayAlert("تنبيه", ("تم النسخ الى ذاكرة الجهاز "), "موافق"),
                    Text = "",
                    ForegroundColor = Xamarin.Forms.Color.Brown
                };

                SnackBarOptions snackbarOptions = new SnackBarOptions()
                {
                    MessageOptions = new MessageOptions()
                    {
                        Foreground = Xamarin.Forms.Color.White,
                        Padding = 10,
                        Message = ("تم النسخ الى ذاكرة الجهاز ")
                    },
                    BackgroundColor = Xamarin.Forms.Color.Silver,
                    Duration = TimeSpan.FromSeconds(2),
                    Actions = new[] { snackbarActionOptions }
                };
                await this.DisplaySnackBarAsync(snackbarOptions);
            }
            catch (Exception) { }

            IsBusy = false;
        }


        /// <summary>
        /// Fetches two counts from the same endpoint, first with operation 60 and then with 61, and
        /// takes INTX_A of the first returned row each time. Each request has its own try block, so
        /// a failure in the first does not stop the second. A failed request or an empty result
        /// leaves that count at 0 and clears IsBusy.
        /// </summary>
        public async void ShdAnaRef()
        {
            try
            {
                xOpX = 60;
                Settings.svSYS_PubSrch3Cnt = 0;
                PubSrch3Cnt = 0;
                // The path is base/api/SpAdABCGet/ followed by SchoXno, the operation, intA to
                // intE, strA to strE, datA, datB and anaStep, each as its own segment in that
                // order.
                var SvW0x = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                var lPgCurStreemD = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(await httpClient.GetStringAsync(SvW0x));
                // Stored both on the page for binding and in Settings so other code can read it.
                PubSrch3Cnt = Convert.ToInt32(lPgCurStreemD[0].INTX_A);
                Settings.svSYS_PubSrch3Cnt = PubSrch3Cnt;
            }
            catch (Exception) { IsBusy = false; }
            try
            {
                Settings.svSYS_SpSrch3Cnt = 0;
                SpSrch3Cnt = 0;
                xOpX = 61;
                // intA keeps the account number after this call, so any later call to ShdAnaRef
                // also sends it in the operation 60 request.
                intA = Settings.svSYS_AccNo;
                var SvW0x = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                var lPgCurStreemD = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(await httpClient.GetStringAsync(SvW0x));
                SpSrch3Cnt = Convert.ToInt32(lPgCurStreemD[0].INTX_A);
                Settings.svSYS_SpSrch3Cnt = SpSrch3Cnt;
            }
            catch (Exception) { IsBusy = false; }

        }

    }
}
