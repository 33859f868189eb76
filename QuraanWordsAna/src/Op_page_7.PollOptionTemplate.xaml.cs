/*
 * Builds a DataTemplate that creates one ViewCell per poll option: a checkbox two-way bound to the
 * item's poll_a_b1 value, beside a framed, word-wrapped label showing STRX_A. Sizes, padding,
 * spacing and corner radii are bound to the item's FontOpc properties. Colors are dynamic
 * resources looked up by key, so replacing a resource restyles cells that already exist. The
 * checkbox and the label's frame sit in a horizontal row, which is wrapped in a frame, a grid and
 * two vertical stacks. The checkbox is registered as ChkA in a name scope owned by the cell.
 */
using QuraanWordsAna.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_7 : ContentPage
    {
        /// <summary>
        /// Each call returns a new template. The factory lambda runs each time the list needs a
        /// cell, so every cell gets its own controls rather than sharing instances.
        /// </summary>
        private static DataTemplate CreatePollOptionTemplate()
        {
            return new DataTemplate(() =>
            {
                var optionCheck = new CheckBox
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start
                };
                // The binding has no explicit source, so it resolves against the BindingContext
                // the cell inherits. TwoWay makes ticking the box write back to the item, not just
                // read from it.
                optionCheck.SetBinding(CheckBox.IsCheckedProperty, new Binding("poll_a_b1", BindingMode.TwoWay));
                // The checkbox width follows FontOpcX30X instead of a fixed number.
                optionCheck.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX30X");

                var optionLabel = new Label
                {
                    WidthRequest = 200d,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                optionLabel.SetBinding(Label.TextProperty, "STRX_A");
                // SetDynamicResource resolves "cpXbClr" through the resource dictionaries above
                // the element and re-applies it if that entry is replaced.
                optionLabel.SetDynamicResource(Label.TextColorProperty, "cpXbClr");
                optionLabel.SetBinding(Label.FontSizeProperty, "FontOpcMedium");

                var labelStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // FontOpcX2X drives padding on several layers, so one change to that value changes
                // the padding of all of them together.
                labelStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                labelStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
                labelStack.Children.Add(optionLabel);

                var labelFrame = new Frame
                {
                    HasShadow = true,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                labelFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
                // FontOpcX3X serves as both this corner radius and the row spacing, so the two
                // always change together.
                labelFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
                labelFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                labelFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
                labelFrame.Content = labelStack;

                var rowStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // The inner row uses a different background key, cpXfClr, from the surrounding
                // frames, which use cpXtClr.
                rowStack.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXfClr");
                rowStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                rowStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
                rowStack.Children.Add(optionCheck);
                rowStack.Children.Add(labelFrame);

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

                var cell = new ViewCell();
                // A separate scope for each cell lets every cell register the same name ChkA
                // without clashing with other cells.
                var nameScope = new NameScope();
                NameScope.SetNameScope(cell, nameScope);
                ((INameScope)nameScope).RegisterName("ChkA", optionCheck);
                // The StyleId is filled in only when it is still null, so a value set earlier is
                // kept.
                if (optionCheck.StyleId == null)
                {
                    optionCheck.StyleId = "ChkA";
                }
                // The outermost stack becomes the cell's whole visual tree.
                cell.View = outerStack;
                return cell;
            });
        }
    }
}
