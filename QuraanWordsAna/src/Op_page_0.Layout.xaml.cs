/*
 * Builds the whole page in code: a root grid layers a faded background image, a framed panel
 * (caption bar, a row of tool buttons, item list), a user-name bar, hidden entries, an offline
 * indicator, a busy spinner and two hidden topic pickers. Colours come from dynamic resources,
 * while sizes, paddings, radii and fonts bind to properties of the binding context, so both can
 * change without rebuilding. Click, selection and picker handlers are attached as each control is
 * created.
 */
using System.Net.Http;
using Xamarin.Essentials;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmHelpers.Commands;
using Newtonsoft.Json;
using QuraanWordsAna.Models;
using QuraanWordsAna.Converters;
using Rg.Plugins.Popup.Services;
using System.Xml.Serialization;
using Plugin.Settings.Abstractions;
using Plugin.Settings;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_0 : ContentPage
    {
        private ResourceDictionary ResourceFile;
        private Frame Animi_dtl;
        private Frame Animi_lblCap;
        private ImageButton PgInfo;
        private Label lblCap;
        private ImageButton arr2back;
        private ImageButton refxSp;
        private ImageButton srchxSp;
        private ImageButton srchx3Sp;
        private ImageButton srchx3Pub;
        private ImageButton srchxPub;
        private ImageButton refxPub;
        private ListView ItemsListView;
        private Label xUsrNam;
        private Label xAgTyp;
        private Entry EntAccID;
        private Entry EntOpTYPno;
        private Frame lblConnct;
        private Picker slcSrchNoPub;
        private Picker slcSrch3No;

        public Op_page_0()
        {
            InitializeComponent();


        }

        /// <summary>
        /// The converters must be added to ResourceFile first, because the item list's IsEnabled
        /// binding reads TrueToFalseConverter from it by key further down.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceFile = new ResourceDictionary();
            ResourceFile.Add("TrueToFalseConverter", new TrueToFalseConverter());
            ResourceFile.Add("IntNToImageSConverter", new IntNToImageSConverter());
            Resources = ResourceFile;
            SetDynamicResource(BackgroundColorProperty, "DrkMinClr");

            var rootGrid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand };

            // Page background image
            var backImage = new Image
            {
                Source = "item_bkr.png",
                Opacity = 0.3,
                Aspect = Aspect.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            backImage.SetDynamicResource(BackgroundColorProperty, "DrkMinClr");
            rootGrid.Children.Add(backImage);

            // Main panel
            Animi_dtl = new Frame
            {
                HasShadow = true,
                Margin = new Thickness(10, 10, 10, 35),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Animi_dtl.SetDynamicResource(BackgroundColorProperty, "Drk17thClr");
            Animi_dtl.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
            Animi_dtl.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
            Animi_dtl.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");

            var panelStack = new StackLayout
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // Caption bar
            Animi_lblCap = new Frame
            {
                Margin = new Thickness(30, 5, 30, 1),
                HasShadow = false,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Animi_lblCap.SetDynamicResource(BackgroundColorProperty, "Drk17thClr");
            Animi_lblCap.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
            Animi_lblCap.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
            Animi_lblCap.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            var captionStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(5, 0, 5, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            captionStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");

            var infoStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            infoStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX10X");
            PgInfo = new ImageButton
            {
                Source = "ic_infoR.png",
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            PgInfo.SetBinding(WidthRequestProperty, "FontOpcX30X");
            PgInfo.SetBinding(HeightRequestProperty, "FontOpcX30X");
            PgInfo.Clicked += PgInfo_Clicked;
            infoStack.Children.Add(PgInfo);
            captionStack.Children.Add(infoStack);

            var titleFrame = new Frame
            {
                HasShadow = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            titleFrame.SetDynamicResource(BackgroundColorProperty, "Drk17thClr");
            titleFrame.SetDynamicResource(Frame.BorderColorProperty, "ntXbClr");
            titleFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
            titleFrame.SetBinding(View.MarginProperty, "FontOpcX3X");
            titleFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");
            var titleStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            titleStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX10X");
            lblCap = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            lblCap.SetBinding(Label.TextProperty, "PgShwNam");
            lblCap.SetDynamicResource(Label.TextColorProperty, "UnDrkFntMinClr");
            lblCap.SetBinding(Label.FontSizeProperty, "FontOpcMedium");
            titleStack.Children.Add(lblCap);
            titleFrame.Content = titleStack;
            captionStack.Children.Add(titleFrame);

            var backStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            backStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX10X");
            arr2back = new ImageButton
            {
                Source = "arr2back.png",
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            arr2back.SetBinding(WidthRequestProperty, "FontOpcX30X");
            arr2back.SetBinding(HeightRequestProperty, "FontOpcX30X");
            arr2back.Clicked += arr2back_Clicked;
            backStack.Children.Add(arr2back);
            captionStack.Children.Add(backStack);

            Animi_lblCap.Content = captionStack;
            panelStack.Children.Add(Animi_lblCap);

            // Content frame
            var contentFrame = new Frame
            {
                IsVisible = true,
                HasShadow = false,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            contentFrame.SetDynamicResource(BackgroundColorProperty, "DrkMinClr");
            contentFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
            contentFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
            contentFrame.SetBinding(View.MarginProperty, "FontOpcX5X");

            var contentStack = new StackLayout
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            var contentGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var itemBackImage = new Image
            {
                Opacity = 0.3,
                Source = "q_itm_m.png",
                Aspect = Aspect.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            itemBackImage.SetDynamicResource(BackgroundColorProperty, "DrkMinClr");
            contentGrid.Children.Add(itemBackImage);

            var outerGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var innerStack = new StackLayout();
            innerStack.SetBinding(View.MarginProperty, "FontOpcX5X");
            innerStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            var innerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            var rowsGrid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand };
            rowsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rowsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Tool buttons row
            var toolsFrame = new Frame
            {
                HasShadow = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(toolsFrame, 0);
            toolsFrame.SetDynamicResource(BackgroundColorProperty, "Drk17thClr");
            toolsFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
            toolsFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
            toolsFrame.SetBinding(View.MarginProperty, "FontOpcX5X");
            toolsFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");
            var toolsOuterStack = new StackLayout
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            var toolsStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            toolsStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX10X");
            toolsStack.SetBinding(View.MarginProperty, "FontOpcX5X");

            refxSp = CreateToolButton("SpWOxRefCnt", "ic_refsp.png", LayoutOptions.FillAndExpand);
            refxSp.Clicked += refxSp_Clicked;
            toolsStack.Children.Add(refxSp);
            srchxSp = CreateToolButton("SpSrchCnt", "ic_srchSp.png", LayoutOptions.CenterAndExpand);
            srchxSp.Clicked += srchxSp_Clicked;
            toolsStack.Children.Add(srchxSp);
            srchx3Sp = CreateToolButton("SpSrch3Cnt", "ic_refxSrchSp.png", LayoutOptions.CenterAndExpand);
            srchx3Sp.Clicked += srchx3Sp_Clicked;
            toolsStack.Children.Add(srchx3Sp);
            srchx3Pub = CreateToolButton("PubSrch3Cnt", "ic_refxSrchPub.png", LayoutOptions.CenterAndExpand);
            srchx3Pub.Clicked += srchx3Pub_Clicked;
            toolsStack.Children.Add(srchx3Pub);
            srchxPub = CreateToolButton("PubSrchCnt", "ic_srchPub.png", LayoutOptions.CenterAndExpand);
            srchxPub.Clicked += srchxPub_Clicked;
            toolsStack.Children.Add(srchxPub);
            refxPub = CreateToolButton("PubWOxRefCnt", "ic_refpub.png", LayoutOptions.FillAndExpand);
            refxPub.Clicked += refxPub_Clicked;
            toolsStack.Children.Add(refxPub);

            toolsOuterStack.Children.Add(toolsStack);
            toolsFrame.Content = toolsOuterStack;
            rowsGrid.Children.Add(toolsFrame);

            // Items list
            var listFrame = new Frame
            {
                HasShadow = true,
                Margin = new Thickness(2, 0, 2, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(listFrame, 1);
            listFrame.SetDynamicResource(BackgroundColorProperty, "Drk9thClr");
            listFrame.SetDynamicResource(Frame.BorderColorProperty, "ntXbClr");
            listFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
            listFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            var listStack = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(0)
            };
            ItemsListView = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                Margin = new Thickness(0),
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = true
            };
            ItemsListView.SetBinding(IsEnabledProperty, new Binding("IsBusy", converter: (IValueConverter)ResourceFile["TrueToFalseConverter"]));
            ItemsListView.SetBinding(ListView.ItemsSourceProperty, ".");
            ItemsListView.SetBinding(ListView.RefreshCommandProperty, "LoadItemsCommand");
            ItemsListView.ItemSelected += OnItemSelected;
            ItemsListView.ItemTemplate = new DataTemplate(CreateItemCell);
            listStack.Children.Add(ItemsListView);
            listFrame.Content = listStack;
            rowsGrid.Children.Add(listFrame);

            innerGrid.Children.Add(rowsGrid);
            innerStack.Children.Add(innerGrid);
            outerGrid.Children.Add(innerStack);
            contentGrid.Children.Add(outerGrid);
            contentStack.Children.Add(contentGrid);
            contentFrame.Content = contentStack;
            panelStack.Children.Add(contentFrame);
            Animi_dtl.Content = panelStack;
            rootGrid.Children.Add(Animi_dtl);

            // User name bar
            var userFrame = new Frame
            {
                Margin = new Thickness(30, 0, 30, 5),
                HasShadow = false,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            userFrame.SetDynamicResource(BackgroundColorProperty, "Drk17thClr");
            userFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
            userFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX5X");
            userFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            var userStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(5, 3, 5, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            userStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
            xUsrNam = new Label
            {
                Text = "",
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            xUsrNam.SetDynamicResource(Label.TextColorProperty, "btnClr_f");
            xUsrNam.SetBinding(Label.FontSizeProperty, "FontOpcUsrNamSiz");
            userStack.Children.Add(xUsrNam);
            userFrame.Content = userStack;
            rootGrid.Children.Add(userFrame);

            xAgTyp = new Label
            {
                IsVisible = false,
                Text = "",
                FontAttributes = FontAttributes.None,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            xAgTyp.SetDynamicResource(Label.TextColorProperty, "DrkFnt3thClr");
            xAgTyp.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            rootGrid.Children.Add(xAgTyp);

            EntAccID = new Entry
            {
                IsVisible = false,
                WidthRequest = 200,
                BackgroundColor = Color.Red,
                TextColor = Color.White
            };
            EntAccID.SetBinding(Entry.FontSizeProperty, "FontOpcMedium");
            rootGrid.Children.Add(EntAccID);

            EntOpTYPno = new Entry
            {
                IsVisible = false,
                WidthRequest = 200,
                BackgroundColor = Color.Red,
                TextColor = Color.White
            };
            EntOpTYPno.SetBinding(Entry.FontSizeProperty, "FontOpcMedium");
            rootGrid.Children.Add(EntOpTYPno);

            // Connection indicator
            lblConnct = new Frame
            {
                BackgroundColor = Color.Transparent,
                HasShadow = false,
                Opacity = 0,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End
            };
            lblConnct.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
            lblConnct.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
            lblConnct.SetBinding(View.MarginProperty, "FontOpcX5X");
            lblConnct.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            var offlineImage = new Image
            {
                Source = "Offline.png",
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            offlineImage.SetBinding(WidthRequestProperty, "FontOpcX30X");
            offlineImage.SetBinding(HeightRequestProperty, "FontOpcX30X");
            offlineImage.SetBinding(View.MarginProperty, "FontOpcX2X");
            lblConnct.Content = offlineImage;
            rootGrid.Children.Add(lblConnct);

            // Busy indicator
            var busyStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            busyStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX10X");
            var busyIndicator = new ActivityIndicator();
            busyIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "ActrBuayClr");
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            busyIndicator.SetBinding(IsVisibleProperty, "IsBusy");
            busyStack.Children.Add(busyIndicator);
            rootGrid.Children.Add(busyStack);

            // Search topic pickers
            slcSrchNoPub = CreateTopicPicker();
            slcSrchNoPub.SelectedIndexChanged += slcSrchNoPub_SelectedIndexChanged;
            rootGrid.Children.Add(slcSrchNoPub);

            slcSrch3No = CreateTopicPicker();
            slcSrch3No.SelectedIndexChanged += slcSrch3No_SelectedIndexChanged;
            rootGrid.Children.Add(slcSrch3No);

            Content = rootGrid;
        }

        /// <summary>
        /// Each tool button is visible only while its visiblePath property is true, and all six
        /// share the FontOpcX25X size.
        /// </summary>
        private static ImageButton CreateToolButton(string visiblePath, string source, LayoutOptions verticalOptions)
        {
            var button = new ImageButton
            {
                Source = source,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = verticalOptions
            };
            button.SetBinding(IsVisibleProperty, visiblePath);
            button.SetBinding(WidthRequestProperty, "FontOpcX25X");
            button.SetBinding(HeightRequestProperty, "FontOpcX25X");
            return button;
        }

        /// <summary>
        /// Both pickers start hidden and show each item through its STRX_A property, so their items
        /// must expose it.
        /// </summary>
        private static Picker CreateTopicPicker()
        {
            var picker = new Picker
            {
                IsVisible = false,
                Title = "موضوع البحث",
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ItemDisplayBinding = new Binding("STRX_A")
            };
            picker.SetDynamicResource(BackgroundColorProperty, "DrkMinClr");
            picker.SetDynamicResource(Picker.TextColorProperty, "DrkFntMinClr");
            picker.SetDynamicResource(Picker.TitleColorProperty, "PlcHldClr");
            picker.SetBinding(Picker.FontSizeProperty, "FontOpcSmall");
            return picker;
        }
    }
}
