/*
 * Builds the visual template for one list item: a centred caption above a bold value, with the
 * value inside a shadowed frame, all wrapped in a rounded card. Text, font sizes and most spacing
 * are bound by property name, so they resolve against the BindingContext the list gives each cell.
 * Colours come from dynamic resources, so they follow later changes to the matching resource keys.
 * The method is static and builds a new element tree on each call, so cells share no views or
 * state.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_1 : ContentPage
    {
        private static ViewCell CreateItemCell()
        {
            var captionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // The binding path resolves against the item the cell is showing, because the label
            // inherits that BindingContext from the ViewCell.
            captionLabel.SetBinding(Label.TextProperty, "STRX_A");
            captionLabel.SetDynamicResource(Label.TextColorProperty, "UnDrkMinClr");
            captionLabel.SetBinding(Label.FontSizeProperty, "FontOpcMedium");

            var valueLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            valueLabel.SetBinding(Label.TextProperty, "STRX_B");
            // Padding, margin and font size all come from item properties, so the item type must
            // expose members with these exact names for the layout to take effect.
            valueLabel.SetBinding(Label.PaddingProperty, "FontOpcX5X");
            valueLabel.SetBinding(View.MarginProperty, "FontOpcX3X");
            valueLabel.SetDynamicResource(Label.TextColorProperty, "DrkFnt5thClr");
            valueLabel.SetBinding(Label.FontSizeProperty, "FontOpcLarge");

            // The fixed top margin of 10 puts the value frame below the caption, and with a bottom
            // margin of 0 nothing is added under it.
            var valueFrame = new Frame
            {
                HasShadow = true,
                Margin = new Thickness(5, 10, 5, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = valueLabel
            };
            valueFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
            valueFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
            valueFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            valueFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

            var contentStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // Margin, padding and spacing read from the item, so one item property can scale the
            // whole inner layout.
            contentStack.SetBinding(View.MarginProperty, "FontOpcX5X");
            contentStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");
            contentStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            contentStack.Children.Add(captionLabel);
            contentStack.Children.Add(valueFrame);

            // Padding and spacing of zero let this wrapper add no space of its own around the
            // content stack.
            var innerStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            innerStack.Children.Add(contentStack);

            var cardFrame = new Frame
            {
                HasShadow = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = innerStack
            };
            cardFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk18thClr");
            cardFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX5X");
            cardFrame.SetBinding(View.MarginProperty, "FontOpcX5X");
            cardFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");
            cardFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

            // With 5 above and 5 below each card, two adjacent cells end up 10 units apart.
            var cardGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 5, 0, 5)
            };
            cardGrid.Children.Add(cardFrame);

            var rootStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0)
            };
            // Spacing applies only between children, so with the single grid added below it adds
            // no space.
            rootStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            rootStack.Children.Add(cardGrid);

            return new ViewCell { View = rootStack };
        }
    }
}
