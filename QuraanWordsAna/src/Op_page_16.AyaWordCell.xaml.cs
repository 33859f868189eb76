/*
 * Builds the row cell for a results list: a framed, word-wrapped text (STRX_A) with a count
 * (INTX_B) beside it, wrapped in several frame and stack layers. Sizes, padding, spacing, corner
 * radius and font sizes are bound by path to the cell's binding context, so each item object has
 * to expose those properties. Colours come from resource keys instead. The method is static and
 * builds a new view tree on every call, so no view is shared between rows.
 */
using System.Net.Http.Headers;
using Xamarin;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Behaviors;
using QuraanWordsAna;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_16 : ContentPage
    {
        private static ViewCell CreateResultCell()
        {
            var textLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            // The width request comes from FontOpcX100X, so long text wraps at that width instead
            // of stretching the row.
            textLabel.SetBinding(Label.TextProperty, "STRX_A");
            textLabel.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX100X");
            // Colours are linked by resource key rather than bound to the item, so replacing
            // cpXbClr in the resources restyles every existing cell without rebinding.
            textLabel.SetDynamicResource(Label.TextColorProperty, "cpXbClr");
            textLabel.SetBinding(Label.FontSizeProperty, "FontOpcMedium");

            var textStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // FontOpcX2X is reused as padding at five nested levels: outer stack, row frame, row
            // stack, text frame and this stack. If it yields a uniform 4, the text sits 20 units
            // in from the cell edge on each side.
            textStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            textStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
            textStack.Children.Add(textLabel);

            var textFrame = new Frame
            {
                HasShadow = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The text frame and the count label both use cpXtClr, but for different things: the
            // frame's fill and the label's text colour. The count is readable only because the
            // label sits on the row stack's cpXfClr background.
            textFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
            textFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            textFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            textFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
            textFrame.Content = textStack;

            var countLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // The fixed width from FontOpcX50X and the End alignment keep the counts in a steady
            // column from row to row, whatever the text length.
            countLabel.SetBinding(Label.TextProperty, "INTX_B");
            countLabel.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX50X");
            countLabel.SetDynamicResource(Label.TextColorProperty, "cpXtClr");
            countLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");

            var rowStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            rowStack.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXfClr");
            rowStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            rowStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
            // The order children are added sets the order shown in the horizontal stack: the text
            // frame comes first, then the count.
            rowStack.Children.Add(textFrame);
            rowStack.Children.Add(countLabel);

            var rowFrame = new Frame
            {
                HasShadow = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            rowFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
            rowFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            rowFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            rowFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
            rowFrame.Content = rowStack;

            // A grid holding a single child adds no columns or rows. It only supplies another
            // cpXtClr background layer behind the row frame.
            var rowGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            rowGrid.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
            rowGrid.Children.Add(rowFrame);

            var innerStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Spacing only applies between children, so with the single grid child here FontOpcX5X
            // has no visible effect.
            innerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
            innerStack.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
            innerStack.Children.Add(rowGrid);

            var outerStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            outerStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            outerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
            outerStack.Children.Add(innerStack);

            // The outer stack becomes the cell's view. The cell's binding context reaches every
            // nested binding above, because binding context is inherited down the view tree.
            return new ViewCell { View = outerStack };
        }
	}
}
