/*
 * Builds a page whose constructor loads its XAML layout, fills five hard-coded sample records and
 * sets the page's binding context to a fresh view model. setTemp packs the records into an array
 * of the nested tmpInfos type and passes it to an AlAnTextsPageViewModel held in VO. The binding
 * context is a separate BasePageViewModel, so XAML bindings resolve against vm and not VO.
 * CreateItemCell builds a list cell in code, whose bindings resolve against each list item and
 * whose colors come from dynamic resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuraanWordsAna.ViewModel;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Pages;
using Xamarin.CommunityToolkit.UI.Views.Options;
using QuraanWordsAna.Helpers;
using System.Runtime.CompilerServices;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AAPageInfo : ContentPage
    {
        /// <summary>
        /// InitializeComponent runs first so that the XAML tree exists before setTemp assigns the
        /// BindingContext that its bindings read.
        /// </summary>
        public AAPageInfo()
        {
            InitializeComponent();
            setTemp();
        }
  
        
        /// <summary>
        /// Every record shares type "Card", time, image, link and the "false" flags, and differs
        /// only in its text, sura and aya values.
        /// </summary>
        void setTemp()
        {
            // The array holds exactly five slots for indices 0 to 4, so adding a sixth record
            // means enlarging it or the assignment throws IndexOutOfRangeException.
            tmpSrc = new tmpInfos[5];
            //واصبر لحكم ربك فانك باعيننا 48-0 وعلم آدم الأسماء كلها 31-0
            tmpSrc[0] = new tmpInfos() { type = "Card", title1 = "واصبر لحكم ربك فانك باعيننا", suraNum = "52", aya="48", equalText1 = "وتوكل على الله وكفى بالله وكيلاً", equalText2 = "وعلم آدم الأسماء كلها", suraNum2 = "2", aya2 = "31", time="0:34", imgSrc= "soundIcn.png", link="https://www.ultimatequran.com/images/kaba.png", cardShow="false", hideNo="false" };
            tmpSrc[1] = new tmpInfos() { type = "Card", title1 = "ثم جعلناك على شريعة من الأمر فاتبعها ولا تتبع أهواء الذين لا يعلمون", suraNum = "45", aya = "18", equalText1 = "ثم جعلناك على شريعة من الأمر", equalText2 = "190001", suraNum2 = "19", aya2 = "1", time = "0:34", imgSrc = "soundIcn.png", link = "https://www.ultimatequran.com/images/kaba.png", cardShow = "false", hideNo = "false" };
            // Here aya2 holds a hyphen-joined list "34-35-36" while the other records hold one
            // number, so readers of aya2 cannot assume it parses as an integer.
            tmpSrc[2] = new tmpInfos() { type = "Card", title1 = "واذا قيل لهم اتقوا ما بين أيديكم وما خلفكم لعلكم ترحمون(٤٥) وما تأتيهم من آية من آيات ربهم إلا كانوا عنها معرضين(٤٦) وإذا قيل لهم أنفقوا مما رزقكم الله", suraNum = "34", aya = "45", equalText1 = "وإذا قيل لهم أنفقوا مما رزقكم الله", equalText2 = "234035036", suraNum2 = "23", aya2 = "34-35-36", time = "0:34", imgSrc = "soundIcn.png", link = "https://www.ultimatequran.com/images/kaba.png", cardShow = "false", hideNo = "false" };
            tmpSrc[3] = new tmpInfos() { type = "Card", title1 = "يعلم خائنة الأعين وما تخفي الصدور (١٩) والله يقضي بالحق والذين يدعون من دونه لا يقضون بشيء", suraNum = "40", aya = "19", equalText1 = "يعلم خائنة الأعينوما تخفي الصدور", equalText2 = "001059", suraNum2 = "0", aya2 = "105", time = "0:34", imgSrc = "soundIcn.png", link = "https://www.ultimatequran.com/images/kaba.png", cardShow = "false", hideNo = "false" };
            tmpSrc[4] = new tmpInfos() { type = "Card", title1 = "إنا خلقناكم من ذكر وأنثي وجعلناكم شعوباً وقبائل لتعارفوا إن أكرمكم عند الله أتقاكم إن الله عليم خبير", suraNum = "49", aya = "13", equalText1 = " ستجدني إن شاء الله من الصابرين", equalText2 = "221112110", suraNum2 = "22", aya2 = "111", time = "0:34", imgSrc = "soundIcn.png", link = "https://www.ultimatequran.com/images/kaba.png", cardShow = "false", hideNo = "false" };
            // This replaces the instance made by VO's field initializer with one built from the
            // sample array.
            VO = new QuraanWordsAna.ViewModel.AlAnTextsPageViewModel(tmpSrc);

            // vm, not VO, becomes the BindingContext, so the page's own bindings see
            // BasePageViewModel properties.
            vm = new BasePageViewModel();
            this.BindingContext = vm;



        }

        /// <summary>
        /// The cell nests SwipeView, ScrollView, Grid, StackLayout and then a note frame, an image
        /// frame and an id label, in that order; sizes, padding and corner radii bind to item
        /// properties such as FontOpcX10X, while colors and styles use dynamic resources so theme
        /// changes apply without rebinding.
        /// </summary>
        static ViewCell CreateItemCell()
        {
            var noteLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            noteLabel.SetBinding(Label.TextProperty, "useNotX");
            noteLabel.SetDynamicResource(VisualElement.StyleProperty, "ListItemDetailTextStyle");
            noteLabel.SetDynamicResource(Label.TextColorProperty, "DrkFntMinClr");
            noteLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");

            var noteFrame = new Frame
            {
                IsVisible = true,
                HasShadow = true,
                BorderColor = Color.Brown,
                Margin = new Thickness(5, 0, 5, 0),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                Content = noteLabel
            };
            noteFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
            // Corner radius and padding come from the bound item, so each item's FontOpc values
            // scale the frame's shape.
            noteFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
            noteFrame.SetBinding(Layout.PaddingProperty, "FontOpcX5X");

            // The fixed 150 height with Aspect.Fill stretches the image to the row width, so its
            // proportions are not kept.
            var imgX = new Image
            {
                Aspect = Aspect.Fill,
                HeightRequest = 150,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            imgX.SetBinding(Image.SourceProperty, "LinkPath");

            var linkStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            linkStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
            linkStack.Children.Add(imgX);

            var linkFrame = new Frame
            {
                HasShadow = true,
                Content = linkStack
            };
            // Binding IsVisible to LinkTyp hides the whole image frame, border and background
            // included, when the item's value is false.
            linkFrame.SetBinding(VisualElement.IsVisibleProperty, "LinkTyp");
            linkFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXbClr");
            linkFrame.SetDynamicResource(Frame.BorderColorProperty, "ntXbClr");
            linkFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");

            // An opacity of 0.3 and End alignment keep the id faint and at the trailing edge, and
            // NoWrap holds it to one line.
            var idLabel = new Label
            {
                Opacity = 0.3,
                HorizontalTextAlignment = TextAlignment.End,
                LineBreakMode = LineBreakMode.NoWrap
            };
            idLabel.SetBinding(Label.TextProperty, "Id");
            idLabel.SetDynamicResource(Label.TextColorProperty, "DrkFnt3thClr");
            idLabel.SetDynamicResource(VisualElement.StyleProperty, "ListItemDetailTextStyle");
            idLabel.SetBinding(Label.FontSizeProperty, "FontOpcMicro");

            var itemStack = new StackLayout
            {
                Spacing = 0
            };
            // Column 0 is the star column; the Auto column gets no children here, so it takes no
            // width and the stack fills the row.
            Grid.SetColumn(itemStack, 0);
            itemStack.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
            itemStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
            itemStack.Children.Add(noteFrame);
            itemStack.Children.Add(linkFrame);
            itemStack.Children.Add(idLabel);

            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.Children.Add(itemStack);

            var scroll = new ScrollView
            {
                Content = grid
            };

            // No swipe items are added, so the SwipeView here only wraps the scroll content.
            var swipe = new SwipeView
            {
                Content = scroll
            };

            return new ViewCell
            {
                View = swipe
            };
        }

        BasePageViewModel vm;
        /// <summary>
        /// The parameterless instance made here is replaced by setTemp during construction.
        /// </summary>
        QuraanWordsAna.ViewModel.AlAnTextsPageViewModel VO = new QuraanWordsAna.ViewModel.AlAnTextsPageViewModel();

        tmpInfos[] tmpSrc;
        /// <summary>
        /// Every field is a string, including the numbers, the time and the cardShow and hideNo
        /// flags, so consumers must parse values like "false" or "52" themselves.
        /// </summary>
        public class tmpInfos
        {
            public string type { get; set; }
            public string title1 { get; set; }
            public string suraNum { get; set; }
            public string aya { get; set; }
            public string equalText1 { get; set; }
            public string equalText2 { get; set; }
            public string suraNum2 { get; set; }
            public string aya2 { get; set; }
            public string time { get; set; }
            public string imgSrc { get; set; }
            public string link { get; set; }
            public string cardShow { get; set; }
            public string hideNo { get; set; }

        }




    }
}
