/*
 * Builds the whole questionnaire popup in code: a message line over a swipeable question carousel,
 * a save panel with the send button, a title, a close button, hidden entries, an offline badge and
 * a busy spinner. Sizes bind to the FontOpc values of the binding context, and colours come from
 * dynamic resources. The carousel position binds two-way to Position, and CreateQuestionCard
 * builds each question card.
 */
using Newtonsoft.Json;
using QuraanWordsAna.Converters;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Pages;
using System.Net.Http;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Plugin.Settings.CrossSettings;

namespace QuraanWordsAna.Views {
    public partial class APopupQuestionnaire : PopupPage {

        /// <summary>
        /// Holds the two converters and becomes the page's Resources. CreateQuestionCard reads
        /// DashToFalseConverter from it, so InitializeComponent must fill it before the carousel
        /// builds any card.
        /// </summary>
        private ResourceDictionary ResourceFile;
        private Label MsgCntMsg;
        private CarouselView ItemsListView;
        private IndicatorView indicatorView;
        private ImageButton Send;
        private Label QuSaveNotN;
        private Label QuSaveNotC;
        private Entry agNox;
        private Entry usrXtyP;
        private Entry entOpXno;
        private Entry entMsgRepX;
        private Entry entCurPosX;
        /// <summary>
        /// Starts at opacity 0, so the offline badge stays invisible until its opacity is raised.
        /// </summary>
        private Frame lblConnct;
        private ActivityIndicator activityIndicator;

