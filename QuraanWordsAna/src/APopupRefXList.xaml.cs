/*
 * A Xamarin.Forms page that lists records decoded from a JSON string cached in Settings, fills
 * several pickers from other cached JSON strings, and opens a detail page for a tapped record. The
 * constructor builds the list template, binds the page to itself and loads the type picker.
 * OnAppearing reloads the pickers and the list each time the page is shown. OnSizeAllocated turns
 * the current width into font and spacing sizes, and reloads the list only when the size really
 * changes. Every property setter raises PropertyChanged, so XAML bound to the page updates
 * whenever code assigns a value.
 */
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class APopupRefXList : ContentPage
    {
        #region ##### Fields

        /// <summary>
        /// Last size handled by OnSizeAllocated. They start at 0, so the first allocation with a
        /// nonzero size counts as a change and triggers the reload there.
        /// </summary>
        private double SWidth;
        private double SHeight;

        /// <summary>
        /// Page name used in the guide URL and passed to AAPageInfo. The constructor overwrites
        /// this default with its pgNam argument.
        /// </summary>
        public string PGnAM = "APopupRefXList";

        /// <summary>
        /// One client per page instance, used only by PgInfo_Clicked to fetch the guide text.
        /// </summary>
        readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Starting sizes used by bindings until the first OnSizeAllocated replaces most of them
        /// with width-based values.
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
        /// Backs HidLndScp. True means portrait; OnSizeAllocated sets it false when width exceeds
        /// height.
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

        private double _screenWidth;
        private double _screenHeight;

        private string _pgShwNam = "-";

        /// <summary>
        /// Backs INTX_I. No shown code changes it except through that property.
        /// </summary>
        private int srchFilLinkTyp = 0;

        /// <summary>
        /// Backs STRX_Q. No shown code changes it except through that property.
        /// </summary>
        private string srchFilNotXBy = "-";

        private string _opN = "-";

        /// <summary>
        /// Backs LstCntX, the bracketed record count that Get_R_ABC writes, e.g. "( 12 )".
        /// </summary>
        private string _lstCntX = "-";

        private bool isBusy = false;
        private bool shwChngTyp = false;

        private bool shwAzOrd = false;
        private bool shwSpW = false;
        private bool shwSuraID = false;
        #endregion
        #region ##### Constructor
        /// <summary>
        /// InitializeComponent must run first, because the lines after it use controls that it
        /// creates. With BindingContext set to the page itself, XAML bindings resolve against the
        /// page's own properties.
        /// </summary>
        public APopupRefXList(string pShwNam,
                string pgNam,
                bool shwAz)
        {
            InitializeComponent();
            ItemsListView.ItemTemplate = CreateRefItemTemplate();
            BindingContext = this;

            // Shows the step name stored in Settings in the header label.
            xUsrNam.Text = Settings.svSYS_CurAnaStepNam;

            try
            {
                // Fills the type picker with five fixed Arabic choices and selects the first. The
                // entry is set to "0" to match that index. Any failure here is swallowed, and the
                // page still opens.
                List<String> slcAZtxtTyp = new List<String>();
                slcAZtxtTyp.Add("عام");
                slcAZtxtTyp.Add("الأحدث نشراً");
                slcAZtxtTyp.Add("سورة محددة");
                slcAZtxtTyp.Add("كلمة معينة");
                slcAZtxtTyp.Add("تصنيف معين");
                slcAZtyp.ItemsSource = slcAZtxtTyp;
                slcAZtyp.SelectedIndex = 0;
                EntslcAZtyp.Text = "0";
            }
            catch (Exception)
            {
            }

            // These assignments run after BindingContext is set, so each property change reaches
            // bindings that already exist.
            PgShwNam = pShwNam;
            PGnAM = pgNam;
            ShwAzOrd = shwAz;
            ShwSuraID = false;
        }
        #endregion
        /// <summary>
        /// Runs on every appearance, so each picker and the list are rebuilt from the current
        /// Settings strings. Each block has its own try, so one bad string does not stop the later
        /// blocks.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                // Tints the status bar through a platform service. A missing service or a missing
                // resource key throws, and the catch ignores it.
                DependencyService.Get<IStatusBarPlatformSpecific>().SetColor((Color)Application.Current.Resources["Drk16thClr"]);
            }
            catch (Exception)
            {
            }

            // Clears the operation selection before its source is rebuilt further down.
            slcOpra.SelectedItem = null;

            try
            {
                // Skips records whose INTX_A is 1 and sorts by INTX_D, then INTX_A. Example:
                // (A=1,D=0), (A=3,D=1), (A=2,D=1) becomes (A=2,D=1), (A=3,D=1).
                var cGrpData = Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_XTyp10x3_Streem);
                slChngTyp.ItemsSource = cGrpData
                            .Where(x => x.INTX_A != 1)
                            .OrderBy(x => x.INTX_D)
                            .ThenBy(x => x.INTX_A)
                            .ToList();
                slChngTyp.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // A bad or missing string only resets the busy flag; the picker keeps its earlier
                // items.
                IsBusy = false;
            }

            try
            {
                // Sura picker items are taken from their own cached string and ordered by INTX_A.
                var cGrpData = Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_SuraNamS_Streem);
                slcSuraID.ItemsSource = cGrpData.OrderBy(x => x.INTX_A).ToList();

            }
            catch (Exception)
            {
            }


            // Reloads the main list from the same cached string that the next block reads.
            Get_R_ABC();

            try
            {
                // Both ItemsSource and Items are cleared before the new source is assigned. The
                // new source keeps the first record for each STRX_A after sorting, so "b","a","b"
                // gives "a","b".
                var cGrpData = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.ObjectModel.ObservableCollection<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_R_Streem);

                slcOpra.ItemsSource = null;
                slcOpra.Items.Clear();

                slcOpra.ItemsSource = cGrpData
                        .OrderBy(x => x.STRX_A)
                        .GroupBy(b => b.STRX_A)
                        .Select(g => g.First()).ToList();
            }
            catch (Exception)
            {
            }
        }
        #region ##### Observable Data
        /// <summary>
        /// Layout can call this many times. The font values are recomputed on every call, but the
        /// list reload and the orientation flag change only when width or height differ from the
        /// last handled size.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            ScreenWidth = width;
            ScreenHeight = height;


            // Stores the width, truncated to an int, in Settings.
            Settings.svSYS_FontOpcDisplyWidth = (int)width;

            #region ##### Settings Main Display (Portrite) Texts Axis   ---------------------------------------

            // Extra font step by width: 1 up to 450, then width/70 (630 gives 9), width/60 from
            // 700 (720 gives 12), and width/50 from 900 (1000 gives 20). The step jumps from 1 at
            // 450 to 6 just above 450.
            if (width <= 450)
            {
                FontOpcDifBy = 1;
            }
            else if ((width > 450) && (width < 700))
            {
                FontOpcDifBy = (int)(width / 70);
            }
            else if ((width >= 700) && (width < 900))
            {
                FontOpcDifBy = (int)(width / 60);
            }
            else if (width >= 900)
            {
                FontOpcDifBy = (int)(width / 50);
            }

            // Each size is a base value plus the user offset from Settings plus the width step.
            // Example: offset 2 and step 9 give Small = 14+2+9 = 25.
            FontOpcMicroCapSz = 7 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMicro = 10 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcSmall = 14 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcMedium = 17 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcLarge = 22 + Settings.svSYS_FontOpcDisplyUsrFSz + FontOpcDifBy;
            FontOpcUsrNamSiz = 11;
            // This one leaves out the user offset and adds half the step with integer division, so
            // step 9 gives 10+4 = 14.
            FontOpcMicroCap = 10 + (FontOpcDifBy / 2);

            // Each spacing value is fixed up to width 500 and grows with width above it. The
            // divisors make the values carry on near the fixed ones at 500; for example, 500/33
            // gives 15. At 600 the values are X5X 6, X2X 2 and X3X 4.
            if (width <= 500)
            {
                FontOpcX5X = 5;
            }
            else if (width > 500)
            {
                FontOpcX5X = (int)(width / 100);
            }
            else
            {
                FontOpcX5X = 5;
            }

            if (width <= 500)
            {
                FontOpcX2X = 2;
            }
            else if (width > 500)
            {
                FontOpcX2X = (int)(width / 250);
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
                FontOpcX3X = (int)(width / 150);
            }
            else
            {
                FontOpcX3X = 3;
            }

            // At width 600: X50X 60, X10X 12, X15X 18.
            if (width <= 500)
            {
                FontOpcX50X = 50;
            }
            else if (width > 500)
            {
                FontOpcX50X = (int)(width / 10);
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
                FontOpcX10X = (int)(width / 50);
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
                FontOpcX15X = (int)(width / 33);
            }
            else
            {
                FontOpcX15X = 15;
            }
            // At width 600: X20X 24, X25X 30, X30X 40.
            if (width <= 500)
            {
                FontOpcX20X = 20;
            }
            else if (width > 500)
            {
                FontOpcX20X = (int)(width / 25);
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
                FontOpcX25X = (int)(width / 20);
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
                FontOpcX30X = (int)(width / 15);
            }
            else
            {
                FontOpcX30X = 30;
            }


            #endregion
            #region ##### Settings Main Display (LandScape) Texts Axis   ---------------------------------------

            // ScreenWidth equals width here, set at the top of the method, so X50X gets the same
            // value as above. X100X is width/5, e.g. 1000 gives 200.
            if (ScreenWidth <= 500)
            {
                FontOpcX50X = 50;
            }
            else if (ScreenWidth > 500)
            {
                FontOpcX50X = (int)(ScreenWidth / 10);
            }
            else
            {
                FontOpcX50X = 50;
            }

            if (ScreenWidth <= 500)
            {
                FontOpcX100X = 100;
            }
            else if (ScreenWidth > 500)
            {
                FontOpcX100X = (int)(ScreenWidth / 5);
            }
            else
            {
                FontOpcX100X = 100;
            }


            #endregion

            // Without this check, every layout pass would reload the list. Equal width and height
            // count as portrait.
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;
                ScreenWidth = width;
                ScreenHeight = height;

                Get_R_ABC();

                if (width > height)
                {
                    HidLndScp = false;
                }
                else
                {
                    // Portrait mode
                    HidLndScp = true;
                }
            }

        }
        #endregion

        #region ##### Observable Data

        /// <summary>
        /// Each setter raises PropertyChanged even when the value is unchanged, so bound views
        /// re-read it on every assignment.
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
            get => _fontOpcHeigh;
            set
            {
                _fontOpcHeigh = value;
                OnPropertyChanged(nameof(FontOpcHeigh));
            }

        }
        public int FontOpcDifBy
        {
            get => _fontOpcDifBy;
            set
            {
                _fontOpcDifBy = value;
                OnPropertyChanged(nameof(FontOpcDifBy));
            }

        }

        public int FontOpcUsrNamSiz
        {
            get => _fontOpcUsrNamSiz;
            set
            {
                _fontOpcUsrNamSiz = value;
                OnPropertyChanged(nameof(FontOpcUsrNamSiz));
            }

        }
        public int FontOpcMicroCapSz
        {
            get => _fontOpcMicroCapSz;
            set
            {
                _fontOpcMicroCapSz = value;
                OnPropertyChanged(nameof(FontOpcMicroCapSz));
            }

        }
        public int FontOpcMicroCap
        {
            get => _fontOpcMicroCap;
            set
            {
                _fontOpcMicroCap = value;
                OnPropertyChanged(nameof(FontOpcMicroCap));
            }

        }
        public int FontOpcMicro
        {
            get => _fontOpcMicro;
            set
            {
                _fontOpcMicro = value;
                OnPropertyChanged(nameof(FontOpcMicro));
            }

        }
        public int FontOpcSmall
        {
            get => _fontOpcSmall;
            set
            {
                _fontOpcSmall = value;
                OnPropertyChanged(nameof(FontOpcSmall));
            }

        }
        public int FontOpcMedium
        {
            get => _fontOpcMedium; set
            {
                _fontOpcMedium = value;
                OnPropertyChanged(nameof(FontOpcMedium));
            }
        }
        public int FontOpcLarge
        {
            get => _fontOpcLarge; set
            {
                _fontOpcLarge = value;
                OnPropertyChanged(nameof(FontOpcLarge));
            }
        }
        public int FontOpcTitle
        {
            get => _fontOpcTitle; set
            {
                _fontOpcTitle = value;
                OnPropertyChanged(nameof(FontOpcTitle));
            }
        }
        public bool HidLndScp
        {
            get => hidLndScp;
            set
            {
                hidLndScp = value;
                OnPropertyChanged(nameof(HidLndScp));

            }
        }
        public int FontOpcX2X
        {
            get => _fontOpcX2X;
            set
            {
                _fontOpcX2X = value;
                OnPropertyChanged(nameof(FontOpcX2X));
            }
        }
        public int FontOpcX3X
        {
            get => _fontOpcX3X;
            set
            {
                _fontOpcX3X = value;
                OnPropertyChanged(nameof(FontOpcX3X));
            }
        }
        public int FontOpcX5X
        {
            get => _fontOpcX5X; set
            {
                _fontOpcX5X = value;
                OnPropertyChanged(nameof(FontOpcX5X));
            }
        }
        public int FontOpcX10X
        {
            get => _fontOpcX10X; set
            {
                _fontOpcX10X = value;
                OnPropertyChanged(nameof(FontOpcX10X));
            }
        }
        public int FontOpcX15X
        {
            get => _fontOpcX15X; set
            {
                _fontOpcX15X = value;
                OnPropertyChanged(nameof(FontOpcX15X));
            }
        }
        public int FontOpcX20X
        {
            get => _fontOpcX20X; set
            {
                _fontOpcX20X = value;
                OnPropertyChanged(nameof(FontOpcX20X));
            }
        }
        public int FontOpcX25X
        {
            get => _fontOpcX25X; set
            {
                _fontOpcX25X = value;
                OnPropertyChanged(nameof(FontOpcX25X));
            }
        }
        public int FontOpcX30X
        {
            get => _fontOpcX30X; set
            {
                _fontOpcX30X = value;
                OnPropertyChanged(nameof(FontOpcX30X));
            }
        }
        public int FontOpcX50X
        {
            get => _fontOpcX50X; set
            {
                _fontOpcX50X = value;
                OnPropertyChanged(nameof(FontOpcX50X));
            }
        }
        public int FontOpcX100X
        {
            get => _fontOpcX100X; set
            {
                _fontOpcX100X = value;
                OnPropertyChanged(nameof(FontOpcX100X));
            }
        }

        public string PgShwNam
        {
            get => _pgShwNam;

            set
            {
                _pgShwNam = value;
                OnPropertyChanged(nameof(PgShwNam));
            }
        }

        /// <summary>
        /// Public name over srchFilNotXBy.
        /// </summary>
        public string STRX_Q
        {
            get => srchFilNotXBy;

            set
            {
                srchFilNotXBy = value;
                OnPropertyChanged(nameof(STRX_Q));
            }
        }
        public string opN
        {
            get => _opN; set
            {
                _opN = value;
                OnPropertyChanged(nameof(opN));
            }
        }

        public string LstCntX
        {
            get => _lstCntX; set
            {
                _lstCntX = value;
                OnPropertyChanged(nameof(LstCntX));
            }
        }
        /// <summary>
        /// Public name over srchFilLinkTyp.
        /// </summary>
        public int INTX_I
        {
            get => srchFilLinkTyp;

            set
            {
                srchFilLinkTyp = value;
                OnPropertyChanged(nameof(INTX_I));
            }
        }

        /// <summary>
        /// Declares its own IsBusy, which hides the one inherited from Page. Assignments in this
        /// class set this field, not the inherited property.
        /// </summary>
        public bool IsBusy
        {
            get => isBusy;

            set
            {
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }
        public bool ShwChngTyp
        {
            get => shwChngTyp;

            set
            {
                shwChngTyp = value;
                OnPropertyChanged(nameof(ShwChngTyp));
            }
        }

        /// <summary>
        /// Set from the constructor's shwAz argument.
        /// </summary>
        public bool ShwAzOrd
        {
            get => shwAzOrd;

            set
            {
                shwAzOrd = value;
                OnPropertyChanged(nameof(ShwAzOrd));
            }
        }
        public bool ShwSpW
        {
            get => shwSpW;

            set
            {
                shwSpW = value;
                OnPropertyChanged(nameof(ShwSpW));
            }
        }
        /// <summary>
        /// The constructor sets this to false.
        /// </summary>
        public bool ShwSuraID
        {
            get => shwSuraID;

            set
            {
                shwSuraID = value;
                OnPropertyChanged(nameof(ShwSuraID));
            }
        }

        #region ##### Get Users Data
        /// <summary>
        /// Decodes the cached record string and sorts it by INTX_A, then INTX_B. It then sets the
        /// list source and the count text, e.g. 12 records give "( 12 )". Any exception, such as a
        /// null or malformed string, is swallowed and leaves the previous list and count in place.
        /// </summary>
        private void Get_R_ABC()
        {
            try
            {
                var cGrpData = Newtonsoft.Json.JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_R_Streem);
                ItemsListView.ItemsSource = cGrpData
                        .OrderBy(x => x.INTX_A)
                        .ThenBy(x => x.INTX_B)
                        .ToList();

                LstCntX = "( " + cGrpData.Count().ToString() + " )";
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region ##### Button Clicked Events
        /// <summary>
        /// Grows the back icon to twice its size and shrinks it again, then closes this page as a
        /// modal. If the pop throws, nothing else happens.
        /// </summary>
        private async void arr2back_Clicked(object sender, EventArgs e)
        {
            await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await arr2back.ScaleTo(1, 100, Easing.CubicIn);

            try
            {
                await Navigation.PopModalAsync(true);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Works only when Internet access is reported. The guide text for this page is downloaded
        /// and stored in Settings before AAPageInfo is pushed, so the text is already stored when
        /// that page is created.
        /// </summary>
        private async void PgInfo_Clicked(object sender, EventArgs e)
        {
            await PgInfo.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(300);
            await PgInfo.ScaleTo(1, 100, Easing.CubicIn);


            //===============================================================
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    IsBusy = true;
                    // URL shape: backend URL + "/api/SpAppUseGuide/" + GuideSys + "/" + PGnAM. A
                    // failed request skips the push and resets the busy flag.
                    Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAppUseGuide/" + App.GuideSys.ToString() + "/" + PGnAM);
                    IsBusy = false;

                    await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam), true);
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                }
            }
            else
            {
                IsBusy = false;
                // Shows an Arabic notice that no Internet connection is available.
                await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
            }
        }

        #endregion

        #region ##### Refresh List
        /// <summary>
        /// Opens the detail page for the tapped record, passing its INTX_A converted to an int.
        /// </summary>
        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                var cItem = e.SelectedItem as sp_MobApp_ABC_Get;
                if (cItem == null)
                    return;

                // Setting SelectedItem to null afterwards fires this handler again with a null
                // item; the check above returns early on that call. Clearing the selection also
                // lets the same row be tapped again.
                await Navigation.PushModalAsync((new Op_page_1(Convert.ToInt32(cItem.INTX_A))), true);

                // Manually deselect item
                ItemsListView.SelectedItem = null;

            }
            catch (Exception ex)
            {
            }
        }

        #endregion
        #endregion

    }
}
