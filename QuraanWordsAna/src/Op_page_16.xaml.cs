/*
 * Holds the state and screen-size logic of a Xamarin.Forms content page, with many notifying
 * properties that feed its XAML bindings. OnSizeAllocated is the main path. On every layout pass
 * it recomputes font and spacing sizes from the page width and a user font offset kept in
 * Helpers.Settings. When the size has actually changed, it also rebuilds the visible list views
 * from JSON text cached in string fields and switches entries and stacks between landscape and
 * portrait arrangements. LoadItemsCommand copies the saved search file number and name in from
 * Helpers.Settings. When that saved number is 0, DelItemsCommand zeroes the word ranges, clears
 * the lists and resets the sura pickers, and AnimiStartX plays a short label animation when the
 * user setting allows it.
 */
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_16 : ContentPage
    {
        // Shared request fields: every backend call sends all of them as path segments, so a
        // string left empty would leave "//" in the path; hence "-".
        private int xOpX, intA, intB, intC, intD, intE;
        private string strA = "-", strB = "-", strC = "-", strD = "-", strE = "-", datA = "", datB = "";
        /// <summary>
        /// Captured once when the page object is built; because the field is readonly and never
        /// reassigned, a later change to svSYS_CurAnaStep does not reach an existing page.
        /// </summary>
        private readonly int anaStep = Helpers.Settings.svSYS_CurAnaStep;
        /// <summary>
        /// One client per page instance, kept for the page's lifetime; being readonly, it is never
        /// swapped for a new one.
        /// </summary>
        private readonly HttpClient httpClient = new HttpClient();
        public string PGnAM = "Op_page_16";
        /// <summary>
        /// SWidth and SHeight hold the last size OnSizeAllocated laid the page out for. Both start
        /// at 0, so the first allocation with any nonzero dimension passes the change check there.
        /// _screenWidth and _screenHeight back the bindable ScreenWidth and ScreenHeight.
        /// </summary>
        private double SWidth, SHeight, _screenWidth, _screenHeight;
        /// <summary>
        /// Res246Streem keeps the aya word list as JSON text, so OnSizeAllocated can rebuild that
        /// list from it after a resize.
        /// </summary>
        private string Res246Streem = "", FilSpAtxt = "-", FilSpBtxt = "-";
        private bool ShareNotCpy;
        /// <summary>
        /// Starting sizes, used until the first OnSizeAllocated call replaces them. OnSizeAllocated
        /// never recomputes _fontOpcHeigh or _fontOpcTitle, so those keep 50 and 25 through
        /// resizes.
        /// </summary>
        private int _fontOpcHeigh = 50, _fontOpcDifBy = 50, _fontOpcUsrNamSiz = 11, _fontOpcMicroCapSz = 7, _fontOpcMicroCap = 9, _fontOpcMicro = 11, _fontOpcSmall = 14, _fontOpcMedium = 17, _fontOpcLarge = 22, _fontOpcTitle = 25;
        /// <summary>
        /// These starting values equal the fixed values OnSizeAllocated assigns for widths up to
        /// 500, so on a narrow screen the first layout pass leaves them as they were.
        /// </summary>
        private int _fontOpcX2X = 2, _fontOpcX3X = 3, _fontOpcX5X = 5, _fontOpcX10X = 10, _fontOpcX15X = 15, _fontOpcX20X = 20, _fontOpcX25X = 25, _fontOpcX30X = 30, _fontOpcX50X = 50, _fontOpcX100X = 100;
        /// <summary>
        /// hidLndScp starts true, matching the portrait branch of OnSizeAllocated; the animation
        /// switch is converted from its stored setting once, at construction.
        /// </summary>
        private bool hidLndScp = true, _usrAllowAnimiBegin = Convert.ToBoolean(Helpers.Settings.svSYS_UsrAllowAnimiBegin);
        /// <summary>
        /// Seeded from Helpers.Settings when the page is created; _tmpCtmp and cpylistCntJ start at
        /// 0.
        /// </summary>
        private int _op43vs1op0vt2 = Helpers.Settings.svSYS_op43vs1op0vt2, _tmpAccNo = Helpers.Settings.svSYS_AccNo, _tmpCtmp, cpylistCntJ;
        private int _pubSrchCnt = Helpers.Settings.svSYS_PubSrchNo, _spSrchCnt = Helpers.Settings.svSYS_SpSrchNo;
        private int fileAB, srchFilNo, _srchPublshd, srchFilLinkTyp;
        private string srchFilNam = "-", srchFilNotX = "-", srchFilNotXBy = "-", srchCntFindA = "-", srchCntFindB = "-";
        /// <summary>
        /// The Streem strings hold JSON text for list views. OnSizeAllocated deserializes
        /// ListViewAStreem and ListViewBStreem into sp_MobApp_ABC_Get lists, and an empty or
        /// unparsable value is absorbed by the catch blocks there.
        /// </summary>
        private string _listViewAStreem = "", _listViewBStreem = "", _listView37Streem = "", _pgCurStreem = "", _pgShwNam = Helpers.Settings.svDF_OpraTYPNamShW;
        /// <summary>
        /// Zeroed by DelItemsCommand together with their Helpers.Settings namesakes; the WRD
        /// strings on the next line are cleared to "" alongside them.
        /// </summary>
        private int fWOxRFGA, tWOxRTGA, fWOxRFGB, tWOxRTGB;
        private string fWOxRFGAWRD = "", tWOxRTGAWRD = "", fWOxRFGBWRD = "", tWOxRTGBWRD = "";
        /// <summary>
        /// suraDataMinAya is the one field here that starts at 1; the rest start at 0.
        /// DelItemsCommand resets imgtSuraFW and the four gA and gB fields back to 0.
        /// </summary>
        private int suraDataID, suraDataMinAya = 1, suraDataMaxAya, suraDataWcnt, imgtSuraFW, gASuraFW, gASuraTW, gBSuraFW, gBSuraTW;
        /// <summary>
        /// All of these flags start false. SHwABList backs ShwABList, whose setter also relabels
        /// controls, and DelItemsCommand raises the four isSaved flags while it resets pickers.
        /// </summary>
        private bool SHwABList, shwListAyaW, shwNotXzooM, isSavedGAF, isSavedGAT, isSavedGBF, isSavedGBT, isBusy, findAShwX, findBShwX, shwListV, shwOrdWay;

        /// <summary>
        /// OnSizeAllocated sets this at the start of every call and again when the size changes;
        /// the notification lets XAML bindings follow the page width.
        /// </summary>
        public double ScreenWidth
        {
            get
            {
                return _screenWidth;
            }
            set
            {
                _screenWidth = value;
                OnPropertyChanged(nameof(ScreenWidth));
            }
        }

        public double ScreenHeight
        {
            get
            {
                return _screenHeight;
            }
            set
            {
                _screenHeight = value;
                OnPropertyChanged(nameof(ScreenHeight));
            }
        }

        public int FontOpcHeigh
        {
            get
            {
                return _fontOpcHeigh;
            }
            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged(nameof(FontOpcHeigh));
            }
        }

        /// <summary>
        /// Extra size that OnSizeAllocated adds to each computed font size: 1 for widths up to 450,
        /// then the width divided by 70, 60 or 50, depending on the band.
        /// </summary>
        public int FontOpcDifBy
        {
            get
            {
                return _fontOpcDifBy;
            }
            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged(nameof(FontOpcDifBy));
            }
        }

        /// <summary>
        /// Reset to 11 on every OnSizeAllocated call, so unlike the other font sizes it does not
        /// follow the width or the user offset.
        /// </summary>
        public int FontOpcUsrNamSiz
        {
            get
            {
                return _fontOpcUsrNamSiz;
            }
            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged(nameof(FontOpcUsrNamSiz));
            }
        }

        public int FontOpcMicroCapSz
        {
            get
            {
                return _fontOpcMicroCapSz;
            }
            set
            {
                _fontOpcMicroCapSz = value;
                OnPropertyChanged(nameof(FontOpcMicroCapSz));
            }
        }

        public int FontOpcMicroCap
        {
            get
            {
                return _fontOpcMicroCap;
            }
            set
            {
                _fontOpcMicroCap = value;
                OnPropertyChanged(nameof(FontOpcMicroCap));
            }
        }

        public int FontOpcMicro
        {
            get
            {
                return _fontOpcMicro;
            }
            set
            {
                _fontOpcMicro = value;
                OnPropertyChanged(nameof(FontOpcMicro));
            }
        }

        public int FontOpcSmall
        {
            get
            {
                return _fontOpcSmall;
            }
            set
            {
                _fontOpcSmall = value;
                OnPropertyChanged(nameof(FontOpcSmall));
            }
        }

        public int FontOpcMedium
        {
            get
            {
                return _fontOpcMedium;
            }
            set
            {
                _fontOpcMedium = value;
                OnPropertyChanged(nameof(FontOpcMedium));
            }
        }

        public int FontOpcLarge
        {
            get
            {
                return _fontOpcLarge;
            }
            set
            {
                _fontOpcLarge = value;
                OnPropertyChanged(nameof(FontOpcLarge));
            }
        }

        public int FontOpcTitle
        {
            get
            {
                return _fontOpcTitle;
            }
            set
            {
                _fontOpcTitle = value;
                OnPropertyChanged(nameof(FontOpcTitle));
            }
        }

        /// <summary>
        /// True in portrait and false in landscape, as set by the changed-size branch of
        /// OnSizeAllocated. A square page counts as portrait because that branch tests width &gt;
        /// height.
        /// </summary>
        public bool HidLndScp
        {
            get
            {
                return hidLndScp;
            }
            set
            {
                hidLndScp = value;
                OnPropertyChanged(nameof(HidLndScp));
            }
        }

        /// <summary>
        /// The FontOpcX properties are spacing values. OnSizeAllocated sets each to its own number
        /// at widths of 500 or less and scales it with the width above that; see the worked values
        /// there.
        /// </summary>
        public int FontOpcX2X
        {
            get
            {
                return _fontOpcX2X;
            }
            set
            {
                _fontOpcX2X = value;
                OnPropertyChanged(nameof(FontOpcX2X));
            }
        }

        public int FontOpcX3X
        {
            get
            {
                return _fontOpcX3X;
            }
            set
            {
                _fontOpcX3X = value;
                OnPropertyChanged(nameof(FontOpcX3X));
            }
        }

        public int FontOpcX5X
        {
            get
            {
                return _fontOpcX5X;
            }
            set
            {
                _fontOpcX5X = value;
                OnPropertyChanged(nameof(FontOpcX5X));
            }
        }

        public int FontOpcX10X
        {
            get
            {
                return _fontOpcX10X;
            }
            set
            {
                _fontOpcX10X = value;
                OnPropertyChanged(nameof(FontOpcX10X));
            }
        }

        public int FontOpcX15X
        {
            get
            {
                return _fontOpcX15X;
            }
            set
            {
                _fontOpcX15X = value;
                OnPropertyChanged(nameof(FontOpcX15X));
            }
        }

        public int FontOpcX20X
        {
            get
            {
                return _fontOpcX20X;
            }
            set
            {
                _fontOpcX20X = value;
                OnPropertyChanged(nameof(FontOpcX20X));
            }
        }

        public int FontOpcX25X
        {
            get
            {
                return _fontOpcX25X;
            }
            set
            {
                _fontOpcX25X = value;
                OnPropertyChanged(nameof(FontOpcX25X));
            }
        }

        public int FontOpcX30X
        {
            get
            {
                return _fontOpcX30X;
            }
            set
            {
                _fontOpcX30X = value;
                OnPropertyChanged(nameof(FontOpcX30X));
            }
        }

        public int FontOpcX50X
        {
            get
            {
                return _fontOpcX50X;
            }
            set
            {
                _fontOpcX50X = value;
                OnPropertyChanged(nameof(FontOpcX50X));
            }
        }

        public int FontOpcX100X
        {
            get
            {
                return _fontOpcX100X;
            }
            set
            {
                _fontOpcX100X = value;
                OnPropertyChanged(nameof(FontOpcX100X));
            }
        }

        /// <summary>
        /// Starts from the stored setting. AnimiStartX reads it once before running, so setting it
        /// false stops later animations but not one already under way.
        /// </summary>
        public bool UsrAllowAnimiBegin
        {
            get
            {
                return _usrAllowAnimiBegin;
            }
            set
            {
                _usrAllowAnimiBegin = value;
                OnPropertyChanged(nameof(UsrAllowAnimiBegin));
            }
        }

        public int CpylistCntJ
        {
            get
            {
                return cpylistCntJ;
            }
            set
            {
                cpylistCntJ = value;
                OnPropertyChanged(nameof(CpylistCntJ));
            }
        }

        /// <summary>
        /// Besides notifying bindings, the setter swaps the caption of FndEntryX and the image of
        /// btnShowStatus, so those XAML controls must already exist. Assigning it before they are
        /// created would throw a NullReferenceException.
        /// </summary>
        public bool ShwABList
        {
            get
            {
                return SHwABList;
            }
            set
            {
                // The field is written first because the checks below read the property, whose
                // getter returns this field.
                SHwABList = value;
                // Exactly one of the two blocks runs: true shows the goD.png image with one
                // caption, and false shows ic_shwScreen.png with the other.
                if (ShwABList == true)
                {
                    FndEntryX.Text = "عودة";
                    btnShowStatus.Source = "goD.png";
                }
                if (ShwABList == false)
                {
                    FndEntryX.Text = "معاينة";
                    btnShowStatus.Source = "ic_shwScreen.png";
                }
                OnPropertyChanged(nameof(ShwABList));
            }
        }

        public int Op43vs1op0vt2
        {
            get
            {
                return _op43vs1op0vt2;
            }
            set
            {
                _op43vs1op0vt2 = value;
                OnPropertyChanged(nameof(Op43vs1op0vt2));
            }
        }

        // file ware id
        public int FileAB
        {
            get
            {
                return fileAB;
            }
            set
            {
                fileAB = value;
                OnPropertyChanged(nameof(FileAB));
            }
        }

        /// <summary>
        /// Filled from Helpers.Settings.svDF_SrchFilNo by LoadItemsCommand.
        /// </summary>
        public int SrchFilNo
        {
            get
            {
                return srchFilNo;
            }
            set
            {
                srchFilNo = value;
                OnPropertyChanged(nameof(SrchFilNo));
            }
        }

        public int SrchPublshd
        {
            get
            {
                return _srchPublshd;
            }
            set
            {
                _srchPublshd = value;
                OnPropertyChanged(nameof(SrchPublshd));
            }
        }

        /// <summary>
        /// LoadItemsCommand copies the saved name in; DelItemsCommand sets it to "- - - " rather
        /// than the single "-" used by the other search strings.
        /// </summary>
        public string SrchFilNam
        {
            get
            {
                return srchFilNam;
            }
            set
            {
                srchFilNam = value;
                OnPropertyChanged(nameof(SrchFilNam));
            }
        }

        public string SrchFilNotX
        {
            get
            {
                return srchFilNotX;
            }
            set
            {
                srchFilNotX = value;
                OnPropertyChanged(nameof(SrchFilNotX));
            }
        }

        public string SrchFilNotXBy
        {
            get
            {
                return srchFilNotXBy;
            }
            set
            {
                srchFilNotXBy = value;
                OnPropertyChanged(nameof(SrchFilNotXBy));
            }
        }

        public int SrchFilLinkTyp
        {
            get
            {
                return srchFilLinkTyp;
            }
            set
            {
                srchFilLinkTyp = value;
                OnPropertyChanged(nameof(SrchFilLinkTyp));
            }
        }

        public string SrchCntFindB
        {
            get
            {
                return srchCntFindB;
            }
            set
            {
                srchCntFindB = value;
                OnPropertyChanged(nameof(SrchCntFindB));
            }
        }

        public string SrchCntFindA
        {
            get
            {
                return srchCntFindA;
            }
            set
            {
                srchCntFindA = value;
                OnPropertyChanged(nameof(SrchCntFindA));
            }
        }

        /// <summary>
        /// JSON text for ItemsListViewA; the list is rebuilt from it on a size change while
        /// ShwABList is true.
        /// </summary>
        public string ListViewAStreem
        {
            get
            {
                return _listViewAStreem;
            }
            set
            {
                _listViewAStreem = value;
                OnPropertyChanged(nameof(ListViewAStreem));
            }
        }

        public string ListViewBStreem
        {
            get
            {
                return _listViewBStreem;
            }
            set
            {
                _listViewBStreem = value;
                OnPropertyChanged(nameof(ListViewBStreem));
            }
        }

        public string ListView37Streem
        {
            get
            {
                return _listView37Streem;
            }
            set
            {
                _listView37Streem = value;
                OnPropertyChanged(nameof(ListView37Streem));
            }
        }

        public string PgCurStreem
        {
            get
            {
                return _pgCurStreem;
            }
            set
            {
                _pgCurStreem = value;
                OnPropertyChanged(nameof(PgCurStreem));
            }
        }

        public string PgShwNam
        {
            get
            {
                return _pgShwNam;
            }
            set
            {
                _pgShwNam = value;
                OnPropertyChanged(nameof(PgShwNam));
            }
        }

        public int PubSrchCnt
        {
            get
            {
                return _pubSrchCnt;
            }
            set
            {
                _pubSrchCnt = value;
                OnPropertyChanged(nameof(PubSrchCnt));
            }
        }

        public int SpSrchCnt
        {
            get
            {
                return _spSrchCnt;
            }
            set
            {
                _spSrchCnt = value;
                OnPropertyChanged(nameof(SpSrchCnt));
            }
        }

        // zooming
        public bool ShwNotXzooM
        {
            get
            {
                return shwNotXzooM;
            }
            set
            {
                shwNotXzooM = value;
                OnPropertyChanged(nameof(ShwNotXzooM));
            }
        }

        public int FWOxRFGB
        {
            get
            {
                return fWOxRFGB;
            }
            set
            {
                fWOxRFGB = value;
                OnPropertyChanged(nameof(FWOxRFGB));
            }
        }

        public int TWOxRTGB
        {
            get
            {
                return tWOxRTGB;
            }
            set
            {
                tWOxRTGB = value;
                OnPropertyChanged(nameof(TWOxRTGB));
            }
        }

        public int FWOxRFGA
        {
            get
            {
                return fWOxRFGA;
            }
            set
            {
                fWOxRFGA = value;
                OnPropertyChanged(nameof(FWOxRFGA));
            }
        }

        public int TWOxRTGA
        {
            get
            {
                return tWOxRTGA;
            }
            set
            {
                tWOxRTGA = value;
                OnPropertyChanged(nameof(TWOxRTGA));
            }
        }

        public string FWOxRFGBWRD
        {
            get
            {
                return fWOxRFGBWRD;
            }
            set
            {
                fWOxRFGBWRD = value;
                OnPropertyChanged(nameof(FWOxRFGBWRD));
            }
        }

        public string TWOxRTGBWRD
        {
            get
            {
                return tWOxRTGBWRD;
            }
            set
            {
                tWOxRTGBWRD = value;
                OnPropertyChanged(nameof(TWOxRTGBWRD));
            }
        }

        public string FWOxRFGAWRD
        {
            get
            {
                return fWOxRFGAWRD;
            }
            set
            {
                fWOxRFGAWRD = value;
                OnPropertyChanged(nameof(FWOxRFGAWRD));
            }
        }

        public string TWOxRTGAWRD
        {
            get
            {
                return tWOxRTGAWRD;
            }
            set
            {
                tWOxRTGAWRD = value;
                OnPropertyChanged(nameof(TWOxRTGAWRD));
            }
        }

        public int SuraDataID
        {
            get
            {
                return suraDataID;
            }
            set
            {
                suraDataID = value;
                OnPropertyChanged(nameof(SuraDataID));
            }
        }

        public int SuraDataMinAya
        {
            get
            {
                return suraDataMinAya;
            }
            set
            {
                suraDataMinAya = value;
                OnPropertyChanged(nameof(SuraDataMinAya));
            }
        }

        public int SuraDataMaxAya
        {
            get
            {
                return suraDataMaxAya;
            }
            set
            {
                suraDataMaxAya = value;
                OnPropertyChanged(nameof(SuraDataMaxAya));
            }
        }

        public int SuraDataWcnt
        {
            get
            {
                return suraDataWcnt;
            }
            set
            {
                suraDataWcnt = value;
                OnPropertyChanged(nameof(SuraDataWcnt));
            }
        }

        public bool ShwListAyaW
        {
            get
            {
                return shwListAyaW;
            }
            set
            {
                shwListAyaW = value;
                OnPropertyChanged(nameof(ShwListAyaW));
            }
        }

        public int ImgtSuraFW
        {
            get
            {
                return imgtSuraFW;
            }
            set
            {
                imgtSuraFW = value;
                OnPropertyChanged(nameof(ImgtSuraFW));
            }
        }

        // spcfy suraA
        public int GASuraFW
        {
            get
            {
                return gASuraFW;
            }
            set
            {
                gASuraFW = value;
                OnPropertyChanged(nameof(GASuraFW));
            }
        }
        public int GASuraTW
        {
            get
            {
                return gASuraTW;
            }
            set
            {
                gASuraTW = value;
                OnPropertyChanged(nameof(GASuraTW));
            }
        }
        // spcfy suraB
        public int GBSuraFW
        {
            get
            {
                return gBSuraFW;
            }
            set
            {
                gBSuraFW = value;
                OnPropertyChanged(nameof(GBSuraFW));
            }
        }
        public int GBSuraTW
        {
            get
            {
                return gBSuraTW;
            }
            set
            {
                gBSuraTW = value;
                OnPropertyChanged(nameof(GBSuraTW));
            }
        }

        /// <summary>
        /// DelItemsCommand sets all four IsSaved flags true before resetting the pickers and false
        /// again once every picker is reset.
        /// </summary>
        public bool IsSavedGAF
        {
            get
            {
                return isSavedGAF;
            }
            set
            {
                isSavedGAF = value;
                OnPropertyChanged(nameof(IsSavedGAF));
            }
        }

        public bool IsSavedGAT
        {
            get
            {
                return isSavedGAT;
            }
            set
            {
                isSavedGAT = value;
                OnPropertyChanged(nameof(IsSavedGAT));
            }
        }

        public bool IsSavedGBF
        {
            get
            {
                return isSavedGBF;
            }
            set
            {
                isSavedGBF = value;
                OnPropertyChanged(nameof(IsSavedGBF));
            }
        }

        public bool IsSavedGBT
        {
            get
            {
                return isSavedGBT;
            }
            set
            {
                isSavedGBT = value;
                OnPropertyChanged(nameof(IsSavedGBT));
            }
        }

        /// <summary>
        /// This declaration hides Page.IsBusy, so assigning it through this class raises a change
        /// notification but does not change the base Page.IsBusy bindable property.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// Starts from svSYS_AccNo. The name is lowercase, and the notification is raised under
        /// nameof(tmpAccNo), so bindings must use that exact spelling.
        /// </summary>
        public int tmpAccNo
        {
            get
            {
                return _tmpAccNo;
            }
            set
            {
                _tmpAccNo = value;
                OnPropertyChanged(nameof(tmpAccNo));
            }
        }

        public bool FindBShwX
        {
            get
            {
                return findBShwX;
            }
            set
            {
                findBShwX = value;
                OnPropertyChanged(nameof(FindBShwX));
            }
        }

        public bool FindAShwX
        {
            get
            {
                return findAShwX;
            }
            set
            {
                findAShwX = value;
                OnPropertyChanged(nameof(FindAShwX));
            }
        }

        public bool ShwListV
        {
            get
            {
                return shwListV;
            }
            set
            {
                shwListV = value;
                OnPropertyChanged(nameof(ShwListV));
            }
        }

        public bool ShwOrdWay
        {
            get
            {
                return shwOrdWay;
            }
            set
            {
                shwOrdWay = value;
                OnPropertyChanged(nameof(ShwOrdWay));
            }
        }

        public int tmpCtmp
        {
            get
            {
                return _tmpCtmp;
            }
            set
            {
                _tmpCtmp = value;
                OnPropertyChanged(nameof(tmpCtmp));
            }
        }

        /// <summary>
        /// Xamarin.Forms calls this on each layout pass, often more than once with the same size.
        /// The font and spacing sizes are recomputed on every call. The list rebinding and the
        /// orientation switch run only when the size differs from the last one handled. The base
        /// method is called first so the page's own layout handling still takes place.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            ScreenWidth = width;
            ScreenHeight = height;

            // Stored on every call, truncated to a whole number, before any of the size checks
            // below.
            Helpers.Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // FontOpcDifBy grows in steps with the width. Each branch uses integer division after
            // the cast, so 600 gives 600 / 70 = 8, 800 gives 800 / 60 = 13, and 1000 gives 1000 /
            // 50 = 20.
            if (width <= 450)
            {
                FontOpcDifBy = 1;
            }
            if (width > 450 && width < 700)
            {
                // Between 450 and 700 the divisor is 70, so a width of 451 gives 451 / 70 = 6.
                FontOpcDifBy = (int)width / 70;
            }
            if (width >= 700 && width < 900)
            {
                FontOpcDifBy = (int)width / 60;
            }
            if (width >= 900)
            {
                FontOpcDifBy = (int)width / 50;
            }

            // 07 is a plain decimal 7, since C# has no octal literals. With a user offset of 2 and
            // a width of 800 (FontOpcDifBy 13), this line and the four after it give 22, 25, 29,
            // 32 and 37.
            FontOpcMicroCapSz = 07 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcUsrNamSiz = 11;
            // No user offset here, and integer division halves the increment: FontOpcDifBy 13
            // gives 10 + 6 = 16.
            FontOpcMicroCap = 10 + FontOpcDifBy / 2;

            // Each X value follows the same rule: its fixed number at a width of 500 or less,
            // otherwise the width divided by a set divisor using integer division. The divisors
            // keep the values near those fixed numbers just above 500. At 501 the results, in code
            // order, are 5, 2, 3, 50, 10, 15, 20, 25 and 33. At 1000 they are 10, 4, 6, 100, 20,
            // 30, 40, 50 and 66.
            if (width <= 500)
            {
                FontOpcX5X = 5;
            }
            else if (width > 500)
            {
                FontOpcX5X = (int)width / 100;
            }
            else
            {
                // This branch runs only for a NaN width, where both comparisons above are false.
                FontOpcX5X = 5;
            }

            if (width <= 500)
            {
                FontOpcX2X = 2;
            }
            else if (width > 500)
            {
                FontOpcX2X = (int)width / 250;
            }
            else
            {
                FontOpcX2X = 2;
            }
            if (width <= 500)
            {
                FontOpcX3X = 3;
            }
            else if (width > 500)
            {
                FontOpcX3X = (int)width / 150;
            }
            else
            {
                FontOpcX3X = 3;
            }
            if (width <= 500)
            {
                FontOpcX50X = 50;
            }
            else if (width > 500)
            {
                FontOpcX50X = (int)width / 10;
            }
            else
            {
                FontOpcX50X = 50;
            }

            if (width <= 500)
            {
                FontOpcX10X = 10;
            }
            else if (width > 500)
            {
                FontOpcX10X = (int)width / 50;
            }
            else
            {
                FontOpcX10X = 10;
            }
            if (width <= 500)
            {
                FontOpcX15X = 15;
            }
            else if (width > 500)
            {
                FontOpcX15X = (int)width / 33;
            }
            else
            {
                FontOpcX15X = 15;
            }
            if (width <= 500)
            {
                FontOpcX20X = 20;
            }
            else if (width > 500)
            {
                FontOpcX20X = (int)width / 25;
            }
            else
            {
                FontOpcX20X = 20;
            }
            if (width <= 500)
            {
                FontOpcX25X = 25;
            }
            else if (width > 500)
            {
                FontOpcX25X = (int)width / 20;
            }
            else
            {
                FontOpcX25X = 25;
            }
            if (width <= 500)
            {
                FontOpcX30X = 30;
            }
            else if (width > 500)
            {
                // Width 600 gives 600 / 15 = 40 here, against the fixed 30 at 500 and below.
                FontOpcX30X = (int)width / 15;
            }
            else
            {
                FontOpcX30X = 30;
            }

            if (ScreenWidth <= 500)
            {
                FontOpcX50X = 50;
            }
            else if (ScreenWidth > 500)
            {
                FontOpcX50X = (int)ScreenWidth / 10;
            }
            else
            {
                FontOpcX50X = 50;
            }

            // ScreenWidth was set from width at the top of this method, so this reads the same
            // number: 1000 gives 1000 / 5 = 200, while 500 or less gives 100.
            if (ScreenWidth <= 500)
            {
                FontOpcX100X = 100;
            }
            else if (ScreenWidth > 500)
            {
                FontOpcX100X = (int)ScreenWidth / 5;
            }
            else
            {
                FontOpcX100X = 100;
            }

            // Only a changed size gets past this check, so repeated calls with the same dimensions
            // skip the JSON parsing and control updates below.
            if (width != SWidth || height != SHeight)//restore
            {
                SWidth = width;
                SHeight = height;//save new dimensions
                ScreenWidth = width;
                ScreenHeight = height;
               
                // Rebuilt only while the aya word list is showing; the cached JSON is parsed again
                // and sorted by INTX_A.
                if (ShwListAyaW == true)
                {
                    try
                    {
                        // If parsing throws, the catch runs before ItemsSource is touched and the
                        // old rows stay. If the text is the JSON literal null, the result is null,
                        // OrderBy throws after ItemsSource was cleared, and the list is left
                        // empty.
                        List<sp_MobApp_ABC_Get> ObjAyaW = Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Res246Streem);//Sura Aya Words

                        // Clearing ItemsSource first makes the ListView drop its current rows
                        // before it receives the new list.
                        ItemsListViewAyaW.ItemsSource = null;
                        ItemsListViewAyaW.ItemsSource = ObjAyaW.OrderBy(x => x.INTX_A).ToList();
                    }
                    catch (Exception ex)
                    {

                    }
                }
                // Lists A and B are parsed in separate try blocks, so bad JSON in ListViewAStreem
                // does not stop ItemsListViewB from being rebuilt.
                if (ShwABList == true)
                {
                    try
                    {
                        //ListViewAStreem
                        List<sp_MobApp_ABC_Get> ObjAsp_MobApp_ABC = Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewAStreem);

                        ItemsListViewA.ItemsSource = null;
                        ItemsListViewA.ItemsSource = ObjAsp_MobApp_ABC.OrderBy(x => x.INTX_A).ToList();
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        //ListViewBStreem
                        List<sp_MobApp_ABC_Get> ObjBsp_MobApp_ABC = Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewBStreem);

                        ItemsListViewB.ItemsSource = null;
                        ItemsListViewB.ItemsSource = ObjBsp_MobApp_ABC.OrderBy(x => x.INTX_A).ToList();
                    }
                    catch (Exception ex)
                    {

                    }
                }


                // Landscape takes the smaller computed sizes and stacks the three Stk4Scp panels
                // vertically. Portrait uses the larger sizes and lays those panels out
                // horizontally. The FontOpc values read here were just recomputed above.
                if (width > height == true)//landscape   
                {
                    HidLndScp = false;
                    entFindA.FontSize = FontOpcMicro;
                    entFindB.FontSize = FontOpcMicro;
                    lblCap.FontSize = FontOpcMicroCap;
                    Stk4ScpGBxFT.Orientation = StackOrientation.Vertical;
                    Stk4ScpGAxFT.Orientation = StackOrientation.Vertical;
                    Stk4ScpFndAyaW.Orientation = StackOrientation.Vertical;
                }
                else//portrait
                {
                    HidLndScp = true;
                    entFindA.FontSize = FontOpcSmall;
                    entFindB.FontSize = FontOpcSmall;
                    lblCap.FontSize = FontOpcMedium;
                    Stk4ScpGBxFT.Orientation = StackOrientation.Horizontal;
                    Stk4ScpGAxFT.Orientation = StackOrientation.Horizontal;
                    Stk4ScpFndAyaW.Orientation = StackOrientation.Horizontal;
                }
            }
        }

        /// <summary>
        /// Being async void, callers cannot await it or observe its errors, so the try block
        /// catches any exception the animations throw. The steps run one after another because each
        /// await waits for the previous animation, about 50 + 30 + 200 + 100 + 100 = 480 ms in all.
        /// </summary>
        private async void AnimiStartX()
        {
            try
            {
                // Checked once at the start, not between the steps.
                if (UsrAllowAnimiBegin == true)
                {
                    await Animi_lblCap.ScaleTo(2, 50, Easing.SinInOut);
                    await Animi_lblCap.ScaleTo(1, 30, Easing.SinInOut);
                    // RotateTo takes an absolute angle, so this turns the label from its current
                    // Rotation value to 360 degrees.
                    await Animi_lblCap.RotateTo(360, 200, Easing.SinInOut);
                    await Animi_dtl.ScaleTo(2, 100, Easing.SinInOut);
                    await Animi_dtl.ScaleTo(1, 100, Easing.SinInOut);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Copies the saved search file number and name from Helpers.Settings into the bound
        /// properties, whose setters notify the XAML.
        /// </summary>
        private void LoadItemsCommand()
        {
            SrchFilNo = Helpers.Settings.svDF_SrchFilNo;
            SrchFilNam = Helpers.Settings.svDF_SrchFilNam;
        }

        /// <summary>
        /// Acts only when the saved search file number is 0; for any other number nothing is
        /// changed.
        /// </summary>
        private void DelItemsCommand()
        {
            if (Helpers.Settings.svDF_SrchFilNo == 0)
            {
                SrchCntFindA = "-";
                SrchCntFindB = "-";
                SrchFilNam = "- - - ";
                SrchFilNotX = "-";
                SrchFilNotXBy = "-";
                // The stored settings are zeroed as well as the bound copies below, so both places
                // agree after the reset.
                Helpers.Settings.svSYS_FWOxRFGA = 0;
                Helpers.Settings.svSYS_TWOxRTGA = 0;
                Helpers.Settings.svSYS_FWOxRFGB = 0;
                Helpers.Settings.svSYS_TWOxRTGB = 0;
                ShwListV = false;
                FindAShwX = false;
                FindBShwX = false;
                // Only the displayed lists are cleared. ListViewAStreem and ListViewBStreem keep
                // their JSON, so a later size change while ShwABList is true refills both lists
                // from it.
                ItemsListViewA.ItemsSource = null;
                ItemsListViewB.ItemsSource = null;
                FWOxRFGA = 0;
                TWOxRTGA = 0;
                FWOxRFGAWRD = "";
                TWOxRTGAWRD = "";
                FWOxRFGBWRD = "";
                TWOxRTGBWRD = "";
                ImgtSuraFW = 0;
                FWOxRFGB = 0;
                TWOxRTGB = 0;
                GASuraFW = 0;
                GASuraTW = 0;
                GBSuraFW = 0;
                GBSuraTW = 0;
                // Both group A pickers are set back to their first entry, and their entry boxes
                // are cleared. As in refx_Clicked, the IsSaved flags keep the picker handlers from
                // setting new bounds for sura 1 and searching them again.
                IsSavedGAF = IsSavedGAT = IsSavedGBF = IsSavedGBT = true;
                GAentSuraFAya.Text = "";
                GAentSuraFW.Text = "";
                EntGAslcSuraF.Text = "";
                GAslcSuraF.SelectedIndex = 0;
                GAentSuraTAya.Text = "";
                GAentSuraTW.Text = "";
                EntGAslcSuraT.Text = "";
                GAslcSuraT.SelectedIndex = 0;

                GBentSuraFAya.Text = "";
                GBentSuraFW.Text = "";
                EntGBslcSuraF.Text = "";
                GBslcSuraF.SelectedIndex = 0;
                GBentSuraTAya.Text = "";
                GBentSuraTW.Text = "";
                EntGBslcSuraT.Text = "";
                GBslcSuraT.SelectedIndex = 0;
                // Clearing the flags after every picker has been reset lets later user selections
                // run their picker handlers normally.
                IsSavedGAF = IsSavedGAT = IsSavedGBF = IsSavedGBT = false;
            }
        }
    }
}
