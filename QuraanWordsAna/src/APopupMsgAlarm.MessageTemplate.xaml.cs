/*
 * Builds the data template for this popup's message view. It stacks a caption, an optional
 * picture, a scrollable message, a footer note and an optional link button in a five-row grid,
 * wrapped in two nested frames. Texts, image source, visibility, font sizes, spacing, corner radii
 * and paddings are bound by name to properties of the inherited binding context. Colours come from
 * dynamic resources, so replacing a resource recolours live views. Clicks on the picture and the
 * link button go to this page's ImgX_Clicked and ic_lnk_Clicked handlers.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;

using System.Threading;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using QuraanWordsAna.Views;
using static QuraanWordsAna.App;
using QuraanWordsAna.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Thread = System.Threading.Thread;

namespace QuraanWordsAna.Views
{
    public partial class APopupMsgAlarm : PopupPage
    {
        /// <summary>
        /// Nothing is built here; the returned template runs its factory lambda each time content
        /// is created from it, and each run produces a fresh, independent view tree.
        /// </summary>
        private DataTemplate CreateMessageTemplate()
        {
            // Because the lambda captures the page through the two click handlers, every view
            // created from this template routes its clicks back to this page instance.
            return new DataTemplate(() =>
            {
                // Caption
                var captionLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // Binding paths are plain strings resolved against the BindingContext the created
                // view inherits; a misspelled or missing property leaves the default value instead
                // of throwing.
                captionLabel.SetBinding(Label.TextProperty, "STRX_A");
                // The colour is looked up by key in the resource dictionaries above this element;
                // if the key is absent the property keeps its default, and it updates whenever the
                // resource is replaced.
                captionLabel.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_CapFnClr");
                // Font size comes from the context rather than a constant, so every label scales
                // with whatever values the context provides.
                captionLabel.SetBinding(Label.FontSizeProperty, "FontOpcMedium");

                var captionStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                // Spacing only matters between children; with a single child it has no visible
                // effect until more children are added.
                captionStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                captionStack.Children.Add(captionLabel);

                var captionFrame = new Frame
                {
                    HasShadow = true,
                    Margin = new Thickness(20, 0, 20, 5),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Content = captionStack
                };
                // The row is an attached property set before the frame joins the grid; row 0 is
                // Auto, so the caption takes only its natural height.
                Grid.SetRow(captionFrame, 0);
                captionFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_CapBgClr");
                // Corner radius and padding are bound to different context properties, so the
                // rounding and inner space can be tuned separately.
                captionFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
                captionFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX10X");

                // Picture
                var imgX = new ImageButton
                {
                    StyleId = "ImgX",
                    Aspect = Aspect.AspectFit,
                    HeightRequest = 250,
                    WidthRequest = 250,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // The picture source is bound to STRX_D; when that value is null the button has no
                // image.
                imgX.SetBinding(ImageButton.SourceProperty, "STRX_D");
                // Visibility is gated twice: here by shwImg on the button and below by INTX_C on
                // its frame, so the picture appears only when both are true.
                imgX.SetBinding(VisualElement.IsVisibleProperty, "shwImg");
                imgX.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_BgClr");
                // Each created view subscribes its own button; nothing in this method unsubscribes
                // it.
                imgX.Clicked += ImgX_Clicked;

                var imageStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                imageStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                imageStack.Children.Add(imgX);

                var imageFrame = new Frame
                {
                    HasShadow = true,
                    Margin = new Thickness(15, 5, 15, 5),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Content = imageStack
                };
                // Row 1 is a star row, so the picture shares leftover height equally with the
                // message in row 2.
                Grid.SetRow(imageFrame, 1);
                // Hiding this frame hides the whole picture block, border and padding included,
                // regardless of shwImg.
                imageFrame.SetBinding(VisualElement.IsVisibleProperty, "INTX_C");
                imageFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_BgClr");
                imageFrame.SetDynamicResource(Frame.BorderColorProperty, "PhotoBorder");
                imageFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
                imageFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");

                // Message
                var messageLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                messageLabel.SetBinding(Label.TextProperty, "STRX_B");
                messageLabel.SetDynamicResource(Label.TextColorProperty, "cpXtClr");
                messageLabel.SetBinding(Label.FontSizeProperty, "FontOpcLarge");

                var messageStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                messageStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                messageStack.Children.Add(messageLabel);

                // The scroll view keeps a long message inside its star row, so it scrolls there
                // instead of pushing the note and link rows off the popup.
                var messageScroll = new ScrollView { Content = messageStack };

                var messageFrame = new Frame
                {
                    HasShadow = true,
                    Margin = new Thickness(10, 1, 10, 1),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Content = messageScroll
                };
                // Row 2 is the second star row; with the picture row it splits the height left
                // after the Auto rows, one half each.
                Grid.SetRow(messageFrame, 2);
                messageFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX10X");
                messageFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXbClr");
                messageFrame.SetDynamicResource(Frame.BorderColorProperty, "ntXbClr");
                messageFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");

                // Footer note
                var noteLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                noteLabel.SetBinding(Label.TextProperty, "STRX_C");
                noteLabel.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_CapFnClr");
                noteLabel.SetBinding(Label.FontSizeProperty, "FontOpcMicro");

                var noteStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                noteStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                noteStack.Children.Add(noteLabel);

                var noteFrame = new Frame
                {
                    HasShadow = true,
                    Margin = new Thickness(10, 1, 10, 1),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Content = noteStack
                };
                // Row 3 is Auto, so the note takes only the height its text needs.
                Grid.SetRow(noteFrame, 3);
                noteFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX10X");
                noteFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_CapBgClr");
                noteFrame.SetDynamicResource(Frame.BorderColorProperty, "MsgAlrm_MsgBgClr");
                noteFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");

                // Link button
                var btnOpnLnk = new Button
                {
                    StyleId = "BtnOpnLnk",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                btnOpnLnk.SetBinding(Button.TextProperty, "STRX_G");
                btnOpnLnk.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_CapBgClr");
                btnOpnLnk.SetDynamicResource(Button.TextColorProperty, "MsgAlrm_CapFnClr");
                btnOpnLnk.SetBinding(Button.FontSizeProperty, "FontOpcMedium");
                btnOpnLnk.SetBinding(Button.CornerRadiusProperty, "FontOpcX15X");
                // The button is wired per created view, like the picture button above.
                btnOpnLnk.Clicked += ic_lnk_Clicked;

                var linkStack = new StackLayout { Orientation = StackOrientation.Vertical };
                linkStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                linkStack.Children.Add(btnOpnLnk);

                // EndAndExpand pushes the link block to the bottom of its area, and the top margin
                // of 20 separates it from the note.
                var linkFrame = new Frame
                {
                    Margin = new Thickness(5, 20, 5, 0),
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    Content = linkStack
                };
                Grid.SetRow(linkFrame, 4);
                // INTX_F shows or hides the whole link block, button and frame together.
                linkFrame.SetBinding(VisualElement.IsVisibleProperty, "INTX_F");
                linkFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
                linkFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX10X");

                // Layout grid
                var grid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Star },
                        new RowDefinition { Height = GridLength.Star },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };
                // Each child's row was already fixed by Grid.SetRow, so this order only decides
                // drawing order. For example, rows 0, 3 and 4 take natural heights of, say, 40, 30
                // and 60 out of 500, leaving 370 for rows 1 and 2, which get 185 each.
                grid.Children.Add(captionFrame);
                grid.Children.Add(imageFrame);
                grid.Children.Add(messageFrame);
                grid.Children.Add(noteFrame);
                grid.Children.Add(linkFrame);

                var gridStack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                gridStack.Children.Add(grid);

                // The inner frame is the visible card, with themed background and border; its
                // margin and padding come from the context like the inner blocks.
                var innerFrame = new Frame
                {
                    HasShadow = true,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Content = gridStack
                };
                innerFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_BgClr");
                innerFrame.SetDynamicResource(Frame.BorderColorProperty, "MsgAlrm_MsgBgClr");
                innerFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
                innerFrame.SetBinding(View.MarginProperty, "FontOpcX5X");
                innerFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

                var innerStack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                innerStack.Children.Add(innerFrame);

                // The outer frame has a transparent background, so only its themed border shows,
                // drawing a second ring around the inner card.
                var outerFrame = new Frame
                {
                    HasShadow = true,
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Content = innerStack
                };
                outerFrame.SetDynamicResource(Frame.BorderColorProperty, "MsgAlrm_BrdClr");
                outerFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
                outerFrame.SetBinding(View.MarginProperty, "FontOpcX5X");
                outerFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

                // The factory must return one root element; this plain stack holds the outer frame
                // and is what each template use produces.
                var root = new StackLayout();
                root.Children.Add(outerFrame);
                return root;
            });
        }
     }
}
