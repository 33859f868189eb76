/*
 * Builds, in code, the visual tree for one list row and wraps it in a ViewCell. The row is a
 * shadowed, rounded frame holding a single horizontal line of text labels. Sizes, padding and
 * spacing come from bindings on the cell's BindingContext, and colours come from dynamic resource
 * keys. Views are nested from the inside out: the innermost labels are filled in first, then each
 * container is added to its parent, and the outer stack is finally handed to the cell.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_16 : ContentPage
    {
        private sealed partial class hw
        {
            /// <summary>
            /// Every call creates a completely new tree, so no view instance is shared between
            /// cells. The result is returned as object but is always a ViewCell.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Outermost container. Its padding and spacing follow FontOpcX2X and FontOpcX5X on
                // whatever object the cell is bound to. None of these bindings sets a Source, so
                // all of them resolve against that item.
                var outerStack = new global::Xamarin.Forms.StackLayout {
                    Orientation = global::Xamarin.Forms.StackOrientation.Vertical,
                    HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand
                };
                // If the bound item has no property with this name, the binding leaves Padding at
                // its default instead of throwing.
                outerStack.SetBinding(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Binding("FontOpcX2X"));
                outerStack.SetBinding(global::Xamarin.Forms.StackLayout.SpacingProperty, new global::Xamarin.Forms.Binding("FontOpcX5X"));
                // This extra vertical stack only ever holds the grid. It repeats the FontOpcX5X
                // spacing, which has no visible effect while it has a single child.
                var innerStack = new global::Xamarin.Forms.StackLayout {
                    Orientation = global::Xamarin.Forms.StackOrientation.Vertical
                };
                innerStack.SetBinding(global::Xamarin.Forms.StackLayout.SpacingProperty, new global::Xamarin.Forms.Binding("FontOpcX5X"));
                // The single-cell grid lets the frame fill all the vertical space it is given.
                var grid = new global::Xamarin.Forms.Grid {
                    VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand
                };
                var frame = new global::Xamarin.Forms.Frame();
                // SetDynamicResource ties the property to a resource key, so the frame recolours
                // when the resource named Record2ndClr is replaced at runtime. It does not copy
                // the value once.
                frame.SetDynamicResource(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, "Record2ndClr");
                frame.SetValue(global::Xamarin.Forms.Frame.HasShadowProperty, true);
                // Corner radius and padding share their bound sizes with the surrounding stacks.
                // Changing FontOpcX3X or FontOpcX2X on the item therefore affects several layers
                // at once.
                frame.SetBinding(global::Xamarin.Forms.Frame.CornerRadiusProperty, new global::Xamarin.Forms.Binding("FontOpcX3X"));
                frame.SetBinding(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Binding("FontOpcX2X"));
                frame.SetDynamicResource(global::Xamarin.Forms.Frame.BorderColorProperty, "BordClr");
                frame.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
                // Zero padding and spacing here mean all gaps inside the frame come from rowStack
                // alone.
                var contentStack = new global::Xamarin.Forms.StackLayout {
                    Orientation = global::Xamarin.Forms.StackOrientation.Vertical,
                    Padding = new global::Xamarin.Forms.Thickness(0),
                    Spacing = 0,
                    HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand,
                    VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand
                };
                // Horizontal row whose children appear in the order they are added: intDLabel,
                // then abList, then strALabel.
                var rowStack = new global::Xamarin.Forms.StackLayout {
                    Orientation = global::Xamarin.Forms.StackOrientation.Horizontal
                };
                rowStack.SetBinding(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Binding("FontOpcX2X"));
                rowStack.SetBinding(global::Xamarin.Forms.StackLayout.SpacingProperty, new global::Xamarin.Forms.Binding("FontOpcX3X"));
                rowStack.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
                rowStack.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
                // Fixed horizontal settings shared by the INTX labels. Each label's width request
                // follows FontOpcX50X, while FillAndExpand lets it grow into leftover row space.
                var intDLabel = new global::Xamarin.Forms.Label {
                    HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.Center,
                    VerticalTextAlignment = global::Xamarin.Forms.TextAlignment.Center,
                    HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand,
                    VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand
                };
                intDLabel.SetDynamicResource(global::Xamarin.Forms.Label.TextColorProperty, "RecordFnt2Clr");
                // Shows INTX_D from the bound item. A null value gives an empty label.
                intDLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("INTX_D"));
                intDLabel.SetBinding(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.Binding("FontOpcSmall"));
                intDLabel.SetBinding(global::Xamarin.Forms.VisualElement.WidthRequestProperty, new global::Xamarin.Forms.Binding("FontOpcX50X"));
                rowStack.Children.Add(intDLabel);
                // Nested horizontal group for INTX_C and INTX_B, so the two labels can be shown or
                // hidden together.
                var abList = new global::Xamarin.Forms.StackLayout();
                // When ShwABList is false, the group is removed from layout rather than just
                // blanked. strALabel then sits directly after intDLabel.
                abList.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("ShwABList"));
                abList.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, StackOrientation.Horizontal);
                abList.SetBinding(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Binding("FontOpcX2X"));
                abList.SetBinding(global::Xamarin.Forms.StackLayout.SpacingProperty, new global::Xamarin.Forms.Binding("FontOpcX3X"));
                abList.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
                abList.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
                // Same construction as intDLabel, bound to INTX_C, and placed first inside abList.
                var intCLabel = new global::Xamarin.Forms.Label {
                    HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.Center,
                    VerticalTextAlignment = global::Xamarin.Forms.TextAlignment.Center,
                    HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand,
                    VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand
                };
                intCLabel.SetDynamicResource(global::Xamarin.Forms.Label.TextColorProperty, "RecordFnt2Clr");
                intCLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("INTX_C"));
                intCLabel.SetBinding(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.Binding("FontOpcSmall"));
                intCLabel.SetBinding(global::Xamarin.Forms.VisualElement.WidthRequestProperty, new global::Xamarin.Forms.Binding("FontOpcX50X"));
                abList.Children.Add(intCLabel);
                // Bound to INTX_B and added after intCLabel, so it appears to the right of it in
                // the group.
                var intBLabel = new global::Xamarin.Forms.Label {
                    HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.Center,
                    VerticalTextAlignment = global::Xamarin.Forms.TextAlignment.Center,
                    HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand,
                    VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand
                };
                intBLabel.SetDynamicResource(global::Xamarin.Forms.Label.TextColorProperty, "RecordFnt2Clr");
                intBLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("INTX_B"));
                intBLabel.SetBinding(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.Binding("FontOpcSmall"));
                intBLabel.SetBinding(global::Xamarin.Forms.VisualElement.WidthRequestProperty, new global::Xamarin.Forms.Binding("FontOpcX50X"));
                abList.Children.Add(intBLabel);
                rowStack.Children.Add(abList);
                // Text label for STRX_A. It sets word wrapping explicitly, so long text breaks
                // across lines instead of widening the row.
                var strALabel = new global::Xamarin.Forms.Label {
                    LineBreakMode = global::Xamarin.Forms.LineBreakMode.WordWrap,
                    HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.Center,
                    VerticalTextAlignment = global::Xamarin.Forms.TextAlignment.Center,
                    HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand,
                    VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand
                };
                strALabel.SetDynamicResource(global::Xamarin.Forms.Label.TextColorProperty, "RecordFnt2Clr");
                strALabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("STRX_A"));
                strALabel.SetBinding(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.Binding("FontOpcSmall"));
                // Requests FontOpcX100X rather than FontOpcX50X, so the text column asks for its
                // own, separately bound width compared with the INTX labels.
                strALabel.SetBinding(global::Xamarin.Forms.VisualElement.WidthRequestProperty, new global::Xamarin.Forms.Binding("FontOpcX100X"));
                rowStack.Children.Add(strALabel);
                // The tree is now assembled bottom-up: row into content stack, content stack into
                // frame, frame into grid, grid into inner stack, and inner stack into outer stack.
                contentStack.Children.Add(rowStack);
                frame.Content = contentStack;
                grid.Children.Add(frame);
                innerStack.Children.Add(grid);
                outerStack.Children.Add(innerStack);
                // The ViewCell becomes the list row. Its BindingContext, set by the list to each
                // item, is what all the bindings above read from.
                var viewCell = new global::Xamarin.Forms.ViewCell {
                    View = outerStack
                };

                // Return the newly built ViewCell to the caller as an object.
                return viewCell;
            }
        }
    }
}
