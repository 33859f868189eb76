/*
 * Builds the per-item cell template for a list on Op_page_7: each item becomes a shadowed card.
 * The card's header row shows the INTX_E and INTX_B values with fixed captions, then the STRX_B
 * and STRX_A texts split by thin separators, and its lower part frames STRX_C. CreateEntryTemplate
 * assembles the tree, calling CreateEntryLabel for every label and CreateEntrySeparator for each
 * divider. Sizes, paddings, spacings and corner radii come from FontOpc* bindings on the item
 * itself, while colors come from dynamic resource keys, so each bound item must carry those values
 * next to its text fields.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;


using QuraanWordsAna.Models;
using QuraanWordsAna.Views;


namespace QuraanWordsAna.Views
{
    public partial class Op_page_7 : ContentPage
    {
        private static DataTemplate CreateEntryTemplate()
        {
            // The factory runs once per created cell, so every cell gets its own fresh set of
            // controls; a view can have only one parent, so instances cannot be shared across
            // cells.
            return new DataTemplate(() =>
            {
                // Values and captions are added as pairs, value first, so reordering the
                // Children.Add calls below changes which side of its number each caption appears
                // on.
                var segmentValueLabel = CreateEntryLabel("RecordFnt2Clr");
                segmentValueLabel.SetBinding(Label.TextProperty, "INTX_E");

                var segmentCaptionLabel = CreateEntryLabel("RecordFnt2Clr");
                // The caption is fixed text rather than bound, and its surrounding spaces add a
                // gap independent of the bound Spacing.
                segmentCaptionLabel.Text = "  مقطع  ";

                var verseValueLabel = CreateEntryLabel("RecordFnt2Clr");
                verseValueLabel.SetBinding(Label.TextProperty, "INTX_B");

                var verseCaptionLabel = CreateEntryLabel("RecordFnt2Clr");
                verseCaptionLabel.Text = "الآية  ";

                var numbersLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // This row's Padding and Spacing both follow FontOpcX2X, so one item value scales
                // the gaps around and between the four labels.
                numbersLayout.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                numbersLayout.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                numbersLayout.Children.Add(segmentValueLabel);
                numbersLayout.Children.Add(segmentCaptionLabel);
                numbersLayout.Children.Add(verseValueLabel);
                numbersLayout.Children.Add(verseCaptionLabel);

                var secondTextLabel = CreateEntryLabel("RecordFnt2Clr");
                secondTextLabel.SetBinding(Label.TextProperty, "STRX_B");

                var firstTextLabel = CreateEntryLabel("RecordFnt2Clr");
                firstTextLabel.SetBinding(Label.TextProperty, "STRX_A");

                var headerLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                headerLayout.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                headerLayout.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
                headerLayout.Children.Add(numbersLayout);
                // A new separator is built for each slot because the same BoxView cannot sit in
                // two places in the tree.
                headerLayout.Children.Add(CreateEntrySeparator());
                headerLayout.Children.Add(secondTextLabel);
                headerLayout.Children.Add(CreateEntrySeparator());
                headerLayout.Children.Add(firstTextLabel);

                // Unlike the header labels, this one uses the DrkFnt3thClr color key, and its
                // inner padding comes from FontOpcX3X on the item.
                var thirdTextLabel = CreateEntryLabel("DrkFnt3thClr");
                thirdTextLabel.SetBinding(Label.TextProperty, "STRX_C");
                thirdTextLabel.SetBinding(Label.PaddingProperty, "FontOpcX3X");

                var thirdTextFrame = new Frame
                {
                    HasShadow = true,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Content = thirdTextLabel
                };
                // Dynamic resources are looked up by key and re-applied when that resource entry
                // changes, so swapping Drk6thClr or BordClr recolors existing cells without
                // rebuilding them.
                thirdTextFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk6thClr");
                thirdTextFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
                // CornerRadius, Margin and Padding all follow FontOpcX5X, so changing that single
                // value reshapes the inner frame.
                thirdTextFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX5X");
                thirdTextFrame.SetBinding(View.MarginProperty, "FontOpcX5X");
                thirdTextFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");

                var cardLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                cardLayout.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                cardLayout.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
                cardLayout.Children.Add(headerLayout);
                cardLayout.Children.Add(thirdTextFrame);

                var cardFrame = new Frame
                {
                    HasShadow = true,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Content = cardLayout
                };
                cardFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk9thClr");
                cardFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
                cardFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
                cardFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

                var cardGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                cardGrid.Children.Add(cardFrame);

                var innerLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical
                };
                innerLayout.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                innerLayout.Children.Add(cardGrid);

                var outerLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                outerLayout.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                outerLayout.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                outerLayout.Children.Add(innerLayout);

                // The ViewCell's BindingContext is the list item, and that is where every
                // SetBinding path above, FontOpc* included, is resolved; a path the item lacks
                // leaves that property at its default.
                return new ViewCell { View = outerLayout };
            });
        }

        /// <summary>
        /// Every label built here is centered, word-wrapped and fills its slot, with color from the
        /// given resource key and size bound to FontOpcSmall on the item; callers then set the text
        /// by binding or as a literal.
        /// </summary>
        private static Label CreateEntryLabel(string textColorKey)
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            label.SetDynamicResource(Label.TextColorProperty, textColorKey);
            label.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            return label;
        }

        private static BoxView CreateEntrySeparator()
        {
            var separator = new BoxView
            {
                WidthRequest = 1d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk16thClr");
            separator.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX10X");
            return separator;
        }
    }
}
