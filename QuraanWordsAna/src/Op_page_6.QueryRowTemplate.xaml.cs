/*
 * Builds a list row in code: a ViewCell whose content is a horizontal row of four narrow labels,
 * each followed by a thin separator, then one wider closing label, all wrapped in a bordered
 * Frame, a Grid and two vertical StackLayouts. Colors come from dynamic resources, so changing
 * those resource entries restyles rows already on screen. Text, sizes, padding, spacing and
 * visibility come from bindings resolved against the cell's binding context. LoadDataTemplate puts
 * the row together, and the two static helpers build the repeated label and separator pieces.
 */
using Xamarin.Forms;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_6 : ContentPage
    {
        private sealed partial class qe
        {
            internal object LoadDataTemplate()
            {
                // Children are added left to right in the order E, D, C, B, then A, so the A label
                // always ends the row.
                var wordsRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                wordsRow.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
                wordsRow.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

                // Background keys alternate between Drk10thClr and Drk11thClr (E 10, D 11, C 10, B
                // 11, and A 10), so neighboring cells alternate in shade.
                wordsRow.Children.Add(CreateNumberLabel("STRX_E", "Drk10thClr", "INTX_E"));
                // Each separator binds IsVisible to the same path as the label before it, so
                // hiding a label also hides its trailing line and leaves no stray divider.
                wordsRow.Children.Add(CreateSeparator("INTX_E"));
                wordsRow.Children.Add(CreateNumberLabel("STRX_D", "Drk11thClr", "INTX_D"));
                wordsRow.Children.Add(CreateSeparator("INTX_D"));
                wordsRow.Children.Add(CreateNumberLabel("STRX_C", "Drk10thClr", "INTX_C"));
                wordsRow.Children.Add(CreateSeparator("INTX_C"));
                wordsRow.Children.Add(CreateNumberLabel("STRX_B", "Drk11thClr", "INTX_B"));
                wordsRow.Children.Add(CreateSeparator("INTX_B"));

                // Unlike the four labels before it, this label has no IsVisible binding, so it is
                // always shown. Its width is bound rather than fixed at 49, and it uses its own
                // text color key.
                var lastLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                lastLabel.SetBinding(Label.TextProperty, "STRX_A");
                lastLabel.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk10thClr");
                lastLabel.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX50X");
                lastLabel.SetDynamicResource(Label.TextColorProperty, "DrkFnt3thClr");
                lastLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
                wordsRow.Children.Add(lastLabel);

                // The Frame adds the border and rounded corners around the row. Its padding and
                // corner radius are bound, so they follow the same binding context as the content.
                var rowFrame = new Frame
                {
                    HasShadow = false,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Content = wordsRow
                };
                rowFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk17thClr");
                rowFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
                rowFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                rowFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

                var rowGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                rowGrid.Children.Add(rowFrame);

                // Spacing on the two vertical stacks only matters if more children are added,
                // because each stack currently holds a single child.
                var innerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical
                };
                innerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                innerStack.Children.Add(rowGrid);

                var outerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                outerStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                outerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                outerStack.Children.Add(innerStack);

                // Every call builds a new tree of views, so no two rows share a view instance.
                return new ViewCell { View = outerStack };
            }

            /// <summary>
            /// Width is fixed at 49 units, and only the text, background key and visibility differ
            /// between calls. Text color and font size are the same for all four labels.
            /// </summary>
            private static Label CreateNumberLabel(string textPath, string backgroundKey, string visiblePath)
            {
                var label = new Label
                {
                    WidthRequest = 49d,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                label.SetBinding(Label.TextProperty, textPath);
                label.SetDynamicResource(VisualElement.BackgroundColorProperty, backgroundKey);
                label.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
                label.SetDynamicResource(Label.TextColorProperty, "DrkFntMinClr");
                label.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
                return label;
            }

            /// <summary>
            /// The divider is a 1-unit-wide BoxView centered between its neighbors. Its height is
            /// bound to FontOpcX10X even though it is also set to fill vertically.
            /// </summary>
            private static BoxView CreateSeparator(string visiblePath)
            {
                var separator = new BoxView
                {
                    WidthRequest = 1d,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk18thClr");
                separator.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
                separator.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX10X");
                return separator;
            }
        }
    }
}
