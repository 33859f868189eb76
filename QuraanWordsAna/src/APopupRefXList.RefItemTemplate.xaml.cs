/*
 * Builds in code the row template for a list of reference records. Each row is a swipeable card
 * whose texts, dates, font sizes, paddings, spacings and some visibilities are bound to properties
 * of the row's own item, while colours and the shared label style come from dynamic resources.
 * CreateRefItemTemplate assembles the card from small static factories for labels, separators and
 * hint lines. It wires one swipe action on each side to the page's GoToLink_Invoked and
 * GoOp1_Invoked handlers. FindStaticResource supplies the converter that hides the optional
 * remark, looking in the page's resources before the application's.
 */
using Rg.Plugins.Popup.Pages;
using QuraanWordsAna.Models;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace QuraanWordsAna.Views
{
    public partial class APopupRefXList : Xamarin.Forms.ContentPage
    {
        /// <summary>
        /// Returns a template rather than a view, so the list can create as many row instances as
        /// it needs. All layout and binding decisions for a row live in the factory lambda below.
        /// </summary>
        private DataTemplate CreateRefItemTemplate()
        {
            // The factory runs once per created cell, so every row gets its own views, swipe items
            // and event subscriptions. The converter lookup below is also repeated for each cell.
            return new DataTemplate(() =>
            {
                // Comes back null if the key is in neither the page nor the application
                // dictionary, or if the stored object is not an IValueConverter. The two remark
                // bindings are then built with no converter at all.
                var dashToFalse = FindStaticResource("DashToFalseConverter") as IValueConverter;

                var previewItem = new SwipeItem
                {
                    Text = "معاينة المصدر",
                    BackgroundColor = Color.Linen
                };
                // Binding to "." hands the row's whole item to the handler through the swipe
                // item's CommandParameter. The handler can read the record without any lookup by
                // index.
                previewItem.SetBinding(MenuItem.CommandParameterProperty, ".");
                previewItem.Invoked += GoToLink_Invoked;

                // With Execute mode a full swipe runs the single item at once instead of only
                // revealing it. Close then returns the row to rest after the handler is invoked.
                var rightItems = new SwipeItems
                {
                    Mode = SwipeMode.Execute,
                    SwipeBehaviorOnInvoked = SwipeBehaviorOnInvoked.Close
                };
                rightItems.Add(previewItem);

                var detailsItem = new SwipeItem
                {
                    Text = "تفاصيل تحليل الكلمة",
                    BackgroundColor = Color.Linen
                };
                // Same pattern as the preview action: the item itself travels as CommandParameter,
                // and this action goes on the opposite side of the row.
                detailsItem.SetBinding(MenuItem.CommandParameterProperty, ".");
                detailsItem.Invoked += GoOp1_Invoked;

                var leftItems = new SwipeItems
                {
                    Mode = SwipeMode.Execute,
                    SwipeBehaviorOnInvoked = SwipeBehaviorOnInvoked.Close
                };
                leftItems.Add(detailsItem);

                // Header row: source title, main text and extra note
                var titleLabel = CreateDetailLabel("DrkFntMinClr", "FontOpcMicro");
                // Every size-like value in this template, here the font size, is a binding path on
                // the row item, not a constant. The item type must expose these properties; an
                // unresolved path leaves the property at its default.
                titleLabel.SetBinding(Label.TextProperty, "STRX_F");

                var mainLabel = CreateDetailLabel("DrkFntMinClr", "FontOpcMedium");
                mainLabel.SetBinding(Label.TextProperty, "STRX_A");

                // Inner frame around the main text. Margin and padding both read FontOpcX5X, so
                // changing that one item property widens the gap on both sides of the border.
                var mainFrame = new Frame
                {
                    HasShadow = true,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                mainFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk6thClr");
                mainFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
                mainFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");
                mainFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
                mainFrame.SetBinding(View.MarginProperty, "FontOpcX5X");
                mainFrame.Content = mainLabel;

                var noteLabel = CreateDetailLabel("DrkFntMinClr", "FontOpcMicro");
                noteLabel.SetBinding(Label.TextProperty, "STRX_E");

                // Horizontal children appear in the order added: title label, framed main text,
                // then the note label.
                var headerRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0d,
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                headerRow.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX3X");
                headerRow.Children.Add(titleLabel);
                headerRow.Children.Add(mainFrame);
                headerRow.Children.Add(noteLabel);

                // Each call makes a new BoxView. One view instance can have only one parent, so
                // the two separators cannot share a single object.
                var firstSeparator = CreateSeparator();

                var descriptionLabel = CreateDetailLabel("DrkFnt2ndClr", "FontOpcSmall");
                descriptionLabel.SetBinding(Label.TextProperty, "STRX_D");

                var secondSeparator = CreateSeparator();

                // Dates row: publication date and note date
                var publishDateLabel = CreateDetailLabel("DrkFnt5thClr", "FontOpcMicro");
                // The date is formatted as four-digit year, two-digit month and day separated by
                // slashes, followed by a trailing space that sits before the caption label.
                publishDateLabel.SetBinding(Label.TextProperty, new Binding("datXB", stringFormat: "{0:yyyy/MM/dd }"));

                var publishCaptionLabel = CreateDetailLabel("DrkFntMinClr", "FontOpcMicro");
                publishCaptionLabel.Text = " النشر";

                // Publish date and its caption sit side by side. Spacing here comes from
                // FontOpcX5X, while the outer dates row uses the larger FontOpcX10X.
                var publishRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                publishRow.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX3X");
                publishRow.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                publishRow.Children.Add(publishDateLabel);
                publishRow.Children.Add(publishCaptionLabel);

                // Zero margin keeps this frame flush inside publishContainer, so only the
                // container's padding separates it from the rest of the dates row.
                var publishFrame = new Frame
                {
                    HasShadow = true,
                    Margin = new Thickness(0d),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                publishFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_BgClr");
                publishFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
                publishFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");
                publishFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
                publishFrame.Content = publishRow;

                var publishContainer = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0d,
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // Only the publish block is hidden by INTX_G. The note date and its caption stay
                // visible in the dates row whatever that value is.
                publishContainer.SetBinding(VisualElement.IsVisibleProperty, "INTX_G");
                publishContainer.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX3X");
                publishContainer.Children.Add(publishFrame);

                var noteDateLabel = CreateDetailLabel("DrkFnt3thClr", "FontOpcMicro");
                noteDateLabel.SetBinding(Label.TextProperty, new Binding("datXA", stringFormat: "{0:yyyy/MM/dd }"));

                var noteDateCaptionLabel = CreateDetailLabel("DrkFntMinClr", "FontOpcMicro");
                noteDateCaptionLabel.Text = "تاريخ الملاحظة";

                // Holds the optional publish block first, then the note date and its caption.
                // Unlike the other inner rows, its background comes from a dynamic resource rather
                // than being transparent.
                var datesRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                datesRow.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX3X");
                datesRow.SetBinding(StackLayout.SpacingProperty, "FontOpcX10X");
                datesRow.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk7thClr");
                datesRow.Children.Add(publishContainer);
                datesRow.Children.Add(noteDateLabel);
                datesRow.Children.Add(noteDateCaptionLabel);

                // Optional record remark
                var recordSeparator = new BoxView
                {
                    WidthRequest = 200d,
                    HeightRequest = 1d,
                    BackgroundColor = Color.Red
                };
                // The red rule and the remark label below bind IsVisible to the same STRX_G path
                // with the same converter, so they always show or hide together.
                recordSeparator.SetBinding(VisualElement.IsVisibleProperty, new Binding("STRX_G", converter: dashToFalse));

                // Text and visibility both come from STRX_G. The converter decides visibility, and
                // the raw value is shown as text.
                var recordLabel = CreateDetailLabel("RecordFnt1Clr", "FontOpcSmall");
                recordLabel.SetBinding(Label.TextProperty, "STRX_G");
                recordLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("STRX_G", converter: dashToFalse));
                recordLabel.SetDynamicResource(VisualElement.BackgroundColorProperty, "Record1stClr");

                // Swipe hint
                var topHintLine = CreateHintLine();

                // Hint row, read in order: leading text, icon, trailing text, framed by a thin
                // line above and below.
                var openLinkLabel = CreateHintLabel(" لفتح رابط المصدر");

                var openLinkImage = new Image
                {
                    Source = ImageSource.FromFile("OpnLnkW.png"),
                    Aspect = Aspect.AspectFit,
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                // Width and height read the same path, so the icon's box stays square at whatever
                // size the item supplies. AspectFit keeps the image's proportions inside it.
                openLinkImage.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX30X");
                openLinkImage.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX30X");

                var swipeLeftLabel = CreateHintLabel("اسحب الى الشمال");

                // Kept separate from hintStack so the icon and texts lie horizontally while the
                // hint lines stack vertically around them.
                var hintRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                hintRow.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
                hintRow.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX3X");
                hintRow.Children.Add(openLinkLabel);
                hintRow.Children.Add(openLinkImage);
                hintRow.Children.Add(swipeLeftLabel);

                var bottomHintLine = CreateHintLine();

                var hintStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                hintStack.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXfClr");
                hintStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX3X");
                hintStack.Children.Add(topHintLine);
                hintStack.Children.Add(hintRow);
                hintStack.Children.Add(bottomHintLine);

                var hintFrame = new Frame
                {
                    HasShadow = true,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // The whole swipe hint, lines included, is shown or hidden per row through INTX_I.
                hintFrame.SetBinding(VisualElement.IsVisibleProperty, "INTX_I");
                hintFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
                hintFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX5X");
                hintFrame.SetBinding(View.MarginProperty, "FontOpcX2X");
                hintFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                hintFrame.Content = hintStack;

                // Card body
                var cardStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                cardStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX3X");
                cardStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                // Vertical order of the card body is fixed by these additions: header, separator,
                // description, separator, dates, optional remark and finally the hint.
                cardStack.Children.Add(headerRow);
                cardStack.Children.Add(firstSeparator);
                cardStack.Children.Add(descriptionLabel);
                cardStack.Children.Add(secondSeparator);
                cardStack.Children.Add(datesRow);
                cardStack.Children.Add(recordSeparator);
                cardStack.Children.Add(recordLabel);
                cardStack.Children.Add(hintFrame);

                // Outermost visible card. Its padding (FontOpcX2X) is smaller than the inner
                // stack's (FontOpcX3X).
                var cardFrame = new Frame
                {
                    HasShadow = true,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                cardFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk11thClr");
                cardFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
                cardFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                cardFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
                cardFrame.Content = cardStack;

                var cardGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // A Grid holding only the card frame; the card is not placed in any row or column.
                cardGrid.Children.Add(cardFrame);

                var innerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical
                };
                innerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                innerStack.Children.Add(cardGrid);

                // The fixed 10-unit bottom margin does not scale with the item's size properties,
                // so rows keep at least that gap between them.
                var outerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0d, 0d, 0d, 10d)
                };
                outerStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                outerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                outerStack.Children.Add(innerStack);

                // Preview action is on RightItems and details action on LeftItems. Each SwipeItems
                // collection holds a single item, which Execute mode runs directly.
                var swipeView = new SwipeView
                {
                    BackgroundColor = Color.Transparent,
                    RightItems = rightItems,
                    LeftItems = leftItems,
                    Content = outerStack
                };

                // The SwipeView is wrapped in a ViewCell because the template returns cells, the
                // form a ListView item template expects.
                return new ViewCell { View = swipeView };
            });
        }

        /// <summary>
        /// Shared look for every detail label: centred, word-wrapped, with a themed text colour,
        /// the common detail style, and a font size bound to the given item path.
        /// </summary>
        private static Label CreateDetailLabel(string textColorKey, string fontSizePath)
        {
            var label = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            label.SetDynamicResource(Label.TextColorProperty, textColorKey);
            label.SetDynamicResource(VisualElement.StyleProperty, "ListItemDetailTextStyle");
            // Colour and font size are set on the label itself after the style, so a colour or
            // size set by the style does not replace them.
            label.SetBinding(Label.FontSizeProperty, fontSizePath);
            return label;
        }

        /// <summary>
        /// Hint labels carry fixed text instead of bound text, and always use the UnDrkMinClr
        /// colour and the FontOpcMicro size path.
        /// </summary>
        private static Label CreateHintLabel(string text)
        {
            var label = new Label
            {
                Text = text,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            label.SetDynamicResource(Label.TextColorProperty, "UnDrkMinClr");
            label.SetDynamicResource(VisualElement.StyleProperty, "ListItemDetailTextStyle");
            label.SetBinding(Label.FontSizeProperty, "FontOpcMicro");
            return label;
        }

        /// <summary>
        /// Thin divider, 200 wide and 1 high. Unlike the red remark rule, its colour follows the
        /// BordClr resource.
        /// </summary>
        private static BoxView CreateSeparator()
        {
            var separator = new BoxView
            {
                WidthRequest = 200d,
                HeightRequest = 1d
            };
            separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "BordClr");
            return separator;
        }

        /// <summary>
        /// Red decorative line, 250 wide, used above and below the hint row.
        /// </summary>
        private static BoxView CreateHintLine()
        {
            var line = new BoxView
            {
                BackgroundColor = Color.Red,
                WidthRequest = 250d
            };
            line.SetBinding(View.MarginProperty, "FontOpcX2X");
            // Height and margin both read FontOpcX2X, so a larger value makes the line thicker and
            // pushes neighbours further away by the same amount.
            line.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX2X");
            return line;
        }

        /// <summary>
        /// Does a one-time lookup by key and returns null instead of throwing when the key is
        /// absent. The caller receives a plain object and must cast it.
        /// </summary>
        private object FindStaticResource(string key)
        {
            // The page's own dictionary is checked first, so a key defined both here and at
            // application level resolves to the page's value.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // Checked only after a page miss. Both null checks allow the lookup to run when no
            // application or no dictionary exists.
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // Null here means the key was found in neither dictionary; callers must treat a
            // missing resource as an ordinary outcome.
            return null;
        }
    }
}
