/*
 * Builds, in code, a ViewCell whose view nests a centered label inside two stacks, a shadowed
 * frame, a grid and an outer stack. Text, font size, corner radius, margins, padding and spacing
 * are bound to properties of the cell's binding context. Colors come from dynamic resources, so
 * replacing a resource restyles cells already shown.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_1 : ContentPage
    {
        /// <summary>
        /// Each call creates a new ViewCell and view tree. The result is typed object, so callers
        /// must pass it where a cell is accepted.
        /// </summary>
        private object LoadDataTemplate()
        {
            var label = new Label();
            // Binding paths resolve against the cell's binding context. If that context has no
            // STRX_A, the label stays empty and no exception is thrown.
            label.SetBinding(Label.TextProperty, "STRX_A");
            label.SetDynamicResource(Label.TextColorProperty, "DrkFnt2ndClr");
            label.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
            label.SetBinding(Label.FontSizeProperty, "FontOpcLarge");
            label.HorizontalOptions = LayoutOptions.FillAndExpand;
            label.VerticalOptions = LayoutOptions.FillAndExpand;
            label.HorizontalTextAlignment = TextAlignment.Center;
            label.VerticalTextAlignment = TextAlignment.Center;

            var innerStack = new StackLayout();
            innerStack.Orientation = StackOrientation.Vertical;
            innerStack.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
            // FontOpcX2X also sets this stack's padding, the frame's padding and the outer stack's
            // spacing, so one value sizes several layers.
            innerStack.SetBinding(View.MarginProperty, "FontOpcX2X");
            innerStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
            innerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
            innerStack.HorizontalOptions = LayoutOptions.FillAndExpand;
            innerStack.VerticalOptions = LayoutOptions.FillAndExpand;
            innerStack.Children.Add(label);

            var frameStack = new StackLayout();
            frameStack.Orientation = StackOrientation.Vertical;
            frameStack.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
            // This stack adds no padding or spacing, so the frame's bound padding is the only gap
            // around the inner stack.
            frameStack.Padding = new Thickness(0.0);
            frameStack.Spacing = 0.0;
            frameStack.HorizontalOptions = LayoutOptions.FillAndExpand;
            frameStack.VerticalOptions = LayoutOptions.FillAndExpand;
            frameStack.Children.Add(innerStack);

            var frame = new Frame();
            frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
            frame.HasShadow = true;
            frame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            frame.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
            frame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
            frame.VerticalOptions = LayoutOptions.FillAndExpand;
            frame.Content = frameStack;

            var grid = new Grid();
            grid.VerticalOptions = LayoutOptions.FillAndExpand;
            grid.HorizontalOptions = LayoutOptions.FillAndExpand;
            grid.Children.Add(frame);

            var outerStack = new StackLayout();
            outerStack.Orientation = StackOrientation.Vertical;
            outerStack.HorizontalOptions = LayoutOptions.FillAndExpand;
            outerStack.Padding = new Thickness(0.0);
            outerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            outerStack.Children.Add(grid);

            // The outer stack has only one child, so its bound spacing has no visible effect.
            return new ViewCell
            {
                View = outerStack
            };
        }
    }
}
