using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json;
using QuraanWordsAna.Views;
using QuraanWordsAna.Resources;
using QuraanWordsAna.Models;
using QuraanWordsAna.ViewModels.Search;
using QuraanWordsAna.Models.Search;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Services;
using QuraanWordsAna.Converters;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Views\\Op_page_16.xaml")]
    public partial class Op_page_16 : ContentPage
    {
        public Op_page_16()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds each list row in code. Every binding path is resolved against the row's item, so
        /// the item must expose the text, width, padding, spacing, corner and font-size properties
        /// named here, or those bindings stay unset.
        /// </summary>
        private static DataTemplate CreateRecordItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var mainLabel = CreateRecordLabel("INTX_D", "FontOpcX50X");

                var secondLabel = CreateRecordLabel("INTX_C", "FontOpcX50X");
                var thirdLabel = CreateRecordLabel("INTX_B", "FontOpcX50X");

                var optionalValues = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // The two optional numbers share one container, so hiding it removes both labels
                // and the horizontal spacing around them together.
                optionalValues.SetBinding(VisualElement.IsVisibleProperty, "ShwABList");
                optionalValues.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                optionalValues.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
                optionalValues.Children.Add(secondLabel);
                optionalValues.Children.Add(thirdLabel);

                // The text label gets the wider width binding, and WordWrap lets long text grow
                // the row in height rather than being cut off.
                var textLabel = CreateRecordLabel("STRX_A", "FontOpcX100X");
                textLabel.LineBreakMode = LineBreakMode.WordWrap;

                var cardContent = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                cardContent.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                cardContent.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
                cardContent.Children.Add(mainLabel);
                cardContent.Children.Add(optionalValues);
                cardContent.Children.Add(textLabel);

                // Colours come from dynamic resources and follow theme changes at runtime, while
                // corner radius and padding come from the row's bindings, so they can vary from
                // one item to another.
                var card = new Frame
                {
                    HasShadow = true,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Content = cardContent
                };
                card.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
                // The spacing value is reused as the corner radius, so changing that one property
                // changes both the gaps and the roundness of the card.
                card.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
                card.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                card.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

                var grid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                grid.Children.Add(card);

                var inner = new StackLayout
                {
                    Orientation = StackOrientation.Vertical
                };
                inner.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                inner.Children.Add(grid);

                var outer = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                outer.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                outer.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                outer.Children.Add(inner);

                return new ViewCell { View = outer };
            });
        }

        /// <summary>
        /// Shared by all four labels. The text and width paths vary per label, while the colour
        /// resource and font-size path are the same for every label, so a change here affects the
        /// whole card.
        /// </summary>
        private static Label CreateRecordLabel(string textPath, string widthPath)
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            label.SetBinding(Label.TextProperty, textPath);
            label.SetBinding(VisualElement.WidthRequestProperty, widthPath);
            label.SetDynamicResource(Label.TextColorProperty, "RecordFnt1Clr");
            label.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            return label;
        }
    }
}