        /// <summary>
        /// No rootGrid child gets a row or column, so every child sits in the same cell and
        /// overlaps the others; a child added later is drawn over the ones added before it.
        /// </summary>
        private void InitializeComponent() {
            ResourceFile = new ResourceDictionary();
            ResourceFile.Add("ZiroNToTrueConverter", new ZiroNToTrueConverter());
            ResourceFile.Add("DashToFalseConverter", new DashToFalseConverter());
            Resources = ResourceFile;
            BackgroundColor = Color.Transparent;

            var rootGrid = new Grid {
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // Message line and question carousel
            var contentGrid = new Grid {
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions = {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };

            var messageFrame = new Frame {
                IsVisible = true,
                Opacity = 0d
            };
            messageFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");

            var messageStack = new StackLayout {
                Orientation = StackOrientation.Vertical
            };
            messageStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            MsgCntMsg = new Label {
                WidthRequest = 250d,
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            MsgCntMsg.SetBinding(Label.TextProperty, "MsgCntX");
            MsgCntMsg.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX30X");
            MsgCntMsg.SetBinding(Label.FontSizeProperty, "FontOpcMedium");
            messageStack.Children.Add(MsgCntMsg);
            messageFrame.Content = messageStack;
            contentGrid.Children.Add(messageFrame);

            var carouselStack = new StackLayout {
                Margin = new Thickness(20d),
                BackgroundColor = Color.Transparent
            };

            indicatorView = new IndicatorView {
                MaximumVisible = 6,
                Margin = new Thickness(0d, 0d, 0d, 20d),
                IndicatorColor = Color.LightGray,
                SelectedIndicatorColor = Color.Red,
                BackgroundColor = Color.DarkGray,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End
            };

            ItemsListView = new CarouselView();
            ItemsListView.SetBinding(CarouselView.PositionProperty, new Binding("Position", BindingMode.TwoWay));
            ItemsListView.IndicatorView = indicatorView;

            ItemsListView.ItemTemplate = new DataTemplate(CreateQuestionCard);

            carouselStack.Children.Add(ItemsListView);
            carouselStack.Children.Add(indicatorView);
            contentGrid.Children.Add(carouselStack);
            rootGrid.Children.Add(contentGrid);

            // Save panel
            var saveOuterFrame = new Frame {
                CornerRadius = 25f,
                Margin = new Thickness(50d, 10d, 50d, 50d),
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            saveOuterFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");

            var saveOuterStack = new StackLayout {
                Orientation = StackOrientation.Vertical
            };
            saveOuterStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");

            var saveFrame = new Frame {
                Opacity = 0.95,
                BorderColor = Color.Red,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            saveFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
            saveFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");
            saveFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "ntXbClr");

            var saveStack = new StackLayout {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            saveStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
            saveStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            var sendFrame = new Frame {
                Opacity = 0.95,
                BorderColor = Color.Red,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            sendFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
            sendFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");
            sendFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "UnDrkMinClr");

            var sendOuterStack = new StackLayout {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0d, 5d, 0d, 0d),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            sendOuterStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            sendOuterStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            var sendStack = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0d, 0d, 0d, 0d),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            sendStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX10X");
            sendStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            Send = new ImageButton {
                Source = "Send.png",
                BackgroundColor = Color.Transparent
            };
            Send.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX20X");
            Send.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX20X");
            Send.Clicked += Send_Clicked;
            sendStack.Children.Add(Send);

            var sendLabel = new Label {
                Text = "حفظ وترحيل",
                VerticalTextAlignment = TextAlignment.Center
            };
            sendLabel.SetDynamicResource(Label.TextColorProperty, "ntXcClr");
            sendLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            sendStack.Children.Add(sendLabel);

            sendOuterStack.Children.Add(sendStack);
            sendFrame.Content = sendOuterStack;
            saveStack.Children.Add(sendFrame);

            QuSaveNotN = new Label {
                Text = "للتنقل بين الأسئلة = حرك السؤال الى اليمين أو الشمال",
                WidthRequest = 230d,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            QuSaveNotN.SetBinding(Label.FontSizeProperty, "FontOpcMicro");
            QuSaveNotN.SetDynamicResource(Label.TextColorProperty, "ntXcClr");
            saveStack.Children.Add(QuSaveNotN);

            QuSaveNotC = new Label {
                Text = "",
                WidthRequest = 230d,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            QuSaveNotC.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            QuSaveNotC.SetDynamicResource(Label.TextColorProperty, "ntXcClr");
            saveStack.Children.Add(QuSaveNotC);

            saveFrame.Content = saveStack;
            saveOuterStack.Children.Add(saveFrame);
            saveOuterFrame.Content = saveOuterStack;
            rootGrid.Children.Add(saveOuterFrame);

            // Title
            var titleFrame = new Frame {
                Opacity = 0.95,
                BorderColor = Color.Red,
                Margin = new Thickness(50d, 50d, 50d, 0d),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };
            titleFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
            titleFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");
            titleFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "ntXbClr");

            var titleOuterStack = new StackLayout {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            titleOuterStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX10X");
            titleOuterStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            var titleStack = new StackLayout {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            titleStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX10X");
            titleStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            var titleLabel = new Label {
                Text = "استبيان",
                FontAttributes = FontAttributes.Bold,
                WidthRequest = 200d,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            titleLabel.SetBinding(Label.FontSizeProperty, "FontOpcLarge");
            titleLabel.SetDynamicResource(Label.TextColorProperty, "ntXcClr");

            titleStack.Children.Add(titleLabel);
            titleOuterStack.Children.Add(titleStack);
            titleFrame.Content = titleOuterStack;
            rootGrid.Children.Add(titleFrame);

            // Close button
            var closeButton = new ImageButton {
                Source = "xPtn.png",
                BackgroundColor = Color.Transparent,
                WidthRequest = 55d,
                HeightRequest = 55d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start
            };
            closeButton.Clicked += ImageButton_Clicked;
            rootGrid.Children.Add(closeButton);

            // Hidden entries
            agNox = new Entry {
                IsVisible = false,
                Text = "",
                HeightRequest = 55d,
                WidthRequest = 250d,
                Margin = new Thickness(20d, 60d, 20d, 0d),
                TextColor = Color.Black,
                BackgroundColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End
            };
            agNox.SetBinding(Entry.FontSizeProperty, "FontOpcMedium");
            rootGrid.Children.Add(agNox);

            usrXtyP = new Entry {
                IsVisible = false,
                Text = "",
                HeightRequest = 55d,
                WidthRequest = 250d,
                Margin = new Thickness(20d, 60d, 20d, 0d),
                TextColor = Color.Black,
                BackgroundColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End
            };
            usrXtyP.SetBinding(Entry.FontSizeProperty, "FontOpcMedium");
            rootGrid.Children.Add(usrXtyP);

            entOpXno = new Entry {
                IsVisible = false,
                Text = "",
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            entOpXno.SetBinding(Entry.FontSizeProperty, "FontOpcSmall");
            entOpXno.SetDynamicResource(Entry.PlaceholderColorProperty, "PlcHldClr");
            entOpXno.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
            entOpXno.SetDynamicResource(Entry.TextColorProperty, "DrkFntMinClr");
            rootGrid.Children.Add(entOpXno);

            entMsgRepX = new Entry {
                IsVisible = false,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            entMsgRepX.SetBinding(Entry.TextProperty, new Binding("MsgRepX", BindingMode.TwoWay));
            entMsgRepX.SetBinding(Entry.FontSizeProperty, "FontOpcSmall");
            entMsgRepX.SetDynamicResource(Entry.PlaceholderColorProperty, "PlcHldClr");
            entMsgRepX.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
            entMsgRepX.SetDynamicResource(Entry.TextColorProperty, "DrkFntMinClr");
            rootGrid.Children.Add(entMsgRepX);

            entCurPosX = new Entry {
                IsVisible = false,
                Text = "",
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            entCurPosX.SetBinding(Entry.FontSizeProperty, "FontOpcSmall");
            entCurPosX.SetDynamicResource(Entry.PlaceholderColorProperty, "PlcHldClr");
            entCurPosX.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
            entCurPosX.SetDynamicResource(Entry.TextColorProperty, "DrkFntMinClr");
            rootGrid.Children.Add(entCurPosX);

            // Connection state
            lblConnct = new Frame {
                BackgroundColor = Color.Transparent,
                HasShadow = false,
                Opacity = 0d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End
            };
            lblConnct.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
            lblConnct.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
            lblConnct.SetBinding(View.MarginProperty, "FontOpcX5X");
            lblConnct.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            var offlineImage = new Image {
                Source = "Offline.png",
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            offlineImage.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX30X");
            offlineImage.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX30X");
            offlineImage.SetBinding(View.MarginProperty, "FontOpcX2X");
            lblConnct.Content = offlineImage;
            rootGrid.Children.Add(lblConnct);

            // Busy indicator
            var busyStack = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            busyStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX10X");

            activityIndicator = new ActivityIndicator();
            activityIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "ActrBuayClr");
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            activityIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            busyStack.Children.Add(activityIndicator);
            rootGrid.Children.Add(busyStack);

            Content = rootGrid;
        }

        /// <summary>
        /// One question: STRX_A, the options STRX_B..STRX_F ("-" hides one) checked into
        /// poll_a_b1..5, and a free answer in STRX_N. Sizes come from the page.
        /// </summary>
        private View CreateQuestionCard() {
            var cardStack = new StackLayout();
            // Without source: this, the binding would look up this size on the carousel item
            // instead of on the page.
            cardStack.SetBinding(StackLayout.SpacingProperty, new Binding("FontOpcX5X", source: this));

            var question = new Label {
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center
            };
            question.SetBinding(Label.TextProperty, "STRX_A");
            question.SetBinding(Label.FontSizeProperty, new Binding("FontOpcLarge", source: this));
            question.SetDynamicResource(Label.TextColorProperty, "ntXcClr");
            cardStack.Children.Add(question);

            // Index i pairs option text with a checkbox flag; for example, i = 2 binds STRX_D and
            // poll_a_b3.
            var options = new[] { "STRX_B", "STRX_C", "STRX_D", "STRX_E", "STRX_F" };
            for (int i = 0; i < options.Length; i++) {
                var optionStack = new StackLayout { Orientation = StackOrientation.Horizontal };
                optionStack.SetBinding(VisualElement.IsVisibleProperty, new Binding(options[i], converter: (IValueConverter)ResourceFile["DashToFalseConverter"]));
                var check = new CheckBox();
                check.SetBinding(CheckBox.IsCheckedProperty, "poll_a_b" + (i + 1), BindingMode.TwoWay);
                // All five checkboxes share this handler, and it also runs when a binding changes
                // IsChecked.
                check.CheckedChanged += ChkSCla_CheckedChanged;
                var caption = new Label { VerticalTextAlignment = TextAlignment.Center };
                caption.SetBinding(Label.TextProperty, options[i]);
                caption.SetBinding(Label.FontSizeProperty, new Binding("FontOpcMedium", source: this));
                caption.SetDynamicResource(Label.TextColorProperty, "ntXcClr");
                optionStack.Children.Add(check);
                optionStack.Children.Add(caption);
                cardStack.Children.Add(optionStack);
            }

            var answer = new Entry {
                Placeholder = "اكتب رد أو ملاحظة",
                HorizontalTextAlignment = TextAlignment.Center
            };
            // Two-way, so typed text is written back to the item's STRX_N.
            answer.SetBinding(Entry.TextProperty, "STRX_N", BindingMode.TwoWay);
            answer.SetBinding(Entry.FontSizeProperty, new Binding("FontOpcSmall", source: this));
            answer.SetDynamicResource(Entry.PlaceholderColorProperty, "PlcHldClr");
            answer.SetDynamicResource(Entry.TextColorProperty, "DrkFntMinClr");
            cardStack.Children.Add(answer);

            var card = new Frame { Opacity = 0.95, BorderColor = Color.Red, Content = cardStack };
            card.SetBinding(Frame.CornerRadiusProperty, new Binding("FontOpcX10X", source: this));
            card.SetDynamicResource(VisualElement.BackgroundColorProperty, "ntXbClr");
            return card;
        }
    }
}
