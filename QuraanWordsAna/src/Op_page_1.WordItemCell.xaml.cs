/*
 * Builds in code the template row for a list of word entries: a framed card with a header strip of
 * counters above a framed block of wrapped text. Every padding, spacing, width, corner radius and
 * font size is bound to a property of the row's binding context (the FontOpc names), so each item
 * must carry these layout values as well as its data. Colours come from dynamic resources, so a
 * change to those resources also reaches cells already on screen. CreateWordItemCell assembles the
 * tree and uses the two helpers for the header labels and the thin dividers between them.
 */
using Newtonsoft.Json;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_1 : ContentPage
    {
        /// <summary>
        /// Each call builds a new, independent view tree, so no views are shared between cells.
        /// </summary>
        private static ViewCell CreateWordItemCell()
        {
            // Header strip, left to right: INTX_D, divider, INTX_C, divider, the STRX_B/INTX_B
            // pair, divider, INTX_A.
            var header = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            header.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
            header.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX3X");

            // The width comes from the item, so rows whose items hold the same FontOpcX50X value
            // get columns of equal width.
            var countD = CreateCellLabel("INTX_D", "FontOpcSmall", LayoutOptions.FillAndExpand);
            countD.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX50X");
            header.Children.Add(countD);
            header.Children.Add(CreateCellSeparator());

            var countC = CreateCellLabel("INTX_C", "FontOpcSmall", LayoutOptions.FillAndExpand);
            countC.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX50X");
            header.Children.Add(countC);
            header.Children.Add(CreateCellSeparator());

            // Keeps the small STRX_B caption beside its INTX_B value, centred as one group inside
            // the wider pair stack.
            var innerPair = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            innerPair.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            innerPair.Children.Add(CreateCellLabel("STRX_B", "FontOpcMicro", LayoutOptions.Center));
            innerPair.Children.Add(CreateCellLabel("INTX_B", "FontOpcSmall", LayoutOptions.Center));

            // Takes the same FontOpcX100X width as the serial column and holds the centred inner
            // pair.
            var pair = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            pair.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            pair.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX100X");
            pair.Children.Add(innerPair);
            header.Children.Add(pair);
            header.Children.Add(CreateCellSeparator());

            // The format pads to five digits, so 42 shows as "00042". A value with more digits is
            // printed in full.
            var serial = CreateCellLabel("INTX_A", "FontOpcSmall", LayoutOptions.FillAndExpand, "{0:00000}");
            serial.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX100X");
            header.Children.Add(serial);

            // Main text of the row. It wraps at word breaks and has no width request, so it takes
            // the width of the frame around it.
            var text = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            text.SetBinding(Label.TextProperty, "STRX_C");
            text.SetDynamicResource(Label.TextColorProperty, "DrkFnt3thClr");
            text.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            text.SetBinding(Label.PaddingProperty, "FontOpcX3X");

            // The inner frame is inset from the card by the FontOpcX5X margin. It shares the
            // card's border colour resource.
            var textFrame = new Frame
            {
                HasShadow = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = text
            };
            textFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk6thClr");
            textFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            textFrame.SetBinding(View.MarginProperty, "FontOpcX5X");
            textFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            textFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

            // Stacks the header above the text frame inside the card.
            var cardContent = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            cardContent.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            cardContent.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            cardContent.Children.Add(header);
            cardContent.Children.Add(textFrame);

            // Outer card holding the whole row. The background resource is the same as the
            // header's, so the header blends into the card.
            var card = new Frame
            {
                HasShadow = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = cardContent
            };
            card.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
            card.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            card.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            card.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

            // The grid holds only the card.
            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            grid.Children.Add(card);

            var middle = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            middle.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
            middle.Children.Add(grid);

            // The 5-unit bottom margin is fixed rather than bound. It spaces consecutive rows
            // whatever the item's sizes are.
            var root = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 5)
            };
            root.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            root.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
            root.Children.Add(middle);

            return new ViewCell { View = root };
        }

        /// <summary>
        /// Text is bound to textPath. When stringFormat is null, the default conversion to text is
        /// used. Font size is bound to fontSizePath on the same item, and the colour follows the
        /// DrkFntMinClr resource.
        /// </summary>
        private static Label CreateCellLabel(string textPath, string fontSizePath, LayoutOptions horizontalOptions, string stringFormat = null)
        {
            var label = new Label
            {
                HorizontalOptions = horizontalOptions,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            label.SetBinding(Label.TextProperty, textPath, stringFormat: stringFormat);
            label.SetDynamicResource(Label.TextColorProperty, "DrkFntMinClr");
            label.SetBinding(Label.FontSizeProperty, fontSizePath);
            return label;
        }

        /// <summary>
        /// Vertical divider, 1 unit wide, whose height is bound to FontOpcX10X. CenterAndExpand
        /// lets each divider take a share of the header's spare width, which spreads the columns
        /// apart.
        /// </summary>
        private static BoxView CreateCellSeparator()
        {
            var separator = new BoxView
            {
                WidthRequest = 1,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk18thClr");
            separator.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX10X");
            return separator;
        }
    }
}
