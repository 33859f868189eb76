/*
 * Builds, in code rather than XAML, the item template for a result list on this page: each cell is
 * a card of nested frames with a lamp icon column beside a title label and an info label. The two
 * helper methods make the repeated pieces, card frames and centered labels, so they share the same
 * bindings for corner radius, padding and border. Sizes, spacing, text and visibility are bound to
 * properties of each item's binding context. Colors and the icon style are dynamic resources, so
 * they follow resource changes without rebuilding the template.
 */
using QuraanWordsAna.Converters;
using QuraanWordsAna.Services;
using QuraanWordsAna.Themeing;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_2 : ContentPage
    {
        private DataTemplate CreateResultItemTemplate()
        {
            // Both converters are created once per template and shared by every cell it produces,
            // because the factory lambda below closes over them.
            var trueToFalseConverter = new TrueToFalseConverter();
            var dashToFalseConverter = new DashToFalseConverter();

            // The lambda runs each time the list needs a new cell, so every cell gets its own view
            // tree; nothing built inside it is shared between rows.
            return new DataTemplate(() =>
            {
                //Lamp icon
                var lampImage = new Image
                {
                    Source = "lamp_idea.png",
                    Aspect = Aspect.AspectFit,
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                // A dynamic resource rather than a fixed style, so replacing "ItmImgOpacity" in
                // resources restyles icons that already exist.
                lampImage.SetDynamicResource(VisualElement.StyleProperty, "ItmImgOpacity");
                // Width and height are bound to the same item property, which keeps the icon
                // square.
                lampImage.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX20X");
                lampImage.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX20X");

                var lampHolder = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // lampHolder and infoStack below use the same "STRX_I" binding and converter, so
                // the icon and the info label are shown or hidden together for a given item.
                lampHolder.SetBinding(VisualElement.IsVisibleProperty, new Binding("STRX_I", converter: dashToFalseConverter));
                lampHolder.Children.Add(lampImage);

                var lampColumn = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Margin = new Thickness(3, 0, 0, 0),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // lampColumn takes "ShowPkrInfo" through trueToFalseConverter, while resultStack
                // binds the same property with no converter, so one item property controls both
                // areas.
                lampColumn.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowPkrInfo", converter: trueToFalseConverter));
                lampColumn.Children.Add(lampHolder);

                //Sub info
                var titleLabel = CreateCenteredLabel("STRX_A", "cpXbClr", "FontOpcMedium");

                var titleStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                titleStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                titleStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
                titleStack.Children.Add(titleLabel);

                // The title gets its own card frame inside the content column, separate from the
                // outer card.
                var titleFrame = CreateCardFrame("cpXtClr", titleStack);

                //Show Result
                var infoLabel = CreateCenteredLabel("STRX_I", "DrkFntMinClr", "FontOpcMicroCap");

                var infoStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                infoStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("STRX_I", converter: dashToFalseConverter));
                infoStack.Children.Add(infoLabel);

                var resultStack = new StackLayout
                {
                    Padding = 0,
                    Margin = 0
                };
                // Bound straight to "ShowPkrInfo"; compare lampColumn, which passes the same value
                // through a converter.
                resultStack.SetBinding(VisualElement.IsVisibleProperty, "ShowPkrInfo");
                resultStack.Children.Add(infoStack);

                var contentStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                contentStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                contentStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                // The title frame is added first, so it is stacked above the result area.
                contentStack.Children.Add(titleFrame);
                contentStack.Children.Add(resultStack);

                var rowStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    Padding = 0,
                    Margin = new Thickness(0, 0, 3, 0)
                };
                // lampColumn is added first, so the icon sits at the start of the row, before the
                // content column.
                rowStack.Children.Add(lampColumn);
                rowStack.Children.Add(contentStack);

                // The outer frame's bound padding leaves a band of "cpXtClr" background visible
                // around the inner "Drk8thClr" card.
                var innerFrame = CreateCardFrame("Drk8thClr", rowStack);
                var outerFrame = CreateCardFrame("cpXtClr", innerFrame);

                var cardGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.Transparent
                };
                cardGrid.Children.Add(outerFrame);

                var cardStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                cardStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                cardStack.Children.Add(cardGrid);

                var cellStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                cellStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                cellStack.SetBinding(View.MarginProperty, "FontOpcX2X");
                cellStack.Children.Add(cardStack);

                // The whole tree becomes the view of one ViewCell, the cell object the list
                // receives from this template.
                return new ViewCell { View = cellStack };
            });
        }

        /// <summary>
        /// Used for the title card and both layers of the outer card; only the background resource
        /// key differs, while corner radius and padding come from item properties and the border
        /// color from "BordClr".
        /// </summary>
        private static Frame CreateCardFrame(string backgroundKey, View content)
        {
            var frame = new Frame
            {
                HasShadow = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = content
            };
            frame.SetDynamicResource(VisualElement.BackgroundColorProperty, backgroundKey);
            // These bindings resolve against the BindingContext inherited from the cell, so the
            // item must expose these properties or the default values stay.
            frame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
            frame.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
            frame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
            return frame;
        }

        /// <summary>
        /// Used for both the title and the info label; textPath and fontSizePath are binding paths
        /// on the item, textColorKey is a resource key, and word wrap with centered text lets long
        /// text span several lines inside the card.
        /// </summary>
        private static Label CreateCenteredLabel(string textPath, string textColorKey, string fontSizePath)
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            label.SetBinding(Label.TextProperty, textPath);
            label.SetBinding(Label.PaddingProperty, "FontOpcX2X");
            label.SetDynamicResource(Label.TextColorProperty, textColorKey);
            label.SetBinding(Label.FontSizeProperty, fontSizePath);
            return label;
        }
    }
}
