/*
 * Builds, in code, a list cell that shows one centered, wrapping text inside a shadowed, rounded
 * frame, nested as stack, stack, grid, frame, stack, label. Padding, spacing, corner radius, font
 * size and text are data bindings, so they come from the cell's binding context. Colors are
 * dynamic resources, so they follow later changes to those resource keys.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuraanWordsAna.ViewModels;

namespace QuraanWordsAna.Views
{

	public partial class Op_page_7 : ContentPage
	{
        private static ViewCell CreateRecordCell()
        {
            var outerStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Bindings given only a path resolve against the binding context the cell inherits;
            // until one is set, these properties keep their defaults.
            outerStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            outerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            var middleStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            middleStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var frame = new Frame();
            // A dynamic resource stays linked to its key, so replacing "Drk8thClr" in the
            // resources recolors frames already on screen.
            frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
            frame.HasShadow = true;
            frame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            frame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            frame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
            frame.VerticalOptions = LayoutOptions.FillAndExpand;

            var innerStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            innerStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            innerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
            innerStack.HorizontalOptions = LayoutOptions.FillAndExpand;
            innerStack.VerticalOptions = LayoutOptions.FillAndExpand;

            var label = new Label();
            // WordWrap with both center alignments lets long text wrap onto more lines, centered,
            // inside the frame.
            label.SetBinding(Label.TextProperty, "STRX_A");
            label.SetDynamicResource(Label.TextColorProperty, "RecordFnt1Clr");
            label.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            label.HorizontalOptions = LayoutOptions.FillAndExpand;
            label.VerticalOptions = LayoutOptions.FillAndExpand;
            label.HorizontalTextAlignment = TextAlignment.Center;
            label.VerticalTextAlignment = TextAlignment.Center;
            label.LineBreakMode = LineBreakMode.WordWrap;

            // Each container gets exactly one child, wired from the innermost outward.
            innerStack.Children.Add(label);
            frame.Content = innerStack;
            grid.Children.Add(frame);
            middleStack.Children.Add(grid);
            outerStack.Children.Add(middleStack);

            // Each call builds a new element tree, so cells share no views.
            return new ViewCell { View = outerStack };
        }
	}
}
