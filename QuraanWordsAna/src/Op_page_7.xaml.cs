/*
 * Shows an analysis page that binds to itself, fills two pick lists from JSON strings kept in
 * Settings, and asks the backend for two search counts as soon as it is built. Most of the class
 * is bindable properties that raise change notification. OnSizeAllocated recomputes font and
 * spacing sizes from the width on every layout pass. Only when the size has changed does it
 * rebuild each list from its stored JSON and switch stack orientations for landscape or portrait.
 * ShdAnaRef runs two GET requests one after the other, sharing the op-code and parameter fields,
 * and writes each count to a property and back to Settings, while two MessagingCenter handlers
 * refresh or clear the search-file fields.
 */
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.ObjectModel;
using System.Net.Http;
using System.Runtime.CompilerServices;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace QuraanWordsAna.Views
{ 
        [XamlCompilation(XamlCompilationOptions.Compile)]
        public partial class Op_page_7 : ContentPage

    {
        public string PGnAM = "Op_page_7";
        /// <summary>
        /// Read once at construction and sent as the last path segment of every request in
        /// ShdAnaRef, so a later change to the setting is not seen by this page instance.
        /// </summary>
        readonly int anaStep = Settings.svSYS_CurAnaStep;
        /// <summary>
        /// xOpX picks which backend operation a request runs (143 or 144 in ShdAnaRef), and intA to
        /// intE fill the five integer path segments; being fields, a value set for one request
        /// carries into the next, as intA does after the 144 call.
        /// </summary>
        int xOpX, intA, intB, intC, intD, intE, intF, intG;
        /// <summary>
        /// The "-" defaults keep the five string path segments non-empty, so each request URL keeps
        /// its fixed number of segments.
        /// </summary>
        string strA = "-", strB = "-", strC = "-", strD = "-", strE = "-", strF = "-", strG = "-", strNotX = "-";
        /// <summary>
        /// Both are set to the same selected date in the constructor and fill the two date segments
        /// of each request.
        /// </summary>
        string datA = "", datB = "";
        /// <summary>
        /// Last size handled by OnSizeAllocated; both start at 0, so the first real layout pass
        /// always counts as a change and builds the lists.
        /// </summary>
        double SWidth, SHeight;
        int StopSlcBox, FLDCapcntSlcd;
        string SQLstrE = "", StreemListViewWFnd, FilSpAtxt = "-", FilSpBtxt = "-";
        string sQslcXTypA = "", sQslcXTypB = "", sQslcXTypC = "", sQslcXTypD = "", sQslcXTypE = "", sQslcXTypF = "", sQslcXTypG = "";
        int sQslcXTypAnm, sQslcXTypBnm, sQslcXTypCnm, sQslcXTypDnm, sQslcXTypEnm;

        public Op_page_7()
        {
            // Must come first, since every named control used below is created by it.
            InitializeComponent();
            // Binding to the page itself lets the XAML reach the properties declared below, each
            // of which raises OnPropertyChanged when set.
            BindingContext = this;
            ItemsListView.ItemTemplate = new DataTemplate(CreateCountRowCell);
            ItemsListViewA.ItemTemplate = new DataTemplate(CreateRecordCell);
            ItemsListViewOUT.ItemTemplate = CreateEntryTemplate();
            ItemsListViewWFnd.ItemTemplate = CreatePollOptionTemplate();
            ItemsListViewSlcFldX.ItemTemplate = new DataTemplate(new ro().LoadDataTemplate);
            xUsrNam.Text = Settings.svSYS_CurAnaStepNam;
            PgShwNam = Settings.svDF_OpraTYPNamShW;
            datA = Settings.svSYS_DatSlct;
            datB = Settings.svSYS_DatSlct;
            tmpAccNo = Settings.svSYS_AccNo;
            // Convert.ToBoolean(string) returns false for null and accepts only "True" or "False"
            // in any letter case; any other stored text throws here, outside a try, and the page
            // is not created.
            UsrAllowAnimiBegin = Convert.ToBoolean(Settings.svSYS_UsrAllowAnimiBegin);

            // The own search files come from the op 148 rows Op_page_0 fetched before opening
            // this page; the field list takes the 10/8 rows tagged "OP7", as OnSizeAllocated does.
            try { slcSrchNo.ItemsSource = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_148_Streem).OrderByDescending(x => x.INTX_A).ToList(); } catch (Exception) { }
            // Keeps rows whose INTX_B is above 0 and below 900 and whose STRX_B is "OP7", ordered
            // by STRX_D, then INTX_D, then INTX_A; a missing or malformed setting leaves the list
            // without a source because the exception is swallowed.
            try { ItemsListViewSlcFldX.ItemsSource = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_XTyp10x8_Streem).Where(x => x.INTX_B < 900 && x.INTX_B > 0 && x.STRX_B == "OP7").OrderBy(x => x.STRX_D).ThenBy(x => x.INTX_D).ThenBy(x => x.INTX_A).ToList(); } catch (Exception) { }

            // ShdAnaRef is async void and not awaited, so the constructor returns before either
            // count arrives; the counts appear later through property change notification.
            ShdAnaRef();
            // Plays only when the setting read above is true.
            AnimiStartX();

            // Op_page_7_upd sends these on every close and after it deletes the file.
            MessagingCenter.Subscribe<App>(Application.Current, "OnFileCreated", sender => {
                // The handler copies the file number and name from Settings into bound properties,
                // so whoever sends the message must have saved them there first.
                SrchFilNo = Settings.svDF_SrchFilNo;
                SrchFilNam = Settings.svDF_SrchFilNam;
            });
            MessagingCenter.Subscribe<App>(Application.Current, "OnFileDeleted", sender => {
                // The clear runs only when the stored file number is 0; a delete message with any
                // other number leaves every field and list as it is.
                if (Settings.svDF_SrchFilNo == 0)
                {
                    SrchCntFindA = "0"; SrchCntFindB = "0";
                    SrchFilNam = "- - - "; SrchFilNotX = "-"; SrchFilNotXBy = "-";
                    // Turning this off also stops OnSizeAllocated from rebuilding ItemsListView
                    // from PgCurStreem.
                    ShwAnaList = false;
                    // Only the list sources are cleared, not ListViewAStreem or ListViewBStreem,
                    // so a later size change refills both lists from those strings.
                    ItemsListViewA.ItemsSource = null; ItemsListViewOUT.ItemsSource = null;
                }
            });
        }

        /// <summary>
        /// Bound page width; OnSizeAllocated sets it on every pass and again inside the size-change
        /// block.
        /// </summary>
        public double ScreenWidth
        {
            get { return _screenWidth; }
            set
            {
                _screenWidth = value;
                OnPropertyChanged(nameof(ScreenWidth));
            }
        }
        /// <summary>
        /// Field initializers run before the constructor body, so this reads the main page's width
        /// at that moment and needs Application.Current.MainPage to exist when this page is
        /// created.
        /// </summary>
        double _screenWidth = Application.Current.MainPage.Width;


        public double ScreenHeight
        {
            get { return _screenHeight; }
            set
            {
                _screenHeight = value;
                OnPropertyChanged(nameof(ScreenHeight));
            }
        }
        double _screenHeight = Application.Current.MainPage.Height;

        public int FontOpcHeigh
        {
            get { return _fontOpcHeigh; }
            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged(nameof(FontOpcHeigh));
            }
        }
        int _fontOpcHeigh = 20;
        /// <summary>
        /// Width-based step added to the font sizes: 1 up to 450 wide, otherwise the width divided
        /// by 70, 60 or 50 depending on the band.
        /// </summary>
        public int FontOpcDifBy
        {
            get { return _fontOpcDifBy; }
            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged(nameof(FontOpcDifBy));
            }
        }
        int _fontOpcDifBy;
        public int FontOpcUsrNamSiz
        {
            get { return _fontOpcUsrNamSiz; }
            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged(nameof(FontOpcUsrNamSiz));
            }
        }
        int _fontOpcUsrNamSiz = 12;

        public int FontOpcMicroCapSz
        {
            get { return _fontOpcMicroCapSz; }
            set
            {
                _fontOpcMicroCapSz = value;
                OnPropertyChanged(nameof(FontOpcMicroCapSz));
            }
        }
        int _fontOpcMicroCapSz = 12;
        /// <summary>
        /// Grows at half the rate of the other sizes (10 plus half the step, integer division) and
        /// is the caption size used in landscape.
        /// </summary>
        public int FontOpcMicroCap
        {
            get { return _fontOpcMicroCap; }
            set
            {
                _fontOpcMicroCap = value;
                OnPropertyChanged(nameof(FontOpcMicroCap));
            }
        }
        int _fontOpcMicroCap = 12;
        /// <summary>
        /// FontOpcMicroCapSz, FontOpcMicro, FontOpcSmall, FontOpcMedium and FontOpcLarge keep these
        /// defaults only until the first layout pass replaces them.
        /// </summary>
        public int FontOpcMicro
        {
            get { return _fontOpcMicro; }
            set
            {
                _fontOpcMicro = value;
                OnPropertyChanged(nameof(FontOpcMicro));
            }
        }
        int _fontOpcMicro = 12;
        public int FontOpcSmall
        {
            get { return _fontOpcSmall; }
            set
            {
                _fontOpcSmall = value;
                OnPropertyChanged(nameof(FontOpcSmall));
            }
        }
        int _fontOpcSmall = 16;
        public int FontOpcMedium
        {
            get { return _fontOpcMedium; }
            set
            {
                _fontOpcMedium = value;
                OnPropertyChanged(nameof(FontOpcMedium));
            }
        }
        int _fontOpcMedium = 20;
        public int FontOpcLarge
        {
            get { return _fontOpcLarge; }
            set
            {
                _fontOpcLarge = value;
                OnPropertyChanged(nameof(FontOpcLarge));
            }
        }
        int _fontOpcLarge = 24;
        /// <summary>
        /// OnSizeAllocated leaves this and FontOpcHeigh at their defaults.
        /// </summary>
        public int FontOpcTitle
        {
            get { return _fontOpcTitle; }
            set
            {
                _fontOpcTitle = value;
                OnPropertyChanged(nameof(FontOpcTitle));
            }
        }
        int _fontOpcTitle = 26;



        /// <summary>
        /// True in portrait or square layouts and false in landscape, as set by OnSizeAllocated.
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
        bool hidLndScp = false;

        /// <summary>
        /// Each FontOpcX value keeps its own default up to a width of 500 and above that becomes
        /// the width divided by a fixed divisor; at 501 wide most stay at their defaults (501/50
        /// gives 10 for X10X) while X30X jumps to 33, and at 1000 wide X10X is 20 and X30X is 66.
        /// </summary>
        public int FontOpcX2X
        {
            get { return _fontOpcX2X; }
            set
            {
                _fontOpcX2X = value;
                OnPropertyChanged(nameof(FontOpcX2X));
            }
        }
        int _fontOpcX2X = 2;
        public int FontOpcX3X
        {
            get { return _fontOpcX3X; }
            set
            {
                _fontOpcX3X = value;
                OnPropertyChanged(nameof(FontOpcX3X));
            }
        }
        int _fontOpcX3X = 3;
        public int FontOpcX5X
        {
            get { return _fontOpcX5X; }
            set
            {
                _fontOpcX5X = value;
                OnPropertyChanged(nameof(FontOpcX5X));
            }
        }
        int _fontOpcX5X = 5;
        public int FontOpcX10X
        {
            get { return _fontOpcX10X; }
            set
            {
                _fontOpcX10X = value;
                OnPropertyChanged(nameof(FontOpcX10X));
            }
        }
        int _fontOpcX10X = 10;
        public int FontOpcX15X
        {
            get { return _fontOpcX15X; }
            set
            {
                _fontOpcX15X = value;
                OnPropertyChanged(nameof(FontOpcX15X));
            }
        }
        int _fontOpcX15X = 15;
        public int FontOpcX20X
        {
            get { return _fontOpcX20X; }
            set
            {
                _fontOpcX20X = value;
                OnPropertyChanged(nameof(FontOpcX20X));
            }
        }
        int _fontOpcX20X = 20;
        public int FontOpcX25X
        {
            get { return _fontOpcX25X; }
            set
            {
                _fontOpcX25X = value;
                OnPropertyChanged(nameof(FontOpcX25X));
            }
        }
        int _fontOpcX25X = 25;
        public int FontOpcX30X
        {
            get { return _fontOpcX30X; }
            set
            {
                _fontOpcX30X = value;
                OnPropertyChanged(nameof(FontOpcX30X));
            }
        }
        int _fontOpcX30X = 30;
        public int FontOpcX50X
        {
            get { return _fontOpcX50X; }
            set
            {
                _fontOpcX50X = value;
                OnPropertyChanged(nameof(FontOpcX50X));
            }
        }
        int _fontOpcX50X = 50;
        public int FontOpcX100X
        {
            get { return _fontOpcX100X; }
            set
            {
                _fontOpcX100X = value;
                OnPropertyChanged(nameof(FontOpcX100X));
            }
        }
        int _fontOpcX100X = 100;


        public int CpylistCntJ
        {
            get { return cpylistCntJ; }
            set
            {
                cpylistCntJ = value;
                OnPropertyChanged(nameof(CpylistCntJ));
            }
        }
        int cpylistCntJ = 0;


        /// <summary>
        /// Set once from Settings in the constructor and checked only at the start of AnimiStartX.
        /// </summary>
        public bool UsrAllowAnimiBegin
        {
            get { return _usrAllowAnimiBegin; }
            set
            {
                _usrAllowAnimiBegin = value;
                OnPropertyChanged(nameof(UsrAllowAnimiBegin));
            }
        }
        bool _usrAllowAnimiBegin = false;
        /// <summary>
        /// Each step is awaited, so they run in turn: the caption scales to 2 in 50 ms, back to 1
        /// in 30 ms, then turns a full circle in 200 ms, and the detail view scales to 2 and back
        /// in 100 ms each, about 580 ms in all; async void means nothing upstream can catch an
        /// error, so the catch swallows it.
        /// </summary>
        async void AnimiStartX()
        {
            try
            {
                if (UsrAllowAnimiBegin)
                {
                    await Animi_lblCap.ScaleTo(2, 50, Easing.SinInOut);
                    await Animi_lblCap.ScaleTo(1, 30, Easing.SinInOut);
                    // RotateTo sets an absolute angle, so the full turn shows only while Rotation
                    // starts below 360, which holds for a newly built page.
                    await Animi_lblCap.RotateTo(360, 200, Easing.SinInOut);
                    await Animi_dtl.ScaleTo(2, 100, Easing.SinInOut);
                    await Animi_dtl.ScaleTo(1, 100, Easing.SinInOut);
                }
            }
            catch (Exception ex) { }
        }
        public int FldSlcSlcdX
        {
            get { return fldSlcSlcdX; }
            set
            {
                fldSlcSlcdX = value;
                OnPropertyChanged(nameof(FldSlcSlcdX));
            }
        }
        int fldSlcSlcdX = 0;
        /// <summary>
        /// While true, every size change rebuilds the field list from Settings with the same filter
        /// and order as the constructor.
        /// </summary>
        public bool ShwListSlcFldX
        {
            get { return shwListSlcFldX; }
            set
            {
                shwListSlcFldX = value;
                OnPropertyChanged(nameof(ShwListSlcFldX));
            }
        }
        bool shwListSlcFldX = false;
        /// <summary>
        /// Gates the rebuild of ItemsListViewWFnd from StreemListViewWFnd on a size change.
        /// </summary>
        public bool ShwListWFnd
        {
            get { return shwListWFnd; }
            set
            {
                shwListWFnd = value;
                OnPropertyChanged(nameof(ShwListWFnd));
            }
        }
        bool shwListWFnd = false;
        public string XtpCap_1
        {
            get { return _xtpCap_1; }
            set
            {
                _xtpCap_1 = value;
                OnPropertyChanged(nameof(XtpCap_1));
            }
        }
        string _xtpCap_1;
        public string XtpCap_2
        {
            get { return _xtpCap_2; }
            set
            {
                _xtpCap_2 = value;
                OnPropertyChanged(nameof(XtpCap_2));
            }
        }
        string _xtpCap_2;
        public string XtpCap_3
        {
            get { return _xtpCap_3; }
            set
            {
                _xtpCap_3 = value;
                OnPropertyChanged(nameof(XtpCap_3));
            }
        }
        string _xtpCap_3;
        public string XtpCap_4
        {
            get { return _xtpCap_4; }
            set
            {
                _xtpCap_4 = value;
                OnPropertyChanged(nameof(XtpCap_4));
            }
        }
        string _xtpCap_4;
        public string XtpCap_5
        {
            get { return _xtpCap_5; }
            set
            {
                _xtpCap_5 = value;
                OnPropertyChanged(nameof(XtpCap_5));
            }
        }
        string _xtpCap_5;
        public string XtpCap_6
        {
            get { return _xtpCap_6; }
            set
            {
                _xtpCap_6 = value;
                OnPropertyChanged(nameof(XtpCap_6));
            }
        }
        string _xtpCap_6;
        public string XtpCap_7
        {
            get { return _xtpCap_7; }
            set
            {
                _xtpCap_7 = value;
                OnPropertyChanged(nameof(XtpCap_7));
            }
        }
        string _xtpCap_7;




        public int TMPsavedQu
        {
            get { return tmpsavedQu; }
            set
            {
                tmpsavedQu = value;
                OnPropertyChanged(nameof(TMPsavedQu));
            }
        }
        int tmpsavedQu;


        public int Op43vs1op0vt2
        {
            get { return _op43vs1op0vt2; }
            set
            {
                _op43vs1op0vt2 = value;
                OnPropertyChanged(nameof(Op43vs1op0vt2));
            }
        }
        int _op43vs1op0vt2 = 0;

        public int FileAB
        {
            get { return fileAB; }
            set
            {
                fileAB = value;
                OnPropertyChanged(nameof(FileAB));
            }
        }
        int fileAB = 0;
        /// <summary>
        /// Updated from Settings by the OnFileCreated handler.
        /// </summary>
        public int SrchFilNo
        {
            get { return srchFilNo; }
            set
            {
                srchFilNo = value;
                OnPropertyChanged(nameof(SrchFilNo));
            }
        }
        int srchFilNo = 0;
        public int SumLst_X1
        {
            get { return _sumLstX1; }
            set
            {
                _sumLstX1 = value;
                OnPropertyChanged(nameof(SumLst_X1));
            }
        }
        int _sumLstX1 = 0;
        public int SumLst_X2
        {
            get { return _sumLstX2; }
            set
            {
                _sumLstX2 = value;
                OnPropertyChanged(nameof(SumLst_X2));
            }
        }
        int _sumLstX2 = 0;
        public int SumLst_X3
        {
            get { return _sumLstX3; }
            set
            {
                _sumLstX3 = value;
                OnPropertyChanged(nameof(SumLst_X3));
            }
        }
        int _sumLstX3 = 0;
        public int SumLst_X4
        {
            get { return _sumLstX4; }
            set
            {
                _sumLstX4 = value;
                OnPropertyChanged(nameof(SumLst_X4));
            }
        }
        int _sumLstX4 = 0;
        public int SumLst_X5
        {
            get { return _sumLstX5; }
            set
            {
                _sumLstX5 = value;
                OnPropertyChanged(nameof(SumLst_X5));
            }
        }
        int _sumLstX5 = 0;
        public int SumLst_X6
        {
            get { return _sumLstX6; }
            set
            {
                _sumLstX6 = value;
                OnPropertyChanged(nameof(SumLst_X6));
            }
        }
        int _sumLstX6 = 0;
        public int SumLst_XSUM
        {
            get { return _sumLstXSUM; }
            set
            {
                _sumLstXSUM = value;
                OnPropertyChanged(nameof(SumLst_XSUM));
            }
        }
        int _sumLstXSUM = 0;
        public int SrchPublshd
        {
            get { return _srchPublshd; }
            set
            {
                _srchPublshd = value;
                OnPropertyChanged(nameof(SrchPublshd));
            }
        }
        int _srchPublshd = 0;
        public string SrchFilNam
        {
            get { return srchFilNam; }
            set
            {
                srchFilNam = value;
                OnPropertyChanged(nameof(SrchFilNam));
            }
        }
        string srchFilNam;
        public string SrchFilNotX
        {
            get { return srchFilNotX; }
            set
            {
                srchFilNotX = value;
                OnPropertyChanged(nameof(SrchFilNotX));
            }
        }
        string srchFilNotX;
        public string SrchFilNotXBy
        {
            get { return srchFilNotXBy; }
            set
            {
                srchFilNotXBy = value;
                OnPropertyChanged(nameof(SrchFilNotXBy));
            }
        }
        string srchFilNotXBy;
        public int SrchFilLinkTyp
        {
            get { return srchFilLinkTyp; }
            set
            {
                srchFilLinkTyp = value;
                OnPropertyChanged(nameof(SrchFilLinkTyp));
            }
        }
        int srchFilLinkTyp;
        /// <summary>
        /// The counts are held as text; the OnFileDeleted handler resets both to "0".
        /// </summary>
        public string SrchCntFindB
        {
            get { return srchCntFindB; }
            set
            {
                srchCntFindB = value;
                OnPropertyChanged(nameof(SrchCntFindB));
            }
        }
        string srchCntFindB;
        public string SrchCntFindA
        {
            get { return srchCntFindA; }
            set
            {
                srchCntFindA = value;
                OnPropertyChanged(nameof(SrchCntFindA));
            }
        }
        string srchCntFindA;



        /// <summary>
        /// JSON of the rows behind ItemsListViewA; each size change deserializes it and rebinds the
        /// list ordered by STRX_A.
        /// </summary>
        public string ListViewAStreem
        {
            get { return _listViewAStreem; }
            set
            {
                _listViewAStreem = value;
                OnPropertyChanged(nameof(ListViewAStreem));
            }
        }
        string _listViewAStreem;
        /// <summary>
        /// JSON of the rows behind ItemsListViewOUT, rebound ordered by INTX_D on each size change.
        /// </summary>
        public string ListViewBStreem
        {
            get { return _listViewBStreem; }
            set
            {
                _listViewBStreem = value;
                OnPropertyChanged(nameof(ListViewBStreem));
            }
        }
        string _listViewBStreem;
        public string ListView37Streem
        {
            get { return _listView37Streem; }
            set
            {
                _listView37Streem = value;
                OnPropertyChanged(nameof(ListView37Streem));
            }
        }
        string _listView37Streem;






        /// <summary>
        /// JSON for ItemsListView, read on a size change only while ShwAnaList is true and rebound
        /// ordered by INTX_A.
        /// </summary>
        public string PgCurStreem
        {
            get { return _pgCurStreem; }
            set
            {
                _pgCurStreem = value;
                OnPropertyChanged(nameof(PgCurStreem));
            }
        }
        string _pgCurStreem;
        public string PgShwNam
        {
            get { return _pgShwNam; }
            set
            {
                _pgShwNam = value;
                OnPropertyChanged(nameof(PgShwNam));
            }
        }
        string _pgShwNam;
        /// <summary>
        /// Filled by the op 143 request from INTX_A of the first returned row and mirrored to
        /// Settings.svSYS_PubSrchNo.
        /// </summary>
        public int PubSrchCnt
        {
            get { return _pubSrchCnt; }
            set
            {
                _pubSrchCnt = value;
                OnPropertyChanged(nameof(PubSrchCnt));
            }
        }
        int _pubSrchCnt = 0;
        /// <summary>
        /// Filled by the op 144 request; zeroed before that request, so a failed call leaves 0
        /// rather than an older count.
        /// </summary>
        public int SpSrchCnt
        {
            get { return _spSrchCnt; }
            set
            {
                _spSrchCnt = value;
                OnPropertyChanged(nameof(SpSrchCnt));
            }
        }
        int _spSrchCnt = 0;

        public bool ShwNotXzooM
        {
            get { return shwNotXzooM; }
            set
            {
                shwNotXzooM = value;
                OnPropertyChanged(nameof(ShwNotXzooM));
            }
        }
        bool shwNotXzooM = false;
        /// <summary>
        /// Set true before each request in ShdAnaRef and false after it, whether the request
        /// succeeds or fails.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }
        bool isBusy = false;

        /// <summary>
        /// Set from the account number in the constructor; ShdAnaRef reads the account number
        /// straight from Settings, not from this property.
        /// </summary>
        public int tmpAccNo
        {
            get { return _tmpAccNo; }
            set
            {
                _tmpAccNo = value;
                OnPropertyChanged(nameof(tmpAccNo));
            }
        }
        int _tmpAccNo;
        /// <summary>
        /// Cleared by the OnFileDeleted handler and checked before rebuilding ItemsListView on a
        /// size change.
        /// </summary>
        public bool ShwAnaList
        {
            get { return shwAnaList; }
            set
            {
                shwAnaList = value;
                OnPropertyChanged(nameof(ShwAnaList));
            }
        }
        bool shwAnaList = false;
        public bool FindBShwX
        {
            get { return findBShwX; }
            set
            {
                findBShwX = value;
                OnPropertyChanged(nameof(FindBShwX));
            }
        }
        bool findBShwX = false;
        public bool FindAShwX
        {
            get { return findAShwX; }
            set
            {
                findAShwX = value;
                OnPropertyChanged(nameof(FindAShwX));
            }
        }
        bool findAShwX = false;
        public bool ShwListV
        {
            get { return shwListV; }
            set
            {
                shwListV = value;
                OnPropertyChanged(nameof(ShwListV));
            }
        }
        bool shwListV = false;
        public int ListCNT
        {
            get { return listCNT; }
            set
            {
                listCNT = value;
                OnPropertyChanged(nameof(ListCNT));
            }
        }
        int listCNT = 0;
        public int SldrVm
        {
            get { return sldrVm; }
            set
            {
                sldrVm = value;
                OnPropertyChanged(nameof(SldrVm));
            }
        }
        int sldrVm = 0;
        public bool ShwOrdWay
        {
            get { return shwOrdWay; }
            set
            {
                shwOrdWay = value;
                OnPropertyChanged(nameof(ShwOrdWay));
            }
        }
        bool shwOrdWay = false;

        public int tmpCtmp
        {
            get { return _tmpCtmp; }
            set
            {
                _tmpCtmp = value;
                OnPropertyChanged(nameof(tmpCtmp));
            }
        }
        int _tmpCtmp;

        // Declariung HttpClient for rest services >>
        HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Font and spacing sizes are recomputed on every call, while list rebuilds and orientation
        /// changes run only when the width or height differs from the last handled size.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            ScreenWidth = width;
            ScreenHeight = height;

            Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // At 600 wide the step is 600/70 = 8.57, truncated to 8; at 800 it is 13 and at 1000
            // it is 20, and a NaN width matches no branch and keeps the previous step.
            if (width <= 450)
            { FontOpcDifBy = 1; }

            else if (width > 450 && width < 700)
            { FontOpcDifBy = (int)(width / 70); }

            else if (width >= 700 && width < 900)
            { FontOpcDifBy = (int)(width / 60); }

            else if (width >= 900)
            { FontOpcDifBy = (int)(width / 50); }

            // Each size is a base plus the user's size offset plus the width step; at 600 wide
            // with an offset of 0, FontOpcMicro is 10 + 0 + 8 = 18 and FontOpcLarge is 22 + 0 + 8
            // = 30.
            FontOpcMicroCapSz = 7 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;

            FontOpcUsrNamSiz = 11; // its local only cause it was too tiny for phone devices (above calc)



            // At 600 wide the step of 8 adds 4, giving 14.
            FontOpcMicroCap = 10 + FontOpcDifBy / 2;

            // At 1000 wide this gives 10; in each block the final else runs only for a NaN width,
            // since every real number meets one of the first two tests.
            if (width <= 500) { FontOpcX5X = 5; }
            else if (width > 500) { FontOpcX5X = (int)(width / 100); }
            else { FontOpcX5X = 5; }

            //////////////////  
            if (width <= 500) { FontOpcX2X = 2; }
            else if (width > 500) { FontOpcX2X = (int)(width / 250); }
            else { FontOpcX2X = 2; }
            //////////////////  
            if (width <= 500) { FontOpcX3X = 3; }
            else if (width > 500) { FontOpcX3X = (int)(width / 150); }
            else { FontOpcX3X = 3; }
            //////////////////  
            if (width <= 500) { FontOpcX50X = 50; }
            else if (width > 500) { FontOpcX50X = (int)(width / 10); }
            else { FontOpcX50X = 50; }
            //////////////////
            if (width <= 500) { FontOpcX10X = 10; }
            else if (width > 500) { FontOpcX10X = (int)(width / 50); }
            else { FontOpcX10X = 10; }
            //////////////////
            if (width <= 500) { FontOpcX15X = 15; }
            else if (width > 500) { FontOpcX15X = (int)(width / 33); }
            else { FontOpcX15X = 15; }
            //////////////////
            if (width <= 500) { FontOpcX20X = 20; }
            else if (width > 500) { FontOpcX20X = (int)(width / 25); }
            else { FontOpcX20X = 20; }
            //////////////////
            if (width <= 500) { FontOpcX25X = 25; }
            else if (width > 500) { FontOpcX25X = (int)(width / 20); }
            else { FontOpcX25X = 25; }
            //////////////////
            if (width <= 500) { FontOpcX30X = 30; }
            else if (width > 500) { FontOpcX30X = (int)(width / 15); }
            else { FontOpcX30X = 30; }
            //////////////////
            if (ScreenWidth <= 500) { FontOpcX50X = 50; }
            else if (ScreenWidth > 500) { FontOpcX50X = (int)(ScreenWidth / 10); }
            else { FontOpcX50X = 50; }
            //////////////////   
            if (ScreenWidth <= 500) { FontOpcX100X = 100; }
            else if (ScreenWidth > 500) { FontOpcX100X = (int)(ScreenWidth / 5); }
            else { FontOpcX100X = 100; }
            //////////////////

            if (width != SWidth || height != SHeight)
            {
                // Saving the size before the rebuilds means a later call with the same size skips
                // all of this work.
                SWidth = width;
                SHeight = height;
                ScreenWidth = width;
                ScreenHeight = height;

                try
                {
                    if (ShwListSlcFldX)
                    {
                        List<sp_MobApp_ABC_Get> ItmA = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_XTyp10x8_Streem);
                        // The old source is dropped before the new filtered list, built with the
                        // current sizes, is bound.
                        ItemsListViewSlcFldX.ItemsSource = null;
                        ItemsListViewSlcFldX.ItemsSource = ItmA.Where(x => x.INTX_B < 900 && x.INTX_B > 0 && x.STRX_B == "OP7").OrderBy(x => x.STRX_D).ThenBy(x => x.INTX_D).ThenBy(x => x.INTX_A).ToList();
                    }
                }
                catch (Exception ex) { }

                try
                {
                    // A null or malformed string throws inside DeserializeObject before the list
                    // is touched, but the text "null" gives a null list that throws in OrderBy
                    // after the source has already been cleared, leaving the list empty.
                    List<sp_MobApp_ABC_Get> itmA = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewAStreem);
                    ItemsListViewA.ItemsSource = null;
                    ItemsListViewA.ItemsSource = itmA.OrderBy(x => x.STRX_A).ToList();
                }
                catch (Exception ex) { }

                try
                {
                    List<sp_MobApp_ABC_Get> itmB = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewBStreem);
                    ItemsListViewOUT.ItemsSource = null;
                    ItemsListViewOUT.ItemsSource = itmB.OrderBy(x => x.INTX_D).ToList();
                }
                catch (Exception ex) { }

                try
                {
                    if (ShwAnaList)
                    {
                        List<sp_MobApp_ABC_Get> itmD = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(PgCurStreem);
                        ItemsListView.ItemsSource = null;
                        ItemsListView.ItemsSource = itmD.OrderBy(x => x.INTX_A).ToList();
                    }
                }
                catch (Exception ex) { }

                try
                {
                    if (ShwListWFnd)
                    {
                        // Unlike the blocks above, this catch rethrows, so a failure here ends
                        // OnSizeAllocated before the orientation settings below run.
                        List<sp_MobApp_ABC_Get> itmI = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(StreemListViewWFnd);
                        ItemsListViewWFnd.ItemsSource = null;
                        ItemsListViewWFnd.ItemsSource = itmI.OrderBy(x => x.STRX_A).ToList();
                    }
                }
                catch (Exception ex)
                {

                    throw;
                }

                // OnSizeAllocated Reset Again >>
                if (width > height)
                {
                    // Landscape means width strictly greater than height; a square size takes the
                    // portrait branch.
                    lblCap.FontSize = FontOpcMicroCap;
                    HidLndScp = false;
                    // In each orientation the outer stack runs opposite to the inner ones:
                    // landscape puts the inner rows side by side inside a vertical outer stack,
                    // and portrait does the reverse.
                    Stk4ScpSndBackZ.Orientation = StackOrientation.Vertical;
                    Stk4ScpSndBack.Orientation = StackOrientation.Horizontal;
                    Stk4ScpSlxA.Orientation = StackOrientation.Horizontal;
                    Stk4ScpSlxB.Orientation = StackOrientation.Horizontal;
                    Stk4ScpSlxC.Orientation = StackOrientation.Horizontal;
                    Stk4ScpSlxD.Orientation = StackOrientation.Horizontal;
                    Stk4ScpSlxE.Orientation = StackOrientation.Horizontal;

                }
                else
                {
                    lblCap.FontSize = FontOpcMedium;
                    HidLndScp = true;
                    Stk4ScpSndBackZ.Orientation = StackOrientation.Horizontal;
                    Stk4ScpSndBack.Orientation = StackOrientation.Vertical;
                    Stk4ScpSlxA.Orientation = StackOrientation.Vertical;
                    Stk4ScpSlxB.Orientation = StackOrientation.Vertical;
                    Stk4ScpSlxC.Orientation = StackOrientation.Vertical;
                    Stk4ScpSlxD.Orientation = StackOrientation.Vertical;
                    Stk4ScpSlxE.Orientation = StackOrientation.Vertical;
                }
            }
        }

        /// <summary>
        /// Sends two GET requests to the SpAdABCGet endpoint, op 143 and then op 144, each with the
        /// same path layout: school number, op code, the five integer fields, the five string
        /// fields, the two dates and the analysis step. Each takes INTX_A of the first returned row
        /// as a count. Every request sits in its own try, so the second runs even when the first
        /// fails.
        /// </summary>
        public async void ShdAnaRef()
        {

            try
            {
                // Query database data all (INTX_A)
                xOpX = 143;
                IsBusy = true;
                // On the constructor's call intA to intE are still 0, so op 143 goes out with
                // zeros in all five integer segments and "-" in all five string segments.
                string anaUrlB = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                var responseB = await httpClient.GetStringAsync($"{anaUrlB}");
                List<sp_MobApp_ABC_Get> anaJsonB = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(responseB);
                // An empty reply makes the index throw, and the catch then leaves PubSrchCnt and
                // its setting as they were.
                PubSrchCnt = Convert.ToInt32(anaJsonB[0].INTX_A);
                Settings.svSYS_PubSrchNo = PubSrchCnt;
                IsBusy = false;
            }

            catch (Exception ex)
            {
                IsBusy = false;
            }


            try
            {
                // Query database data all (INTX_A)
                Settings.svSYS_SpSrchNo = 0;
                // The count and its setting are zeroed before the request, so a failure or an
                // empty reply leaves 0 in both.
                SpSrchCnt = 0;
                xOpX = 144;

                // intA keeps the account number after this method returns, so any later request in
                // this class built from these fields sends it too.
                intA = Settings.svSYS_AccNo;

                IsBusy = true;
                string anaUrlX = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
                var responseX = await httpClient.GetStringAsync($"{anaUrlX}");
                List<sp_MobApp_ABC_Get> anaJsonX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(responseX);
                SpSrchCnt = Convert.ToInt32(anaJsonX[0].INTX_A);
                Settings.svSYS_SpSrchNo = SpSrchCnt;
                IsBusy = false;
            }

            catch (Exception ex)
            {
                IsBusy = false;
            }

        }



    }
}
