/*
 * Builds the cell shown for each item of a list: a ViewCell holding a horizontal row with one
 * shadowed frame, inside which a vertical stack shows seven labels. Each label takes its text and
 * its visibility from properties of the item. Colors come from dynamic resources, while the
 * frame's corner radius, the stack's spacing and padding, and the label font size come from bound
 * item properties. The DashToFalseConverter is looked up once per cell and shared by all labels.
 */
using Xamarin.Forms;

namespace QuraanWordsAna.Views {
    public partial class Op_page_2 : global::Xamarin.Forms.ContentPage {

        private sealed partial class WordCellTemplate {

            internal object LoadDataTemplate() {
                // Resolved through FindResource, so a converter defined on a parent in
                // parentValues is used before the application-wide one.
                var dashToFalseConverter = (IValueConverter)FindResource("DashToFalseConverter");

                var row = new StackLayout {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0.0),
                    Spacing = 0.0
                };

                var frame = new Frame();
                frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk17thClr");
                frame.HasShadow = true;
                frame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
                frame.Padding = new Thickness(0.0);
                frame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
                frame.VerticalOptions = LayoutOptions.FillAndExpand;

                var stackLayout = new StackLayout { Orientation = StackOrientation.Vertical };
                stackLayout.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk17thClr");
                stackLayout.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                stackLayout.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                stackLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
                stackLayout.VerticalOptions = LayoutOptions.FillAndExpand;

                // Labels stack top to bottom in the order they are added. The first label uses the
                // same property for its text and its visibility. Each of the next five shows an
                // INTX value and hides according to the matching STRX value. Backgrounds alternate
                // between two resource keys.
                stackLayout.Children.Add(CreateCell("STRX_G", "STRX_G", "Drk10thClr", "DrkFntMinClr", dashToFalseConverter));
                stackLayout.Children.Add(CreateCell("INTX_E", "STRX_E", "Drk11thClr", "DrkFntMinClr", dashToFalseConverter));
                stackLayout.Children.Add(CreateCell("INTX_F", "STRX_F", "Drk10thClr", "DrkFntMinClr", dashToFalseConverter));
                stackLayout.Children.Add(CreateCell("INTX_D", "STRX_D", "Drk11thClr", "DrkFntMinClr", dashToFalseConverter));
                stackLayout.Children.Add(CreateCell("INTX_C", "STRX_C", "Drk10thClr", "DrkFntMinClr", dashToFalseConverter));
                stackLayout.Children.Add(CreateCell("INTX_B", "STRX_B", "Drk11thClr", "DrkFntMinClr", dashToFalseConverter));

                var lastLabel = CreateCell("STRX_A", "STRX_A", "Drk10thClr", "DrkFnt3thClr", dashToFalseConverter);
                // This binding replaces the fixed width of 40 that CreateCell set.
                lastLabel.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX50X");
                stackLayout.Children.Add(lastLabel);

                frame.Content = stackLayout;
                row.Children.Add(frame);

                var viewCell = new ViewCell();
                viewCell.View = row;
                return viewCell;
            }

            /// <summary>
            /// Every label starts 40 wide, with centered text, and fills its slot. Dynamic
            /// resources let the colors follow resource changes at runtime.
            /// </summary>
            private static Label CreateCell(string textPath, string visiblePath, string backgroundKey, string textColorKey, IValueConverter dashToFalseConverter) {
                var label = new Label();
                label.SetBinding(Label.TextProperty, textPath);
                label.WidthRequest = 40.0;
                label.SetBinding(VisualElement.IsVisibleProperty, visiblePath, converter: dashToFalseConverter);
                label.SetDynamicResource(VisualElement.BackgroundColorProperty, backgroundKey);
                label.SetDynamicResource(Label.TextColorProperty, textColorKey);
                label.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
                label.HorizontalOptions = LayoutOptions.FillAndExpand;
                label.VerticalOptions = LayoutOptions.FillAndExpand;
                label.HorizontalTextAlignment = TextAlignment.Center;
                label.VerticalTextAlignment = TextAlignment.Center;
                return label;
            }

            private object FindResource(string key) {
                // Parents are checked in the order parentValues yields them, and the first
                // VisualElement whose own Resources contain the key supplies the value.
                foreach (var parent in parentValues) {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value;
                }
                // Only reached when no parent has the key. The ResourceDictionary indexer throws
                // KeyNotFoundException if the application lacks the key too.
                return Application.Current.Resources[key];
            }
        }
    }
}
