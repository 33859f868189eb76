/*
 * Builds in code the item template for a list on this page. Each created item is a ViewCell whose
 * view nests SwipeView, then ScrollView, then a two-column Grid holding one vertical stack. The
 * stack holds, in order, a framed note label, a description label, a framed image, and a faded
 * label for the entry id. Colors and styles come from resource keys looked up at runtime, while
 * text, font sizes, padding, corner radii and the image frame's visibility are bound to properties
 * of each item.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using QuraanWordsAna.ViewModels;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AAPageInfo : ContentPage
    {
        /// <summary>
        /// Loads the controls declared in the page's XAML; the template below does not depend on
        /// them.
        /// </summary>
        public AAPageInfo()
        {
            InitializeComponent();
        }

        private DataTemplate CreateInfoItemTemplate()
        {
            // The factory lambda runs once for every cell the list creates, so each cell gets its
            // own controls, and its bindings resolve against that cell's item.
            return new DataTemplate(() =>
            {
                var cell = new ViewCell();
                // Each cell gets a fresh name scope, so registering "imgX" below happens once per
                // scope and does not clash with the same name in other cells.
                var scope = new NameScope();
                NameScope.SetNameScope(cell, scope);

                var grid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // Only column 0 receives a child here, so this Auto column has no content to size
                // to and the star column takes the width.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var stack = new StackLayout { Spacing = 0d };
                Grid.SetColumn(stack, 0);
                // A dynamic resource is looked up by key and re-applied when that resource
                // changes, unlike a one-time static value.
                stack.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
                stack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");

                // Note shown in a framed box
                var noteFrame = new Frame
                {
                    IsVisible = true,
                    HasShadow = true,
                    BorderColor = Color.Brown,
                    Margin = new Thickness(5d, 0d, 5d, 0d),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.End
                };
                noteFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "ListImpItem_b");
                // Corner radius and padding follow item properties, so the note box scales with
                // whatever sizes the item supplies.
                noteFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
                noteFrame.SetBinding(Layout.PaddingProperty, "FontOpcX5X");

                var noteLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.End,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                noteLabel.SetBinding(Label.TextProperty, "useNotX");
                noteLabel.SetDynamicResource(VisualElement.StyleProperty, "ListItemDetailTextStyle");
                noteLabel.SetDynamicResource(Label.TextColorProperty, "DrkFntMinClr");
                noteLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
                noteFrame.Content = noteLabel;
                stack.Children.Add(noteFrame);

                // Description
                var descLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.End,
                    Margin = new Thickness(20d, 0d, 0d, 10d),
                    LineBreakMode = LineBreakMode.WordWrap
                };
                descLabel.SetBinding(Label.TextProperty, "DescByNam");
                descLabel.SetDynamicResource(VisualElement.StyleProperty, "ListItemDetailTextStyle");
                descLabel.SetDynamicResource(Label.TextColorProperty, "DrkFnt2ndClr");
                descLabel.SetBinding(Label.FontSizeProperty, "FontOpcMicro");
                stack.Children.Add(descLabel);

                // Linked image
                var linkFrame = new Frame { HasShadow = true };
                // The image frame is shown only while the item's LinkTyp value is true.
                linkFrame.SetBinding(VisualElement.IsVisibleProperty, "LinkTyp");
                linkFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXbClr");
                linkFrame.SetDynamicResource(Frame.BorderColorProperty, "ntXbClr");
                linkFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");

                var linkStack = new StackLayout { Orientation = StackOrientation.Horizontal };
                linkStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");

                var image = new Image
                {
                    Aspect = Aspect.Fill,
                    HeightRequest = 150d,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                scope.RegisterName("imgX", image);
                // A StyleId that is already set is kept; "imgX" is only a default.
                if (image.StyleId == null)
                {
                    image.StyleId = "imgX";
                }
                image.SetBinding(Image.SourceProperty, "LinkPath");
                linkStack.Children.Add(image);
                linkFrame.Content = linkStack;
                stack.Children.Add(linkFrame);

                // Entry number
                var idLabel = new Label
                {
                    Opacity = 0.3,
                    HorizontalTextAlignment = TextAlignment.End,
                    LineBreakMode = LineBreakMode.NoWrap
                };
                idLabel.SetBinding(Label.TextProperty, "Id");
                idLabel.SetDynamicResource(Label.TextColorProperty, "DrkFnt2ndClr");
                idLabel.SetDynamicResource(VisualElement.StyleProperty, "ListItemDetailTextStyle");
                idLabel.SetBinding(Label.FontSizeProperty, "FontOpcMicro");
                stack.Children.Add(idLabel);

                grid.Children.Add(stack);

                // Wrapping the grid in a ScrollView lets content taller than the cell scroll; the
                // SwipeView gets no swipe items here.
                var scroll = new ScrollView { Content = grid };
                var swipe = new SwipeView { Content = scroll };
                cell.View = swipe;
                return cell;
            });
        }
    }
}
