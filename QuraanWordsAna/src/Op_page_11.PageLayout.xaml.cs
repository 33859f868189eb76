/*
 * Builds this page's whole visual tree in code rather than from markup. A faded background image
 * sits under a two-row grid whose body holds a caption card, an account-number card, a details
 * card with name, description, type picker and numeric password, and a send row. Back and info
 * buttons, hidden labels and entries, an offline frame and a busy spinner are overlaid on the root
 * grid. Sizes, paddings, corner radii and font sizes bind to the page's BindingContext, and
 * colours come from dynamic resource keys. The small static factories give every card, label,
 * entry and separator the same styling.
 */
using QuraanWordsAna.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views {
    public partial class Op_page_11 : ContentPage {
        /// <summary>
        /// Refers to the same dictionary assigned to Resources, which holds the
        /// DashToFalseConverter.
        /// </summary>
        private ResourceDictionary ResourceFile;
        private Label lblCap, xAgTyp, xUsrNam;
        /// <summary>
        /// The last three entries are never made visible, so they only hold text values.
        /// </summary>
        private Entry entPerAcc, entPerNam, entPerAdd, entPerPass, EntAccID, EntOpTYPno, EntUsrTypXTrgt;
        private Picker slcUsrTypXTrgt;
        private ImageButton SendIcn, arr2back, PgInfo;
        /// <summary>
        /// Starts at Opacity 0, so the offline image stays invisible until its opacity is raised.
        /// </summary>
        private Frame lblConnct;

        /// <summary>
        /// Bound values resolve only once a BindingContext is set, so sizes keep their defaults
        /// until then.
        /// </summary>
        private void InitializeComponent() {
            ResourceDictionary resources = new ResourceDictionary();
            ResourceFile = resources;
            Resources = resources;
            resources.Add("DashToFalseConverter", new DashToFalseConverter());
            this.SetDynamicResource(BackgroundColorProperty, "DrkMinClr");
            Resources = resources;

            Grid rootGrid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand };

            Image background = new Image {
                Source = ImageSource.FromFile("q_itm_m.png"),
                Opacity = 0.3,
                Aspect = Aspect.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            background.SetDynamicResource(BackgroundColorProperty, "DrkMinClr");
            rootGrid.Children.Add(background);

            Grid pageGrid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand };
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            StackLayout bodyStack = new StackLayout { Margin = new Thickness(5, 70, 5, 55) };
            Grid.SetRow(bodyStack, 1);
            bodyStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");

            Grid outerGrid = new Grid {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            Grid formGrid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand };
            formGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            formGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            formGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            formGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Caption
            Frame captionFrame = new Frame {
                HasShadow = true,
                Margin = new Thickness(40, 0, 40, 0),
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(captionFrame, 0);
            captionFrame.SetDynamicResource(BackgroundColorProperty, "cpXbClr");
            captionFrame.SetDynamicResource(Frame.BorderColorProperty, "ntXbClr");
            captionFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
            captionFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX10X");

            StackLayout captionStack = new StackLayout { Orientation = StackOrientation.Vertical };
            captionStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX10X");

            Label captionLabel = new Label {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            lblCap = captionLabel;
            captionLabel.SetBinding(Label.TextProperty, "PgShwNam");
            captionLabel.SetDynamicResource(Label.TextColorProperty, "cpXtClr");
            captionLabel.SetBinding(Label.FontSizeProperty, "FontOpcMedium");
            captionStack.Children.Add(captionLabel);
            captionFrame.Content = captionStack;
            formGrid.Children.Add(captionFrame);

            // Account number
            Frame accountFrame = CreateCardFrame(new Thickness(30, 20, 30, 0), "FontOpcX10X");
            Grid.SetRow(accountFrame, 1);
            StackLayout accountStack = CreateCardStack();
            accountStack.Children.Add(CreateFieldLabel("الحساب"));

            Entry accountEntry = CreateFieldEntry("رقم الحساب", "FontOpcMedium");
            entPerAcc = accountEntry;
            accountEntry.Keyboard = Keyboard.Numeric;
            accountEntry.Unfocused += entPerAcc_Unfocused;
            accountEntry.Completed += entPerAcc_Completed;
            accountStack.Children.Add(accountEntry);
            accountStack.Children.Add(CreateSeparator());
            accountFrame.Content = accountStack;
            formGrid.Children.Add(accountFrame);

            // Account details
            Frame detailsFrame = CreateCardFrame(new Thickness(30, 0, 30, 0), "FontOpcX10X");
            Grid.SetRow(detailsFrame, 2);
            StackLayout detailsStack = CreateCardStack();

            detailsStack.Children.Add(CreateFieldLabel("اسم الحساب"));
            Entry nameEntry = CreateFieldEntry("اسم الحساب", "FontOpcMedium");
            entPerNam = nameEntry;
            detailsStack.Children.Add(nameEntry);
            detailsStack.Children.Add(CreateSeparator());

            detailsStack.Children.Add(CreateFieldLabel("بيان أو عنوان"));
            Entry addressEntry = CreateFieldEntry("بيان أو عنوان", "FontOpcSmall");
            entPerAdd = addressEntry;
            addressEntry.HeightRequest = 70;
            detailsStack.Children.Add(addressEntry);
            detailsStack.Children.Add(CreateSeparator());

            StackLayout typeStack = CreateCardStack();
            typeStack.Children.Add(CreateFieldLabel("نوع الحساب"));

            Picker typePicker = new Picker {
                Title = "نوع الحساب",
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            slcUsrTypXTrgt = typePicker;
            typePicker.SetDynamicResource(Picker.TitleColorProperty, "PlcHldClr");
            typePicker.SetBinding(Picker.FontSizeProperty, "FontOpcMedium");
            typePicker.SetDynamicResource(BackgroundColorProperty, "Record2ndClr");
            typePicker.SetDynamicResource(Picker.TextColorProperty, "RecordFnt1Clr");
            typePicker.SelectedIndexChanged += slcUsrTypXTrgt_SelectedIndexChanged;
            typePicker.ItemDisplayBinding = new Binding("STRX_A");
            typeStack.Children.Add(typePicker);
            detailsStack.Children.Add(typeStack);

            BoxView typeSeparator = new BoxView {
                WidthRequest = 200,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Red
            };
            Grid.SetRow(typeSeparator, 2);
            typeSeparator.SetBinding(HeightRequestProperty, "FontOpcX2X");
            detailsStack.Children.Add(typeSeparator);

            detailsStack.Children.Add(CreateFieldLabel("كلمة المرور"));
            Entry passwordEntry = CreateFieldEntry("كلمة المرور", "FontOpcMedium");
            entPerPass = passwordEntry;
            passwordEntry.Keyboard = Keyboard.Numeric;
            detailsStack.Children.Add(passwordEntry);

            detailsFrame.Content = detailsStack;
            formGrid.Children.Add(detailsFrame);

            // Submit
            Frame submitFrame = new Frame {
                HasShadow = true,
                Margin = new Thickness(50, 5, 50, 5),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(submitFrame, 3);
            submitFrame.SetDynamicResource(BackgroundColorProperty, "DrkMinClr");
            submitFrame.SetDynamicResource(Frame.BorderColorProperty, "ntXbClr");
            submitFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX5X");
            submitFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            StackLayout submitStack = CreateCardStack();
            StackLayout submitRow = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            submitRow.SetBinding(StackLayout.SpacingProperty, "FontOpcX10X");

            ImageButton sendButton = new ImageButton {
                Source = ImageSource.FromFile("Send.png"),
                BackgroundColor = Color.Transparent,
                WidthRequest = 33,
                HeightRequest = 33
            };
            SendIcn = sendButton;
            sendButton.Clicked += SendIcn_Clicked;
            submitRow.Children.Add(sendButton);

            Label sendLabel = new Label {
                Text = "تنفيذ",
                VerticalTextAlignment = TextAlignment.Center
            };
            sendLabel.SetDynamicResource(Label.TextColorProperty, "ntXcClr");
            sendLabel.SetBinding(Label.FontSizeProperty, "FontOpcMedium");
            submitRow.Children.Add(sendLabel);

            submitStack.Children.Add(submitRow);
            submitFrame.Content = submitStack;
            formGrid.Children.Add(submitFrame);

            outerGrid.Children.Add(formGrid);
            bodyStack.Children.Add(outerGrid);
            pageGrid.Children.Add(bodyStack);
            rootGrid.Children.Add(pageGrid);

            // Navigation buttons
            ImageButton backButton = new ImageButton {
                Source = ImageSource.FromFile("arr2back.png"),
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(20, 70),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            arr2back = backButton;
            backButton.SetBinding(WidthRequestProperty, "FontOpcX20X");
            backButton.SetBinding(HeightRequestProperty, "FontOpcX20X");
            backButton.Clicked += arr2back_Clicked;
            rootGrid.Children.Add(backButton);

            ImageButton infoButton = new ImageButton {
                Source = ImageSource.FromFile("ic_infoR.png"),
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(0, 70, 20, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start
            };
            PgInfo = infoButton;
            infoButton.SetBinding(WidthRequestProperty, "FontOpcX20X");
            infoButton.SetBinding(HeightRequestProperty, "FontOpcX20X");
            infoButton.Clicked += PgInfo_Clicked;
            rootGrid.Children.Add(infoButton);

            // Hidden state holders
            Label agentTypeLabel = new Label {
                IsVisible = false,
                Text = "",
                FontAttributes = FontAttributes.None,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            xAgTyp = agentTypeLabel;
            agentTypeLabel.SetDynamicResource(Label.TextColorProperty, "DrkFnt3thClr");
            agentTypeLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            rootGrid.Children.Add(agentTypeLabel);

            Entry accountIdEntry = CreateHiddenEntry();
            EntAccID = accountIdEntry;
            rootGrid.Children.Add(accountIdEntry);

            Entry operationTypeEntry = CreateHiddenEntry();
            EntOpTYPno = operationTypeEntry;
            rootGrid.Children.Add(operationTypeEntry);

            Entry userTypeEntry = CreateHiddenEntry();
            EntUsrTypXTrgt = userTypeEntry;
            rootGrid.Children.Add(userTypeEntry);

            Label userNameLabel = new Label {
                IsVisible = false,
                Text = "",
                FontAttributes = FontAttributes.None,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            xUsrNam = userNameLabel;
            userNameLabel.SetDynamicResource(Label.TextColorProperty, "DrkFnt3thClr");
            userNameLabel.SetBinding(Label.FontSizeProperty, "FontOpcUsrNamSiz");
            rootGrid.Children.Add(userNameLabel);

            // Connection indicator
            Frame connectionFrame = new Frame {
                BackgroundColor = Color.Transparent,
                HasShadow = false,
                Opacity = 0,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End
            };
            lblConnct = connectionFrame;
            connectionFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
            connectionFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
            connectionFrame.SetBinding(View.MarginProperty, "FontOpcX5X");
            connectionFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            Image offlineImage = new Image {
                Source = ImageSource.FromFile("Offline.png"),
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            offlineImage.SetBinding(WidthRequestProperty, "FontOpcX30X");
            offlineImage.SetBinding(HeightRequestProperty, "FontOpcX30X");
            offlineImage.SetBinding(View.MarginProperty, "FontOpcX2X");
            connectionFrame.Content = offlineImage;
            rootGrid.Children.Add(connectionFrame);

            // Busy indicator
            StackLayout busyStack = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            busyStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX10X");

            ActivityIndicator busyIndicator = new ActivityIndicator();
            busyIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "ActrBuayClr");
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            busyIndicator.SetBinding(IsVisibleProperty, "IsBusy");
            busyStack.Children.Add(busyIndicator);
            rootGrid.Children.Add(busyStack);

            Content = rootGrid;
        }

        /// <summary>
        /// cornerRadiusPath is a binding path name, not a radius value, and the padding is fixed at
        /// 20.
        /// </summary>
        private static Frame CreateCardFrame(Thickness margin, string cornerRadiusPath) {
            Frame frame = new Frame {
                HasShadow = true,
                Margin = margin,
                Padding = new Thickness(20),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            frame.SetDynamicResource(BackgroundColorProperty, "DrkMinClr");
            frame.SetDynamicResource(Frame.BorderColorProperty, "ntXbClr");
            frame.SetBinding(Frame.CornerRadiusProperty, cornerRadiusPath);
            return frame;
        }

        private static StackLayout CreateCardStack() {
            StackLayout stack = new StackLayout {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            stack.SetDynamicResource(BackgroundColorProperty, "DrkMinClr");
            return stack;
        }

        private static Label CreateFieldLabel(string text) {
            Label label = new Label {
                Text = text,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            label.SetDynamicResource(Label.TextColorProperty, "DrkFnt2ndClr");
            label.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            return label;
        }

        /// <summary>
        /// fontSizePath picks which bound font size the entry uses, for example FontOpcSmall for
        /// the taller description field.
        /// </summary>
        private static Entry CreateFieldEntry(string placeholder, string fontSizePath) {
            Entry entry = new Entry {
                Placeholder = placeholder,
                PlaceholderColor = Color.Silver,
                HorizontalTextAlignment = TextAlignment.Center
            };
            entry.SetBinding(Entry.FontSizeProperty, fontSizePath);
            entry.SetDynamicResource(BackgroundColorProperty, "Record2ndClr");
            entry.SetDynamicResource(Entry.TextColorProperty, "RecordFnt1Clr");
            return entry;
        }

        private static BoxView CreateSeparator() {
            BoxView separator = new BoxView {
                HeightRequest = 1,
                WidthRequest = 200,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Red
            };
            Grid.SetRow(separator, 2);
            return separator;
        }

        private static Entry CreateHiddenEntry() {
            Entry entry = new Entry {
                IsVisible = false,
                WidthRequest = 200,
                BackgroundColor = Color.Red,
                TextColor = Color.White
            };
            entry.SetBinding(Entry.FontSizeProperty, "FontOpcMedium");
            return entry;
        }
    }
}
