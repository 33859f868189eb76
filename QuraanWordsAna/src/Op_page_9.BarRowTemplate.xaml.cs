/*
 * Builds in code the list cell for one data item: a shadowed card with up to three captioned
 * horizontal bars on the left and a count box on the right. Sizes, paddings, spacings and texts
 * come from bindings to properties of the cell's binding context, such as "FontOpcX2X". Colors
 * come from dynamic resources, so theme changes reach cells already built. LoadDataTemplate builds
 * each branch from the inside out, calling CreateBarRow once per bar. Both methods get the
 * visibility converter through FindConverter, which looks in parentValues first and then in the
 * application resources.
 */
using Xamarin.Forms;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_9 : ContentPage
    {
        private sealed partial class sv
        {
            /// <summary>
            /// Returns a fresh ViewCell whose view nests outerStack, innerStack, grid, cardFrame,
            /// cardStack and contentGrid. Column 0 of contentGrid holds the bars and column 1 holds
            /// the count box. Each container is created first and its children are attached only at
            /// the end of its branch, so nothing is shown half-built.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new ViewCell();

                var outerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // Paths bound without a Source resolve against the cell's BindingContext, which
                // every child below inherits, so one item's properties drive the whole tree.
                outerStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");

                var innerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var grid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var cardFrame = new Frame
                {
                    HasShadow = true,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // A dynamic resource keeps following the dictionary entry, so a theme swap
                // recolors the card without rebuilding the cell.
                cardFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
                cardFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
                cardFrame.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                cardFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

                var cardStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                cardStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                cardStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");

                var contentGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // The star column takes whatever width is left after the auto column has been
                // sized to the count box.
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                // The fixed request of 300 units combined with EndAndExpand pushes the bar block
                // toward the end of the star column.
                var barsColumn = new StackLayout
                {
                    WidthRequest = 300d,
                    Orientation = StackOrientation.Vertical,
                    Margin = new Thickness(0d),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(barsColumn, 0);
                barsColumn.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                barsColumn.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");

                var barsHolder = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Margin = new Thickness(0d),
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center
                };
                barsHolder.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                barsHolder.SetBinding(Layout.PaddingProperty, "FontOpcX2X");

                // Unlike the outer card, this frame has a fixed corner radius of 1 that does not
                // scale with the bound sizes.
                var barsFrame = new Frame
                {
                    BackgroundColor = Color.Transparent,
                    HasShadow = true,
                    CornerRadius = 1f,
                    Margin = new Thickness(0d),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End
                };
                barsFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
                barsFrame.SetBinding(Layout.PaddingProperty, "FontOpcX2X");

                var barsFrameStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Margin = new Thickness(0d),
                    HorizontalOptions = LayoutOptions.End
                };

                var barsStack = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0d),
                    Padding = new Thickness(0d)
                };
                barsStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");

                // There are three rows in fixed order: B green, C orange and D blue. Row C adds 2
                // units of top and bottom margin to set it apart from its neighbours. Only B's
                // caption has 1 unit of left margin, and only D aligns its mark and bar to Start
                // instead of End.
                barsStack.Children.Add(CreateBarRow("STRX_B", "INTX_B", Color.Green, new Thickness(0d), new Thickness(1d, 0d, 2d, 0d), LayoutOptions.End));
                barsStack.Children.Add(CreateBarRow("STRX_C", "INTX_C", Color.Orange, new Thickness(0d, 2d, 0d, 2d), new Thickness(0d, 0d, 2d, 0d), LayoutOptions.End));
                barsStack.Children.Add(CreateBarRow("STRX_D", "INTX_D", Color.Blue, new Thickness(0d), new Thickness(0d, 0d, 2d, 0d), LayoutOptions.Start));

                // The divider row closes the bar block with a short black line, and zero spacing
                // keeps its three boxes flush.
                var dividerRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0d),
                    Padding = new Thickness(0d),
                    Spacing = 0d
                };

                // Both spacers request 110 units and FillAndExpand, so they share any leftover
                // width equally and keep the line centred in the row.
                var leftSpacer = new BoxView
                {
                    BackgroundColor = Color.Transparent,
                    Margin = new Thickness(0d),
                    HeightRequest = 1d,
                    WidthRequest = 110d,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                dividerRow.Children.Add(leftSpacer);

                var dividerLine = new BoxView
                {
                    BackgroundColor = Color.Black,
                    Margin = new Thickness(0d),
                    HeightRequest = 1d,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                // The line's width follows the bound size, while its height stays fixed at 1 unit.
                dividerLine.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX2X");
                dividerRow.Children.Add(dividerLine);

                var rightSpacer = new BoxView
                {
                    BackgroundColor = Color.Transparent,
                    HeightRequest = 1d,
                    WidthRequest = 110d,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                dividerRow.Children.Add(rightSpacer);

                // The divider is added after the three bar rows, so it sits below them.
                barsStack.Children.Add(dividerRow);
                barsFrameStack.Children.Add(barsStack);
                barsFrame.Content = barsFrameStack;
                barsHolder.Children.Add(barsFrame);
                barsColumn.Children.Add(barsHolder);
                // barsColumn already carries Grid.SetColumn(0), so adding it here places it in the
                // star column.
                contentGrid.Children.Add(barsColumn);

                var countFrame = new Frame
                {
                    HasShadow = true,
                    Margin = new Thickness(0d),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(countFrame, 1);
                // The converter's result for STRX_A decides whether the whole count box is shown.
                // The same text also feeds the caption label further down.
                countFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("STRX_A", converter: FindConverter("DashToFalseConverter")));
                countFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk6thClr");
                // This width request is what sizes the auto column, so the bars get the card's
                // width minus this value.
                countFrame.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX50X");
                countFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
                countFrame.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                countFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

                var countStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    BackgroundColor = Color.Transparent,
                    Padding = new Thickness(0d),
                    Spacing = 0d,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                countStack.SetBinding(View.MarginProperty, "FontOpcX2X");

                // The stack is vertical and the count label is added first, so the INTX_A count
                // appears above the STRX_A caption.
                var countLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                countLabel.SetBinding(Label.TextProperty, "INTX_A");
                countLabel.SetDynamicResource(Label.TextColorProperty, "DrkFnt2ndClr");
                countLabel.SetBinding(Label.FontSizeProperty, "FontOpcMicro");
                countStack.Children.Add(countLabel);

                var captionLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                captionLabel.SetBinding(Label.TextProperty, "STRX_A");
                captionLabel.SetDynamicResource(Label.TextColorProperty, "DrkFnt3thClr");
                captionLabel.SetBinding(Label.FontSizeProperty, "FontOpcMicro");
                countStack.Children.Add(captionLabel);

                // The branches are closed from the inside out, and the finished view is assigned
                // to the cell last.
                countFrame.Content = countStack;
                contentGrid.Children.Add(countFrame);
                cardStack.Children.Add(contentGrid);
                cardFrame.Content = cardStack;
                grid.Children.Add(cardFrame);
                innerStack.Children.Add(grid);
                outerStack.Children.Add(innerStack);
                cell.View = outerStack;
                return cell;
            }

            /// <summary>
            /// Builds one horizontal row made of a caption, a small colored mark and a gray bar.
            /// textPath drives both the caption text and the row's visibility, and lengthPath sets
            /// how long the bar is. Zero spacing lets the mark and the bar touch, so they read as
            /// one strip. For example, the call for B binds the caption and visibility to STRX_B
            /// and the bar width to INTX_B.
            /// </summary>
            private StackLayout CreateBarRow(string textPath, string lengthPath, Color markColor, Thickness rowMargin, Thickness labelMargin, LayoutOptions barOptions)
            {
                var row = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = rowMargin,
                    Padding = new Thickness(0d),
                    Spacing = 0d
                };
                // A converter lookup runs on each call, so building one cell performs four
                // lookups: three here and one for the count box.
                row.SetBinding(VisualElement.IsVisibleProperty, new Binding(textPath, converter: FindConverter("DashToFalseConverter")));

                var caption = new Label
                {
                    Margin = labelMargin,
                    Background = new SolidColorBrush(Color.White),
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalTextAlignment = TextAlignment.Center
                };
                caption.SetBinding(Label.TextProperty, textPath);
                // The caption width comes from the binding and not from the text length.
                caption.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX30X");
                caption.SetDynamicResource(Label.TextColorProperty, "DrkFntMinClr");
                caption.SetBinding(Label.FontSizeProperty, "FontOpcMicroCap");
                row.Children.Add(caption);

                var mark = new BoxView
                {
                    BackgroundColor = markColor,
                    HorizontalOptions = barOptions
                };
                // The mark and the bar bind the same height path, so the colored mark lines up
                // with the gray bar.
                mark.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX5X");
                mark.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX3X");
                row.Children.Add(mark);

                var bar = new BoxView
                {
                    BackgroundColor = Color.Gainsboro,
                    HorizontalOptions = barOptions
                };
                bar.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX5X");
                // The bar length follows a numeric item property directly, so larger values draw
                // longer bars.
                bar.SetBinding(VisualElement.WidthRequestProperty, lengthPath);
                row.Children.Add(bar);

                return row;
            }

            /// <summary>
            /// Returns the first resource found under key, searching each element of parentValues
            /// in order and then the application resources. The first element that holds the key
            /// ends the search. If that value is not an IValueConverter, the `as` cast gives null,
            /// and later parents and the application are not consulted. If no element holds the
            /// key, the result is null.
            /// </summary>
            private IValueConverter FindConverter(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        // Items of parentValues that are not VisualElement are skipped by the
                        // pattern match.
                        if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value))
                            return value as IValueConverter;
                    }
                }
                // Application.Current is checked first so the fallback can run even when there is
                // no current application.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue as IValueConverter;
                return null;
            }
        }
    }
}
