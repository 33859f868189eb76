/*
 * Code-behind for a Xamarin.Forms page that uses itself as the binding source, sizes its fonts and
 * scale values from the allocated width, and fills a picker from JSON kept in app settings. The
 * constructor loads settings into bindable properties, sets the list templates and subscribes to
 * app-wide file messages. OnAppearing rebuilds the picker list and attaches a connectivity
 * handler, which OnDisappearing detaches. OnSizeAllocated recomputes the font and scale properties
 * on every call. Only when the size changes does it re-sort the secondary list and switch the
 * stacks between landscape and portrait layout.
 */
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Xamarin.Essentials.Permissions;
using QuraanWordsAna.Views;
using Xamarin.CommunityToolkit.Extensions;


namespace QuraanWordsAna.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_5 : ContentPage
	{

        /// <summary>
        /// Holds this page's own class name as text; it is a plain public field, so changing it
        /// raises no change notification.
        /// </summary>
        public string PGnAM = "Op_page_5";

        private int xOpX;
        private int intA = 0;
        private int intB = 0;
        private int intC = 0;
        private int intD = 0;
        private int intE = 0;
        private int intF = 0;
        private int intG = 0;

        /// <summary>
        /// Last size that passed the change check in OnSizeAllocated; both start at 0, so the first
        /// real allocation always counts as a change.
        /// </summary>
        private double SWidth;
        private double SHeight;

        /// <summary>
        /// Backing values for ScreenWidth and ScreenHeight, written on every allocation, unlike
        /// SWidth and SHeight.
        /// </summary>
        private double _screenWidth;
        private double _screenHeight;

        private readonly HttpClient httpClient = new HttpClient();

        private int fileAB = 0;
        private int srchFilNo = 0;
        private int _srchPublshd = 0;
        private int srchFilLinkTyp = 0;

        private bool shwNotXzooM = false;
        private int listCNT = 0;
        private int sldrVm;
        private string strA = "-";
        private string strB = "-";
        private string strC = "-";
        private string strD = "-";
        private string strE = "-";
        private string strF = "-";
        private string strG = "-";
        private string strNotX = "-";

        private string datA = "";
        private string datB = "";

        /// <summary>
        /// JSON array of sp_MobApp_ABC_Get records that OnSizeAllocated deserializes to refill
        /// ItemsListViewWFnd; it starts empty and must hold a JSON array before ShwListWFnd is set
        /// true.
        /// </summary>
        private string ResListViewWFnd = "";
        /// <summary>
        /// Read from Settings once, when the page object is created; the constructor body does not
        /// read them again.
        /// </summary>
        public int UsrTypX = QuraanWordsAna.Helpers.Settings.svSYS_UsrTyp;
        readonly int anaStep = QuraanWordsAna.Helpers.Settings.svSYS_CurAnaStep;

        private bool shwListWFnd = false;
        private bool isBusy = false;

        private string FilSpAtxt = "-";
        private string FilSpBtxt = "-";

        /// <summary>
        /// Starting sizes that bindings see until the first OnSizeAllocated replaces them;
        /// FontOpcHeigh and FontOpcTitle are never recomputed in this class and keep these values.
        /// </summary>
        private int _fontOpcHeigh = 50;
        private int _fontOpcDifBy = 50;
        private int _fontOpcUsrNamSiz = 11;
        private int _fontOpcMicroCapSz = 7;
        private int _fontOpcMicroCap = 9;
        private int _fontOpcMicro = 11;
        private int _fontOpcSmall = 14;
        private int _fontOpcMedium = 17;
        private int _fontOpcLarge = 22;
        private int _fontOpcTitle = 25;
        /// <summary>
        /// Starts true, matching the portrait branch of OnSizeAllocated.
        /// </summary>
        private bool hidLndScp = true;
        private int _fontOpcX2X = 2;
        private int _fontOpcX3X = 3;
        private int _fontOpcX5X = 5;
        private int _fontOpcX10X = 10;
        private int _fontOpcX15X = 15;
        private int _fontOpcX20X = 20;
        private int _fontOpcX25X = 25;
        private int _fontOpcX30X = 30;
        private int _fontOpcX50X = 50;
        private int _fontOpcX100X = 100;

        /// <summary>
        /// Field initializers run before the constructor body, which assigns these same settings
        /// again through the properties so bound views receive change notifications.
        /// </summary>
        private bool _usrAllowAnimiBegin = Convert.ToBoolean(QuraanWordsAna.Helpers.Settings.svSYS_UsrAllowAnimiBegin);
        private int _op43vs1op0vt2 = QuraanWordsAna.Helpers.Settings.svSYS_op43vs1op0vt2;

        bool findBShwX = false;
        bool findAShwX = false;
        bool shwListV = false;

        bool shwOrdWay = false;

        private string srchFilNam = "-";
        private string srchFilNotX = "-";
        private string srchFilNotXBy = "-";

        private string srchCntFindB = "-";
        private string srchCntFindA = "-";

        private string _listViewAStreem = "";
        private string _listViewBStreem = "";
        private string _listView37Streem = "";

        private string _pgCurStreem = "";
        private string _pgShwNam = QuraanWordsAna.Helpers.Settings.svDF_OpraTYPNamShW;

        /// <summary>
        /// Search counts read once from Settings at construction; unlike the values above, they are
        /// not reassigned in the constructor.
        /// </summary>
        private int _pubSrchCnt = QuraanWordsAna.Helpers.Settings.svSYS_PubSrchNo;
        private int _spSrchCnt = QuraanWordsAna.Helpers.Settings.svSYS_SpSrchNo;
        private int _tmpAccNo = QuraanWordsAna.Helpers.Settings.svSYS_AccNo;
        private int _tmpCtmp;



        public Op_page_5 ()
		{
			// InitializeComponent creates the named XAML elements, so it must run before
			// ItemsListViewA, xUsrNam and the others are touched below.
			InitializeComponent ();
                // The page is its own binding source, which is why every public property below
                // raises OnPropertyChanged.
                BindingContext = this;
                // A DataTemplate built from a delegate calls it each time a row needs a cell, so
                // each row gets a fresh cell.
                ItemsListViewA.ItemTemplate = new DataTemplate(CreateRecordCell);
                ItemsListViewWFnd.ItemTemplate = new DataTemplate(new oe().LoadDataTemplate);
                xUsrNam.Text = QuraanWordsAna.Helpers.Settings.svSYS_CurAnaStepNam;
                PgShwNam = (QuraanWordsAna.Helpers.Settings.svDF_OpraTYPNamShW);
                // datA and datB both begin with the same svSYS_DatSlct value.
                datA = (QuraanWordsAna.Helpers.Settings.svSYS_DatSlct);
                datB = (QuraanWordsAna.Helpers.Settings.svSYS_DatSlct);
                // Assigning through the properties rather than the fields raises PropertyChanged,
                // so any views already bound by InitializeComponent pick up the loaded values.
                tmpAccNo = (QuraanWordsAna.Helpers.Settings.svSYS_AccNo);
                Op43vs1op0vt2 = (QuraanWordsAna.Helpers.Settings.svSYS_op43vs1op0vt2);
                UsrAllowAnimiBegin = Convert.ToBoolean(QuraanWordsAna.Helpers.Settings.svSYS_UsrAllowAnimiBegin);
                ShwNotXzooM = false;
                // These calls run after the settings above have been applied and after the
                // templates are set.
                ShdAnaRef();
                GetArchFilBack();
                AnimiStartX();

                // The subscriber key is Application.Current, not this page, and the callback runs
                // whenever an App sender publishes "OnFileCreated". The subscription is made once
                // per constructed page and is not tied to OnAppearing or OnDisappearing.
                MessagingCenter.Subscribe<App>(Xamarin.Forms.Application.Current, "OnFileCreated", sender => {

                    LoadItemsCommand();

                });
                MessagingCenter.Subscribe<App>(Xamarin.Forms.Application.Current, "OnFileDeleted", sender => {

                    DelItemsCommand();

                });



        }

        /// <summary>
        /// Runs on every appearance, so the picker list is rebuilt from the settings JSON as it
        /// stands each time the page comes into view.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {

            // The picker is hidden first; if anything below throws, the empty catch skips the line
            // that shows it again, so a failed load leaves the picker hidden.
            slcSrchNo.IsVisible = false;

                // Mode 1 also drops records whose INTX_D is nonzero. For records (A=3,F=0,D=1),
                // (A=5,F=0,D=0) and (A=2,F=1,D=0), mode 1 yields [A=5], and any other mode yields
                // [A=5, A=3].
                if (Op43vs1op0vt2 == 1)
                {
                    // If the stored text is the JSON literal null, the deserializer returns null
                    // and Where throws ArgumentNullException, which the catch below absorbs.
                    List<sp_MobApp_ABC_Get> itemX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(QuraanWordsAna.Helpers.Settings.svDF_ABC_28_Streem);

                    slcSrchNo.ItemsSource = (itemX.Where(x => (x.INTX_F == 0 && x.INTX_D == 0)).OrderByDescending(x => x.INTX_A)).ToList();


                }
                else
                {
                    List<sp_MobApp_ABC_Get> itemXxX = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(QuraanWordsAna.Helpers.Settings.svDF_ABC_28_Streem);

                    slcSrchNo.ItemsSource = (itemXxX.Where(x => (x.INTX_F == 0)).OrderByDescending(x => x.INTX_A)).ToList();

                }
                // Reached only after ItemsSource was assigned without an exception.
                slcSrchNo.IsVisible = true;

            }
            catch (Exception ex)
            {


            }



        // Attached outside the try, so connectivity updates still run when the picker fails to
        // load. It pairs with the removal in OnDisappearing.
        Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

        }

        protected override void OnDisappearing()
        {
            // Detaching here keeps exactly one handler attached across repeated appear and
            // disappear cycles; adding the same delegate twice would make every change event fade
            // the label twice.
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            base.OnDisappearing();
        }




        /// <summary>
        /// Font and scale properties are recomputed on every call. The list refresh and orientation
        /// switch run only when the size differs from the one stored in SWidth and SHeight.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            ScreenWidth = width;
            ScreenHeight = height;

            // Stores the width truncated to an int in shared settings, e.g. 412.7 becomes 412.
            QuraanWordsAna.Helpers.Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // FontOpcDifBy is added to every base font size below. Examples: width 400 gives 1,
            // 600 gives (int)(600/70)=8, 800 gives (int)(800/60)=13, 1000 gives (int)(1000/50)=20.
            // A negative width also falls into the first branch. There is a jump at the first
            // boundary: 450 gives 1, while 451 gives 6.
            if (width <= 450)
            {
                this.FontOpcDifBy = 1;
            }
            else if (width > 450 && width < 700)
            {
                this.FontOpcDifBy = (int)(width / 70);
            }
            else if (width >= 700 && width < 900)
            {
                this.FontOpcDifBy = (int)(width / 60);
            }
            else if (width >= 900)
            {
                this.FontOpcDifBy = (int)(width / 50);
            }


            // Each size is a base value plus the user's font offset plus FontOpcDifBy. At width
            // 600 with a user offset of 0, Micro is 10+0+8=18, Small is 22 and Large is 30.
            this.FontOpcMicroCapSz = 7 + QuraanWordsAna.Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            this.FontOpcMicro = 10 + QuraanWordsAna.Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            this.FontOpcSmall = 14 + QuraanWordsAna.Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            this.FontOpcMedium = 17 + QuraanWordsAna.Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            this.FontOpcLarge = 22 + QuraanWordsAna.Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;

            this.FontOpcUsrNamSiz = 11;
            // Uses integer division and ignores the user offset: FontOpcDifBy 8 gives 10+4=14, and
            // 13 gives 10+6=16.
            this.FontOpcMicroCap = 10 + FontOpcDifBy / 2;

            // The final else is reached only for NaN, where both comparisons are false, so a NaN
            // width falls back to the default. For widths above 500, each divisor gives a value
            // close to the default at the boundary, e.g. 501/100=5.
            if (width <= 500)
            {
                this.FontOpcX5X = 5;
            }
            else if (width > 500)
            {
                this.FontOpcX5X = (int)(width / 100);
            }
            else
            {
                this.FontOpcX5X = 5;
            }


            // At width 800 this gives (int)(800/250)=3, and 501 gives 2, the same as the default.
            if (width <= 500)
            {
                this.FontOpcX2X = 2;
            }
            else if (width > 500)
            {
                this.FontOpcX2X = (int)(width / 250);
            }
            else
            {
                this.FontOpcX2X = 2;
            }

            // At width 800 this gives (int)(800/150)=5; at 501 it gives 3.
            if (width <= 500)
            {
                this.FontOpcX3X = 3;
            }
            else if (width > 500)
            {
                this.FontOpcX3X = (int)(width / 150);
            }
            else
            {
                this.FontOpcX3X = 3;
            }

            // At width 800 this gives 80; at 501 it gives 50.
            if (width <= 500)
            {
                this.FontOpcX50X = 50;
            }
            else if (width > 500)
            {
                this.FontOpcX50X = (int)(width / 10);

            }
            else
            {
                this.FontOpcX50X = 50;
            }


            // At width 800 this gives 16; at 501 it gives 10.
            if (width <= 500)
            {
                this.FontOpcX10X = 10;
            }
            else if (width > 500)
            {
                this.FontOpcX10X = (int)(width / 50);

            }
            else
            {
                this.FontOpcX10X = 10;
            }

            // At width 800 this gives (int)(800/33)=24; at 501 it gives 15.
            if (width <= 500)
            {
                this.FontOpcX15X = 15;
            }
            else if (width > 500)
            {
                this.FontOpcX15X = (int)(width / 33);

            }
            else
            {
                this.FontOpcX15X = 15;
            }






            // At width 800 this gives 32; at 501 it gives 20.
            if (width <= 500)
            {
                this.FontOpcX20X = 20;
            }
            else if (width > 500)
            {
                this.FontOpcX20X = (int)(width / 25);

            }
            else
            {
                this.FontOpcX20X = 20;
            }




            // At width 800 this gives 40; at 501 it gives 25.
            if (width <= 500)
            {
                this.FontOpcX25X = 25;
            }
            else if (width > 500)
            {
                this.FontOpcX25X = (int)(width / 20);

            }
            else
            {
                this.FontOpcX25X = 25;
            }

            // This scale steps up at the boundary: 500 gives the default 30, but 501 gives
            // (int)(501/15)=33. At width 800 it gives 53.
            if (width <= 500)
            {
                this.FontOpcX30X = 30;
            }
            else if (width > 500)
            {
                this.FontOpcX30X = (int)(width / 15);

            }
            else
            {
                this.FontOpcX30X = 30;
            }


            if (ScreenWidth <= 500)
            {
                this.FontOpcX50X = 50;
            }
            else if (ScreenWidth > 500)
            {
                this.FontOpcX50X = (int)(ScreenWidth / 10);

            }
            else
            {
                this.FontOpcX50X = 50;
            }

            // ScreenWidth equals width here, having been set at the top of this method. At width
            // 800 this gives 160; at 501 it gives 100.
            if (ScreenWidth <= 500)
            {
                this.FontOpcX100X = 100;
            }
            else if (ScreenWidth > 500)
            {
                this.FontOpcX100X = (int)(ScreenWidth / 5);

            }
            else
            {
                this.FontOpcX100X = 100;
            }




            // Both dimensions are compared, so a rotation that swaps width and height counts as a
            // change.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;

                this.ScreenWidth = width;
                this.ScreenHeight = height;

                // The stored JSON is deserialized again and sorted by STRX_A. Each size change
                // therefore produces a fresh list, rebuilt from ResListViewWFnd rather than from
                // the items already shown.
                if (ShwListWFnd == true)
                {

                    List<sp_MobApp_ABC_Get> itemX_A = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ResListViewWFnd);

                    // Clearing ItemsSource first makes the ListView drop its current rows before
                    // the new list is assigned.
                    this.ItemsListViewWFnd.ItemsSource = null;


                    this.ItemsListViewWFnd.ItemsSource = (itemX_A.OrderBy(x => x.STRX_A)).ToList();

                }

                // Width greater than height is treated as landscape, and a square size falls to
                // the portrait branch. Landscape uses the smaller FontOpcMicroCap for lblCap and
                // lays out the two stacks horizontally.
                if (width > height)
                {
                    this.lblCap.FontSize = FontOpcMicroCap;
                    this.Stk4ScpGAFndX.Orientation = StackOrientation.Horizontal;
                    this.Stk4ScpGBFndX.Orientation = StackOrientation.Horizontal;
                    HidLndScp = false;
                }
                else
                {
                    this.lblCap.FontSize = FontOpcMedium;
                    this.Stk4ScpGAFndX.Orientation = StackOrientation.Vertical;
                    this.Stk4ScpGBFndX.Orientation = StackOrientation.Vertical;
                    HidLndScp = true;
                }


            }
        }


        /// <summary>
        /// The setter stores and notifies on every assignment, even when the value is unchanged.
        /// OnSizeAllocated assigns it twice when the size changes, so listeners get two
        /// notifications.
        /// </summary>
        public double ScreenWidth
        {
            get => _screenWidth;
            set
            {
                _screenWidth = value;
                OnPropertyChanged(nameof(ScreenWidth));


            }
        }

        public double ScreenHeight
        {
            get => _screenHeight;
            set
            {
                _screenHeight = value;
                OnPropertyChanged(nameof(ScreenHeight));
            }
        }

        public int FontOpcHeigh
        {
            get { return _fontOpcHeigh; }

            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged(nameof(FontOpcHeigh));
            }
        }


        /// <summary>
        /// OnSizeAllocated sets this first and then reads it back through the getter when computing
        /// every font size, so the order of those assignments matters.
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

        public int FontOpcUsrNamSiz
        {
            get { return _fontOpcUsrNamSiz; }

            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged(nameof(FontOpcUsrNamSiz));
            }
        }
        public int FontOpcMicroCapSz
        {
            get { return _fontOpcMicroCapSz; }

            set
            {
                _fontOpcMicroCapSz = value;
                OnPropertyChanged(nameof(FontOpcMicroCapSz));
            }
        }
        public int FontOpcMicroCap
        {
            get { return _fontOpcMicroCap; }

            set
            {
                _fontOpcMicroCap = value;
                OnPropertyChanged(nameof(FontOpcMicroCap));
            }
        }
        public int FontOpcMicro
        {
            get { return _fontOpcMicro; }

            set
            {
                _fontOpcMicro = value;
                OnPropertyChanged(nameof(FontOpcMicro));
            }
        }

        public int FontOpcSmall
        {
            get { return _fontOpcSmall; }

            set
            {
                _fontOpcSmall = value;
                OnPropertyChanged(nameof(FontOpcSmall));
            }
        }
        public int FontOpcMedium
        {
            get { return _fontOpcMedium; }

            set
            {
                _fontOpcMedium = value;
                OnPropertyChanged(nameof(FontOpcMedium));
            }
        }

        public int FontOpcLarge
        {
            get { return _fontOpcLarge; }

            set
            {
                _fontOpcLarge = value;
                OnPropertyChanged(nameof(FontOpcLarge));
            }
        }

        public int FontOpcTitle
        {
            get { return _fontOpcTitle; }

            set
            {
                _fontOpcTitle = value;
                OnPropertyChanged(nameof(FontOpcTitle));
            }
        }

        /// <summary>
        /// True in portrait and false in landscape, as set by the orientation branch of
        /// OnSizeAllocated.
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
            get { return _fontOpcX2X; }

            set
            {
                _fontOpcX2X = value;
                OnPropertyChanged(nameof(FontOpcX2X));
            }
        }
        public int FontOpcX3X
        {
            get { return _fontOpcX3X; }

            set
            {
                _fontOpcX3X = value;
                OnPropertyChanged(nameof(FontOpcX3X));
            }
        }
        public int FontOpcX5X
        {
            get { return _fontOpcX5X; }

            set
            {
                _fontOpcX5X = value;
                OnPropertyChanged(nameof(FontOpcX5X));
            }
        }
        public int FontOpcX10X
        {
            get { return _fontOpcX10X; }

            set
            {
                _fontOpcX10X = value;
                OnPropertyChanged(nameof(FontOpcX10X));
            }
        }
        public int FontOpcX15X
        {
            get { return _fontOpcX15X; }

            set
            {
                _fontOpcX15X = value;
                OnPropertyChanged(nameof(FontOpcX15X));
            }
        }
        public int FontOpcX20X
        {
            get { return _fontOpcX20X; }

            set
            {
                _fontOpcX20X = value;
                OnPropertyChanged(nameof(FontOpcX20X));
            }
        }

        public int FontOpcX25X
        {
            get { return _fontOpcX25X; }

            set
            {
                _fontOpcX25X = value;
                OnPropertyChanged(nameof(FontOpcX25X));
            }
        }
        public int FontOpcX30X
        {
            get { return _fontOpcX30X; }

            set
            {
                _fontOpcX30X = value;
                OnPropertyChanged(nameof(FontOpcX30X));
            }
        }

        public int FontOpcX50X
        {
            get { return _fontOpcX50X; }

            set
            {
                _fontOpcX50X = value;
                OnPropertyChanged(nameof(FontOpcX50X));
            }
        }

        public int FontOpcX100X
        {
            get { return _fontOpcX100X; }

            set
            {
                _fontOpcX100X = value;
                OnPropertyChanged(nameof(FontOpcX100X));
            }
        }

        public bool UsrAllowAnimiBegin
        {
            get { return _usrAllowAnimiBegin; }

            set
            {
                _usrAllowAnimiBegin = value;
                OnPropertyChanged(nameof(UsrAllowAnimiBegin));
            }
        }

        /// <summary>
        /// Selects the picker filter in OnAppearing: value 1 adds the INTX_D == 0 condition, and
        /// any other value filters on INTX_F alone.
        /// </summary>
        public int Op43vs1op0vt2
        {
            get { return _op43vs1op0vt2; }

            set
            {
                _op43vs1op0vt2 = value;
                OnPropertyChanged(nameof(Op43vs1op0vt2));
            }
        }

        public int FileAB
        {
            get { return fileAB; }

            set
            {
                fileAB = value;
                OnPropertyChanged(nameof(FileAB));
            }
        }
        public int SrchFilNo
        {
            get { return srchFilNo; }

            set
            {
                srchFilNo = value;
                OnPropertyChanged(nameof(SrchFilNo));
            }
        }

        public int SrchPublshd
        {
            get { return _srchPublshd; }

            set
            {
                _srchPublshd = value;
                OnPropertyChanged(nameof(SrchPublshd));
            }
        }



        public string SrchFilNam
        {
            get { return srchFilNam; }

            set
            {
                srchFilNam = value;
                OnPropertyChanged(nameof(SrchFilNam));
            }
        }
        
        public string SrchFilNotX
        {
            get { return srchFilNotX; }

            set
            {
                srchFilNotX = value;
                OnPropertyChanged(nameof(SrchFilNotX));
            }
        }
        
        public string SrchFilNotXBy
        {
            get { return srchFilNotXBy; }

            set
            {
                srchFilNotXBy = value;
                OnPropertyChanged(nameof(SrchFilNotXBy));
            }
        }
        public int SrchFilLinkTyp
        {
            get { return srchFilLinkTyp; }

            set
            {
                srchFilLinkTyp = value;
                OnPropertyChanged(nameof(SrchFilLinkTyp));
            }
        }
        public string SrchCntFindB
        {
            get { return srchCntFindB; }

            set
            {
                srchCntFindB = value;
                OnPropertyChanged(nameof(SrchCntFindB));
            }
        }
        public string SrchCntFindA
        {
            get { return srchCntFindA; }

            set
            {
                srchCntFindA = value;
                OnPropertyChanged(nameof(SrchCntFindA));
            }
        }

        public string ListViewAStreem
        {
            get { return _listViewAStreem; }

            set
            {
                _listViewAStreem = value;
                OnPropertyChanged(nameof(ListViewAStreem));
            }
        }
        public string ListViewBStreem
        {
            get { return _listViewBStreem; }

            set
            {
                _listViewBStreem = value;
                OnPropertyChanged(nameof(ListViewBStreem));
            }
        }
        public string ListView37Streem
        {
            get { return _listView37Streem; }

            set
            {
                _listView37Streem = value;
                OnPropertyChanged(nameof(ListView37Streem));
            }
        }

        public string PgCurStreem
        {
            get { return _pgCurStreem; }

            set
            {
                _pgCurStreem = value;
                OnPropertyChanged(nameof(PgCurStreem));
            }
        }

        public string PgShwNam
        {
            get { return _pgShwNam; }

            set
            {
                _pgShwNam = value;
                OnPropertyChanged(nameof(PgShwNam));
            }
        }

        public int PubSrchCnt
        {
            get { return _pubSrchCnt; }

            set
            {
                _pubSrchCnt = value;
                OnPropertyChanged(nameof(PubSrchCnt));
            }
        }

        public int SpSrchCnt
        {
            get { return _spSrchCnt; }

            set
            {
                _spSrchCnt = value;
                OnPropertyChanged(nameof(SpSrchCnt));
            }
        }






        public bool ShwNotXzooM
        {
            get { return shwNotXzooM; }

            set
            {
                shwNotXzooM = value;
                OnPropertyChanged(nameof(ShwNotXzooM));
            }
        }
        public int ListCNT
        {
            get { return listCNT; }

            set
            {
                listCNT = value;
                OnPropertyChanged(nameof(ListCNT));
            }
        }

        public int SldrVm
        {
            get { return sldrVm; }

            set
            {
                sldrVm = value;
                OnPropertyChanged(nameof(SldrVm));
            }
        }



        /// <summary>
        /// Gates the list rebuild in OnSizeAllocated. When true, ResListViewWFnd must hold a
        /// deserializable JSON array.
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


        public bool IsBusy
        {
            get { return isBusy; }

            set
            {
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// The property name is lower-case and the notification uses nameof, so XAML binding paths
        /// must spell it exactly as tmpAccNo.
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

        public bool FindBShwX
        {
            get { return findBShwX; }

            set
            {
                findBShwX = value;
                OnPropertyChanged(nameof(FindBShwX));
            }
        }

        public bool FindAShwX
        {
            get { return findAShwX; }

            set
            {
                findAShwX = value;
                OnPropertyChanged(nameof(FindAShwX));
            }
        }

        public bool ShwListV
        {
            get { return shwListV; }

            set
            {
                shwListV = value;
                OnPropertyChanged(nameof(ShwListV));
            }
        }

        public bool ShwOrdWay
        {
            get { return shwOrdWay; }

            set
            {
                shwOrdWay = value;
                OnPropertyChanged(nameof(ShwOrdWay));
            }
        }

        /// <summary>
        /// Same lower-case naming as tmpAccNo; bindings must use tmpCtmp exactly.
        /// </summary>
        public int tmpCtmp
        {
            get { return _tmpCtmp; }

            set
            {
                _tmpCtmp = value;
                OnPropertyChanged(nameof(tmpCtmp));
            }
        }




        /// <summary>
        /// Fades lblConnct out when internet access is available and in when it is not, each over
        /// 250 ms. The label changes only when a connectivity change event arrives, so its look on
        /// entry depends on its initial XAML state. Exceptions from the animation are swallowed.
        /// </summary>
        async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {

            try
            {
                { 
                        // Only NetworkAccess.Internet hides the label. Local, constrained, none
                        // and unknown access all show it.
                        if (e.NetworkAccess == NetworkAccess.Internet)
                        {


                            // The await waits on the empty ContinueWith task, which completes
                            // after the fade finishes.
                            await lblConnct.FadeTo(0, 250).ContinueWith((result) =>
                            {
                            });

                        }
                        else
                        {
                            await lblConnct.FadeTo(1, 250).ContinueWith((result) =>
                            {
                            });


                        }

                }

                 
            }
            catch (Exception ex)
            {
     

            }





        }







    }
}
