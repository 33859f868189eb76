/*
 * Builds the template cell for a statistics list, where each row shows the item's STRX_G, INTX_B
 * and STRX_A values as three centred labels split by thin dividers inside a shadowed frame.
 * CreateStatsRowCell stacks the layers (labels, horizontal row, frame, grid, outer stack) from
 * CreateRowLabel and CreateDivider. FindConverter supplies the colour converter for the middle
 * label. Sizes, spacing and font size are bound to properties of the row's item, while colours
 * come from dynamic resources, so both follow changes without the cell being rebuilt.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuraanWordsAna.Models;


namespace QuraanWordsAna.Views
{
    public partial class Op_page_1 : ContentPage
    {
        // Row cell: label | value coloured by its value | label, inside a framed card.
        private ViewCell CreateStatsRowCell()
        {
            var leftLabel = CreateRowLabel("STRX_G", "DrkFnt2ndClr");
            leftLabel.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");

            var valueLabel = CreateRowLabel("INTX_B", "UnDrkMinClr");
            // The middle label's background is computed from INTX_B itself by the converter; if
            // FindConverter finds none, the binding runs with a null converter.
            valueLabel.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("INTX_B", converter: FindConverter("ValueToColorConverter")));

            var rightLabel = CreateRowLabel("STRX_A", "DrkFnt2ndClr");
            rightLabel.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");

            var rowLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            rowLayout.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
            // Margin, padding and spacing all follow the item's FontOpcX2X, so one value scales
            // every gap in the row; these paths resolve against the BindingContext the ViewCell
            // passes to its content.
            rowLayout.SetBinding(View.MarginProperty, "FontOpcX2X");
            rowLayout.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            rowLayout.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            rowLayout.Children.Add(leftLabel);
            rowLayout.Children.Add(CreateDivider());
            rowLayout.Children.Add(valueLabel);
            rowLayout.Children.Add(CreateDivider());
            rowLayout.Children.Add(rightLabel);

            var card = new Frame
            {
                HasShadow = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = rowLayout
            };
            card.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
            card.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            card.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            card.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            grid.Children.Add(card);

            // This fixed 5-unit bottom margin is the only gap between consecutive cards that does
            // not come from a binding.
            var outerLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Margin = new Thickness(0, 0, 0, 5)
            };
            outerLayout.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            outerLayout.Children.Add(grid);

            return new ViewCell { View = outerLayout };
        }

        private static Label CreateRowLabel(string textPath, string textColorKey)
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            label.SetBinding(Label.TextProperty, textPath);
            // Every label binds the same FontOpcX50X width, so the three columns request equal
            // widths whatever their text.
            label.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX50X");
            label.SetBinding(Label.PaddingProperty, "FontOpcX2X");
            label.SetDynamicResource(Label.TextColorProperty, textColorKey);
            label.SetBinding(Label.FontSizeProperty, "FontOpcMedium");
            return label;
        }

        private static BoxView CreateDivider()
        {
            var divider = new BoxView
            {
                WidthRequest = 1,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            divider.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk18thClr");
            // The divider's width stays fixed at one unit; only its height scales, through
            // FontOpcX10X.
            divider.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX10X");
            return divider;
        }

        private IValueConverter FindConverter(string key)
        {
            // Page resources are checked first and win over application resources; if the page
            // holds the key but its value is not an IValueConverter, null is returned without
            // looking at the application resources.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value as IValueConverter;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as IValueConverter;
            return null;
        }
    }
}
