/*
 * Builds a ViewCell in code: a padded outer stack holds a colored card stack, which holds a
 * shadowed frame, which holds a horizontal row of two labels and a colored marker bar. Paddings,
 * spacing, sizes, text and visibility are bound to properties of the cell's binding context.
 * Colors come from dynamic resources, and two converters are fetched from the application
 * resources by key. The two labels share one text and switch on the same boolean, so the row shows
 * its text either on a highlight background or plain.
 */
using Xamarin.Essentials;
using Newtonsoft.Json;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_7 : ContentPage
    {
        private sealed partial class ro
        {
            /// <summary>
            /// Each call builds a new element tree, so no view is shared between cells; the cell is
            /// returned typed as object.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new ViewCell();

                var outerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // The outer stack, the frame and the row all take their padding from FontOpcX2X,
                // so that one value sets all three insets.
                outerStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

                var cardStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // Dynamic resources are looked up by key, so replacing the "ntXbClr" entry in the
                // resource dictionary recolors cells that already exist.
                cardStack.SetDynamicResource(VisualElement.BackgroundColorProperty, "ntXbClr");

                var frame = new Frame
                {
                    HasShadow = true,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
                frame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX5X");
                frame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                frame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

                var rowStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                rowStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                rowStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");

                var markedLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                // This label shows only when ShowOp7MRGcaP is true, and its background is Op7MRG
                // passed through the color converter.
                markedLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowOp7MRGcaP");
                markedLabel.SetBinding(Label.TextProperty, "STRX_A");
                markedLabel.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Op7MRG", converter: FindConverter("ValueToColorConverter")));
                markedLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
                markedLabel.SetDynamicResource(Label.TextColorProperty, "UnDrkMinClr");
                rowStack.Children.Add(markedLabel);

                var plainLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                // The inverting converter gives this label the opposite visibility of the marked
                // label, so the same STRX_A text appears in one style or the other.
                plainLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowOp7MRGcaP", converter: FindConverter("TrueToFalseConverter")));
                plainLabel.SetBinding(Label.TextProperty, "STRX_A");
                plainLabel.SetDynamicResource(Label.TextColorProperty, "UnDrkMinClr");
                plainLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
                rowStack.Children.Add(plainLabel);

                // With HorizontalOptions End, the bar sits at the row's trailing edge and
                // stretches vertically. Its width comes from FontOpcX20X, and its color uses the
                // same Op7MRG binding as the marked label.
                var marker = new BoxView
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                marker.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX20X");
                marker.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Op7MRG", converter: FindConverter("ValueToColorConverter")));
                rowStack.Children.Add(marker);

                // Nests the views from the inside out: row into frame, frame into card, card into
                // outer stack, outer stack into the cell.
                frame.Content = rowStack;
                cardStack.Children.Add(frame);
                outerStack.Children.Add(cardStack);
                cell.View = outerStack;
                return cell;
            }

            /// <summary>
            /// Returns null when there is no current application, no resource dictionary, no entry
            /// for the key, or an entry that is not an IValueConverter. A binding given a null
            /// converter passes its value through unconverted.
            /// </summary>
            private static IValueConverter FindConverter(string key)
            {
                object value = null;
                if (Application.Current != null && Application.Current.Resources != null)
                {
                    Application.Current.Resources.TryGetValue(key, out value);
                }
                return value as IValueConverter;
            }
        }
    }
}
