/*
 * Builds one list row as a ViewCell: a checkbox beside a framed, centred, word-wrapped label,
 * wrapped in stacked layouts, a grid and a bordered frame. Sizes, padding, corner radii, text and
 * the checked state come from bindings that resolve against the cell's BindingContext, which every
 * child inherits. Colours come from dynamic resource keys, so the row follows resource changes
 * made after it is built. Each call builds a fresh, independent tree.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_5 : ContentPage
    {
        private sealed partial class oe
        {
            /// <summary>
            /// Returns the finished ViewCell typed as object, so a caller that needs the cell must
            /// cast it.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new ViewCell();
                var nameScope = new NameScope();
                // Each cell gets its own name scope, so the "ChkA" name registered below can be
                // looked up inside this row and never clashes with the same name in other rows.
                NameScope.SetNameScope(cell, nameScope);

                var outerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // The same "FontOpcX2X" value also drives padding on both frames, the row and the
                // text stack, plus the row's spacing, so changing that one property resizes all
                // the gaps together.
                outerStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX2X"));

                var innerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // A dynamic resource keeps the property linked to the key: replacing "cpXtClr" in
                // the resources recolours rows that already exist.
                innerStack.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");

                var grid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                grid.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");

                var outerFrame = new Frame
                {
                    HasShadow = true,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                outerFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
                outerFrame.SetBinding(Frame.CornerRadiusProperty, new Binding("FontOpcX3X"));
                outerFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX2X"));
                outerFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

                var rowStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                rowStack.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXfClr");
                rowStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX2X"));
                rowStack.SetBinding(StackLayout.SpacingProperty, new Binding("FontOpcX2X"));

                var chkA = new CheckBox
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                ((INameScope)nameScope).RegisterName("ChkA", chkA);
                // A StyleId that is already set is kept; only an empty one gets the registered
                // name.
                if (chkA.StyleId == null)
                {
                    chkA.StyleId = "ChkA";
                }
                // TwoWay writes each toggle back into "poll_a_b1" on the bound item, and changes
                // the item reports flow back to the checkbox.
                chkA.SetBinding(CheckBox.IsCheckedProperty, new Binding("poll_a_b1", BindingMode.TwoWay));
                chkA.SetBinding(VisualElement.WidthRequestProperty, new Binding("FontOpcX30X"));
                rowStack.Children.Add(chkA);

                var textFrame = new Frame
                {
                    HasShadow = true,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                textFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
                textFrame.SetBinding(Frame.CornerRadiusProperty, new Binding("FontOpcX3X"));
                textFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX2X"));
                textFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

                // Zero spacing is enough because the label is the only child; the gap around it
                // comes from the bound padding.
                var textStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0d,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                textStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX2X"));

                // The 200 width is only a starting request; FillAndExpand lets the label take the
                // width left beside the checkbox, and WordWrap breaks long text over several
                // lines.
                var label = new Label
                {
                    WidthRequest = 200d,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                label.SetBinding(Label.TextProperty, new Binding("STRX_A"));
                label.SetDynamicResource(Label.TextColorProperty, "cpXbClr");
                label.SetBinding(Label.FontSizeProperty, new Binding("FontOpcSmall"));

                // Children are attached innermost first, giving outerStack, innerStack, grid,
                // outerFrame, rowStack, then the checkbox and textFrame, with textStack and the
                // label inside textFrame.
                textStack.Children.Add(label);
                textFrame.Content = textStack;
                rowStack.Children.Add(textFrame);
                outerFrame.Content = rowStack;
                grid.Children.Add(outerFrame);
                innerStack.Children.Add(grid);
                outerStack.Children.Add(innerStack);
                cell.View = outerStack;
                return cell;
            }
        }
    }
}
