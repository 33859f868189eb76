/*
 * Builds, in code, the visual tree for one row of a list: a vertical stack holding a framed
 * horizontal strip of value labels with a colored marker square, and below it a framed note label.
 * LoadDataTemplate first resolves two converters through GetConverter, which searches the elements
 * in parentValues in array order and then the application resources. It then assembles the tree,
 * using CreateValueLabel for each uniform label. Text, sizes, radii, paddings and visibility are
 * bound to the row's binding context, while colors come from dynamic resources so theme changes
 * reach rows already built. If the converters are defined only in page or parent resources,
 * parentValues has to be set before LoadDataTemplate runs, otherwise the lookup throws.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_6 : ContentPage
    {
        private sealed partial class qd
        {
            /// <summary>
            /// Elements whose Resources GetConverter checks before application resources, searched
            /// in array order. The field may be null, in which case only application resources are
            /// searched.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Every call builds and returns a new ViewCell, typed as object. No element is shared
            /// between cells apart from the two converter instances.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Both converters are resolved before any element is created, so a missing key
                // throws KeyNotFoundException before any of the tree exists. Each resolved
                // instance is reused by every binding in this cell.
                IValueConverter dashToFalseConverter = GetConverter("DashToFalseConverter");
                IValueConverter valueToColorConverter = GetConverter("ValueToColorConverter");

                ViewCell viewCell = new ViewCell();

                StackLayout rowLayout = new StackLayout();
                rowLayout.SetValue(StackLayout.OrientationProperty, StackOrientation.Vertical);
                rowLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                // The bottom margin of 1 leaves a one-unit gap between rows, and zero spacing
                // keeps the value frame and the note frame flush.
                rowLayout.SetValue(View.MarginProperty, new Thickness(0.0, 0.0, 0.0, 1.0));
                rowLayout.SetValue(StackLayout.SpacingProperty, 0.0);

                Frame valuesFrame = new Frame();
                valuesFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk18thClr");
                valuesFrame.SetValue(Frame.HasShadowProperty, false);
                // Corner radius, margin and the paddings below are bound by path, so each row item
                // must expose these size properties for the layout to take effect.
                valuesFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
                valuesFrame.SetBinding(View.MarginProperty, "FontOpcX2X");
                valuesFrame.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(0.0));
                valuesFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
                valuesFrame.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                valuesFrame.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);

                StackLayout valuesLayout = new StackLayout();
                valuesLayout.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
                valuesLayout.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk18thClr");
                valuesLayout.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                valuesLayout.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                valuesLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                valuesLayout.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);

                // Children of a horizontal stack lay out in the order they are added. For the
                // INTX_ labels the shown text and the visibility come from different properties,
                // e.g. INTX_E supplies the text while STRX_E, through the converter, decides
                // whether the label shows. The first four labels take their width from FontOpcX30X
                // and the next two from FontOpcX50X.
                valuesLayout.Children.Add(CreateValueLabel("STRX_G", "FontOpcX30X", "STRX_G", "DrkFntMinClr", dashToFalseConverter));
                valuesLayout.Children.Add(CreateValueLabel("INTX_E", "FontOpcX30X", "STRX_E", "DrkFntMinClr", dashToFalseConverter));
                valuesLayout.Children.Add(CreateValueLabel("INTX_F", "FontOpcX30X", "STRX_F", "DrkFntMinClr", dashToFalseConverter));
                valuesLayout.Children.Add(CreateValueLabel("INTX_D", "FontOpcX30X", "STRX_D", "DrkFntMinClr", dashToFalseConverter));
                valuesLayout.Children.Add(CreateValueLabel("INTX_C", "FontOpcX50X", "STRX_C", "DrkFntMinClr", dashToFalseConverter));
                valuesLayout.Children.Add(CreateValueLabel("INTX_B", "FontOpcX50X", "STRX_B", "DrkFntMinClr", dashToFalseConverter));

                // The word label uses STRX_A for both text and visibility and a different text
                // color key. It also gets extra padding that the other labels lack.
                Label wordLabel = CreateValueLabel("STRX_A", "FontOpcX50X", "STRX_A", "DrkFnt3thClr", dashToFalseConverter);
                wordLabel.SetBinding(Label.PaddingProperty, "FontOpcX2X");
                valuesLayout.Children.Add(wordLabel);

                StackLayout markerLayout = new StackLayout();
                // The marker strip shows or hides according to STRX_O. LayoutOptions.End places it
                // at the trailing end of the value strip.
                markerLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("STRX_O", converter: dashToFalseConverter));
                markerLayout.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
                markerLayout.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
                markerLayout.SetValue(StackLayout.SpacingProperty, 0.0);
                markerLayout.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");
                markerLayout.SetValue(View.MarginProperty, new Thickness(0.0));
                markerLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
                markerLayout.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);

                BoxView markerBox = new BoxView();
                // The square's color is derived from INTX_H by the second converter. Its width and
                // height share one binding, so it stays square.
                markerBox.SetBinding(VisualElement.BackgroundColorProperty, new Binding("INTX_H", converter: valueToColorConverter));
                markerBox.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX10X");
                markerBox.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX10X");
                markerBox.SetValue(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
                markerBox.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                markerLayout.Children.Add(markerBox);

                // The marker is added last, so it sits after the word label.
                valuesLayout.Children.Add(markerLayout);
                valuesFrame.Content = valuesLayout;
                rowLayout.Children.Add(valuesFrame);

                Frame noteFrame = new Frame();
                // Visibility and text of the note both come from STRX_P, so a single value
                // controls whether the note appears and what it says.
                noteFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("STRX_P", converter: dashToFalseConverter));
                noteFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
                noteFrame.SetValue(Frame.HasShadowProperty, false);
                noteFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
                noteFrame.SetBinding(View.MarginProperty, "FontOpcX5X");
                noteFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");
                noteFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
                noteFrame.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                noteFrame.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);

                StackLayout noteLayout = new StackLayout();
                noteLayout.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
                noteLayout.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk6thClr");
                noteLayout.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                noteLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                noteLayout.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);

                Label noteLabel = new Label();
                noteLabel.SetBinding(Label.TextProperty, "STRX_P");
                noteLabel.SetDynamicResource(Label.TextColorProperty, "DrkFnt3thClr");
                noteLabel.SetBinding(Label.FontSizeProperty, "FontOpcMicro");
                noteLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                noteLabel.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
                noteLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
                noteLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
                noteLayout.Children.Add(noteLabel);

                noteFrame.Content = noteLayout;
                rowLayout.Children.Add(noteFrame);

                viewCell.View = rowLayout;
                return viewCell;
            }

            /// <summary>
            /// Creates a centered label whose text, width and visibility are bound to the given
            /// paths, and whose text color follows the dynamic resource textColorKey. Every label
            /// made here shares the Drk8thClr background and the FontOpcSmall font size binding.
            /// </summary>
            private Label CreateValueLabel(string textPath, string widthPath, string visiblePath, string textColorKey, IValueConverter visibilityConverter)
            {
                Label label = new Label();
                label.SetBinding(Label.TextProperty, textPath);
                label.SetBinding(VisualElement.WidthRequestProperty, widthPath);
                // Visibility goes through visibilityConverter rather than binding the raw value
                // directly.
                label.SetBinding(VisualElement.IsVisibleProperty, new Binding(visiblePath, converter: visibilityConverter));
                label.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
                label.SetDynamicResource(Label.TextColorProperty, textColorKey);
                label.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
                label.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                label.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
                label.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
                label.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
                return label;
            }

            /// <summary>
            /// Returns the first resource found under key, parents before the application. The cast
            /// throws InvalidCastException if that resource is not an IValueConverter, and a
            /// KeyNotFoundException is thrown when nothing matches.
            /// </summary>
            private IValueConverter GetConverter(string key)
            {
                if (parentValues != null)
                {
                    foreach (object parent in parentValues)
                    {
                        // Entries that are not VisualElement, or whose Resources is null, are
                        // skipped rather than failing the search.
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object value))
                            return (IValueConverter)value;
                    }
                }
                // Application.Current and its Resources are null-checked, so the lookup falls
                // through to the exception instead of a NullReferenceException.
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out object appValue))
                    return (IValueConverter)appValue;
                throw new KeyNotFoundException("StaticResource not found for key " + key);
            }
        }
    }
}
