/*
 * Builds, in code, the cell layout for one word item of a list: a swipeable card with a row of six
 * bound values above a framed word. Each control reads its text from the item's properties, and
 * its width, padding, spacing, corner radius and font size from other properties on that same
 * item. Colours come from dynamic resources, so a swapped resource recolours cells that already
 * exist. Swiping the card from the left fires the page's Op1_Invoked handler, with the bound item
 * as the command parameter.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using QuraanWordsAna.ViewModels;
using QuraanWordsAna.Services;
using QuraanWordsAna.Models;
using QuraanWordsAna.Converters;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_8 : ContentPage
    {
        public Op_page_8()
        {
            // Loads the page's XAML, so it must run before any element declared there is used.
            InitializeComponent();
        }

        private DataTemplate CreateWordItemTemplate()
        {
            // The factory runs once for each cell the list creates, so every cell gets its own
            // controls and its own handler subscription.
            return new DataTemplate(() =>
            {
                var analyseItem = new SwipeItem
                {
                    Text = "تحليل كلمة",
                    BackgroundColor = Color.Linen
                };
                // The "." path binds the whole item, so the handler can reach the swiped item
                // through the swipe item's CommandParameter.
                analyseItem.SetBinding(MenuItem.CommandParameterProperty, ".");
                analyseItem.Invoked += Op1_Invoked;

                // Execute mode invokes the item as soon as the swipe passes the threshold, with no
                // reveal-then-tap step, and Close folds the swipe back afterwards.
                var leftItems = new SwipeItems
                {
                    Mode = SwipeMode.Execute,
                    SwipeBehaviorOnInvoked = SwipeBehaviorOnInvoked.Close
                };
                leftItems.Add(analyseItem);

                // Every value label shares this setup, so size, colour and font change in one
                // place for all six.
                Label CreateValueLabel(string path, string stringFormat = null)
                {
                    var label = new Label
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center
                    };
                    // A null stringFormat shows the raw value, and only the last label in the row
                    // passes a format.
                    label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: stringFormat));
                    // With no Source set, these paths resolve against the cell's BindingContext,
                    // so the item itself must expose the FontOpc properties.
                    label.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX50X");
                    // The resource key is looked up through the element tree and application
                    // resources, and the colour is re-applied whenever that resource is replaced.
                    label.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
                    label.SetDynamicResource(Label.TextColorProperty, "DrkFnt2ndClr");
                    label.SetBinding(Label.FontSizeProperty, "FontOpcMedium");
                    return label;
                }

                var numbersRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                numbersRow.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk18thClr");
                numbersRow.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                numbersRow.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                // Labels appear in the order they are added, so reordering these lines reorders
                // the row.
                numbersRow.Children.Add(CreateValueLabel("INTX_F"));
                numbersRow.Children.Add(CreateValueLabel("INTX_E"));
                numbersRow.Children.Add(CreateValueLabel("INTX_D"));
                numbersRow.Children.Add(CreateValueLabel("INTX_C"));
                numbersRow.Children.Add(CreateValueLabel("STRX_B"));
                // "{0:0000}" pads to at least four digits: 7 shows as "0007", while 12345 stays
                // "12345".
                numbersRow.Children.Add(CreateValueLabel("INTX_A", "{0:0000}"));

                // Word wrapping lets a long STRX_A value grow the cell's height instead of being
                // cut off.
                var wordLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                wordLabel.SetBinding(Label.TextProperty, "STRX_A");
                wordLabel.SetBinding(Label.PaddingProperty, "FontOpcX5X");
                wordLabel.SetDynamicResource(Label.TextColorProperty, "DrkFnt3thClr");
                wordLabel.SetBinding(Label.FontSizeProperty, "FontOpcMedium");

                // The word sits in its own frame, so it has a separate background and corner
                // radius from the outer card.
                var wordFrame = new Frame
                {
                    HasShadow = true,
                    Margin = new Thickness(5, 2, 5, 2),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Content = wordLabel
                };
                wordFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk6thClr");
                wordFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX5X");
                wordFrame.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                wordFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

                var cardStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Padding = new Thickness(0),
                    Margin = new Thickness(0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                cardStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                // The number row is added before the word frame, so it sits above the word.
                cardStack.Children.Add(numbersRow);
                cardStack.Children.Add(wordFrame);

                // The outer card wraps both rows, and its corner radius binds to FontOpcX3X rather
                // than to the FontOpcX5X used by the word frame.
                var cardFrame = new Frame
                {
                    HasShadow = true,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Content = cardStack
                };
                cardFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk16thClr");
                cardFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
                cardFrame.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                cardFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

                var cardGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                cardGrid.Children.Add(cardFrame);

                var innerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                innerStack.Children.Add(cardGrid);

                var outerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(2, 1, 2, 5)
                };
                outerStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                outerStack.Children.Add(innerStack);

                // Only LeftItems is set, so a swipe in the other direction reveals nothing.
                var swipeView = new SwipeView
                {
                    BackgroundColor = Color.Transparent,
                    LeftItems = leftItems,
                    Content = outerStack
                };

                // The list hosts the swipe view inside a ViewCell, and each cell's BindingContext
                // is the item that all the bindings above read from.
                return new ViewCell { View = swipeView };
            });
        }
    }
}
