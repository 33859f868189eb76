/*
 * Builds the popup entirely in code as one grid that stacks a bound message carousel, a spinner, a
 * close button, hidden entries, a reply panel and a zoom image.
 */
using Xamarin.Forms;
using Rg.Plugins.Popup.Pages;
using QuraanWordsAna.Converters;

namespace QuraanWordsAna.Views
{
    public partial class APopupMsgAlarm : PopupPage
    {
        private ResourceDictionary ResourceFile;
        private CarouselView ItemsListView;
        private IndicatorView indicatorView;
        private ActivityIndicator activityIndicator;
        private ImageButton arr2back;
        private Entry EntUri;
        private Entry entanaStep;
        private Entry entAccNo;
        private Entry usrXtyP;
        private Entry entOpXno;
        private Entry entMsgRepX;
        private Entry entCurPosX;
        private Label OpTypCap;
        private ImageButton arrSav;
        private CheckBox MsgShw;
        private Entry EntNotX;
        private Frame frmMltyMsg;
        private Label QuSaveNotN;
        private ImageButton ImgXzoom;

        /// <summary>
        /// Every child shares the grid's single cell, so later children draw over earlier ones; the
        /// zoom image, added last, covers everything while ImZom is true.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceFile = new ResourceDictionary();
            ResourceFile.Add("OneToFalseConverter", new OneToFalseConverter());
            Resources = ResourceFile;
            BackgroundColor = Color.Transparent;

            Grid grdMain = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            //------ carousel of messages with its indicator ------
            StackLayout stkItems = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(5, 90, 5, 60)
            };
            stkItems.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            stkItems.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");

            ItemsListView = new CarouselView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ItemTemplate = CreateMessageTemplate()
            };
            ItemsListView.SetBinding(ItemsView.ItemsSourceProperty, "Items");
            ItemsListView.CurrentItemChanged += OnCurrentItemChanged;
            stkItems.Children.Add(ItemsListView);

            indicatorView = new IndicatorView
            {
                MaximumVisible = 6,
                IndicatorColor = Color.White,
                SelectedIndicatorColor = Color.Red,
                BackgroundColor = Color.Black,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End
            };
            indicatorView.SetBinding(View.MarginProperty, "FontOpcX5X");
            stkItems.Children.Add(indicatorView);
            grdMain.Children.Add(stkItems);

            //------ busy indicator ------
            StackLayout stkBusy = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            stkBusy.SetBinding(StackLayout.SpacingProperty, "FontOpcX10X");

            activityIndicator = new ActivityIndicator();
            activityIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "ActrBuayClr");
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            activityIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            stkBusy.Children.Add(activityIndicator);
            grdMain.Children.Add(stkBusy);

            //------ close button ------
            arr2back = new ImageButton
            {
                Margin = new Thickness(20, 0, 20, 0),
                Source = "xPtn.png",
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 55,
                HeightRequest = 55
            };
            arr2back.SetBinding(ImageButton.PaddingProperty, "FontOpcX10X");
            arr2back.Clicked += ImageButton_Clicked;
            grdMain.Children.Add(arr2back);

            //------ hidden fields ------
            EntUri = new Entry
            {
                IsVisible = false,
                HeightRequest = 40,
                BackgroundColor = Color.Black,
                TextColor = Color.White
            };
            grdMain.Children.Add(EntUri);

            entanaStep = new Entry
            {
                IsVisible = false,
                Text = "",
                HeightRequest = 55,
                WidthRequest = 250,
                Margin = new Thickness(20, 60, 20, 0),
                TextColor = Color.Black,
                BackgroundColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End
            };
            entanaStep.SetBinding(Entry.FontSizeProperty, "FontOpcMedium");
            grdMain.Children.Add(entanaStep);

            entAccNo = new Entry
            {
                IsVisible = false,
                Text = "",
                HeightRequest = 55,
                WidthRequest = 250,
                Margin = new Thickness(20, 60, 20, 0),
                TextColor = Color.Black,
                BackgroundColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End
            };
            entAccNo.SetBinding(Entry.FontSizeProperty, "FontOpcMedium");
            grdMain.Children.Add(entAccNo);

            usrXtyP = new Entry
            {
                IsVisible = false,
                Text = "",
                HeightRequest = 55,
                WidthRequest = 250,
                Margin = new Thickness(20, 60, 20, 0),
                TextColor = Color.Black,
                BackgroundColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End
            };
            usrXtyP.SetBinding(Entry.FontSizeProperty, "FontOpcMedium");
            grdMain.Children.Add(usrXtyP);

            entOpXno = new Entry
            {
                IsVisible = false,
                Text = "",
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            entOpXno.SetBinding(Entry.FontSizeProperty, "FontOpcSmall");
            entOpXno.SetDynamicResource(Entry.PlaceholderColorProperty, "PlcHldClr");
            entOpXno.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
            entOpXno.SetDynamicResource(Entry.TextColorProperty, "DrkFntMinClr");
            grdMain.Children.Add(entOpXno);

            entMsgRepX = new Entry
            {
                IsVisible = false,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            entMsgRepX.SetBinding(Entry.TextProperty, "MsgRepX", BindingMode.TwoWay);
            entMsgRepX.SetBinding(Entry.FontSizeProperty, "FontOpcSmall");
            entMsgRepX.SetDynamicResource(Entry.PlaceholderColorProperty, "PlcHldClr");
            entMsgRepX.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
            entMsgRepX.SetDynamicResource(Entry.TextColorProperty, "DrkFntMinClr");
            grdMain.Children.Add(entMsgRepX);

            entCurPosX = new Entry
            {
                IsVisible = false,
                Text = "",
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            entCurPosX.SetBinding(Entry.FontSizeProperty, "FontOpcSmall");
            entCurPosX.SetDynamicResource(Entry.PlaceholderColorProperty, "PlcHldClr");
            entCurPosX.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
            entCurPosX.SetDynamicResource(Entry.TextColorProperty, "DrkFntMinClr");
            grdMain.Children.Add(entCurPosX);

            OpTypCap = new Label
            {
                IsVisible = false,
                Text = "",
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            OpTypCap.SetBinding(Label.FontSizeProperty, "FontOpcMedium");
            OpTypCap.SetDynamicResource(Label.TextColorProperty, "DrkFntMinClr");
            grdMain.Children.Add(OpTypCap);

            //------ reply area ------
            MsgShw = new CheckBox
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            MsgShw.SetBinding(CheckBox.IsCheckedProperty, "MsgShw", BindingMode.TwoWay);
            MsgShw.CheckedChanged += MsgShw_CheckedChanged;

            Frame frmReply = new Frame
            {
                CornerRadius = 25f,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            frmReply.SetBinding(View.MarginProperty, "FontOpcX10X");
            frmReply.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");

            StackLayout stkReply = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            stkReply.SetBinding(StackLayout.SpacingProperty, "FontOpcX10X");

            Frame frmReplyIn = new Frame
            {
                Opacity = 0.95,
                BorderColor = Color.Red,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            frmReplyIn.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
            frmReplyIn.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");
            frmReplyIn.SetDynamicResource(VisualElement.BackgroundColorProperty, "ntXbClr");

            StackLayout stkReplyIn = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            stkReplyIn.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
            stkReplyIn.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            // send button, shown only when the message is marked as seen
            Frame frmSend = new Frame
            {
                Opacity = 0.95,
                BorderColor = Color.Red,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            frmSend.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsChecked", source: MsgShw));
            frmSend.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX100X");
            frmSend.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
            frmSend.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");
            frmSend.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");

            StackLayout stkSendOut = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0, 5, 0, 0),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            stkSendOut.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            stkSendOut.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            StackLayout stkSend = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            stkSend.SetBinding(StackLayout.SpacingProperty, "FontOpcX10X");
            stkSend.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            arrSav = new ImageButton
            {
                Source = "Send.png",
                BackgroundColor = Color.Transparent
            };
            arrSav.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX20X");
            arrSav.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX20X");
            arrSav.Clicked += arrSav_Clicked;
            stkSend.Children.Add(arrSav);

            Label lblSend = new Label
            {
                Text = "ارسال",
                VerticalTextAlignment = TextAlignment.Center
            };
            lblSend.SetDynamicResource(Label.TextColorProperty, "ntXcClr");
            lblSend.SetBinding(Label.FontSizeProperty, "FontOpcMicro");
            stkSend.Children.Add(lblSend);

            stkSendOut.Children.Add(stkSend);
            frmSend.Content = stkSendOut;
            stkReplyIn.Children.Add(frmSend);

            StackLayout stkNote = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                WidthRequest = 200,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            stkNote.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");

            StackLayout stkSeen = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            stkSeen.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
            stkSeen.Children.Add(MsgShw);

            Label lblSeen = new Label
            {
                Text = "تم الاطلاع .. لا تعرضها مرة أخرى",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            lblSeen.SetBinding(Label.FontSizeProperty, "FontOpcMicro");
            lblSeen.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_FnClr");
            stkSeen.Children.Add(lblSeen);
            stkNote.Children.Add(stkSeen);

            StackLayout stkNoteText = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            stkNoteText.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsChecked", source: MsgShw));
            stkNoteText.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            EntNotX = new Entry
            {
                Placeholder = "اكتب رد أو ملاحظة",
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            EntNotX.SetBinding(Entry.FontSizeProperty, "FontOpcSmall");
            EntNotX.SetDynamicResource(Entry.PlaceholderColorProperty, "PlcHldClr");
            EntNotX.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_MsgBgClr");
            EntNotX.SetDynamicResource(Entry.TextColorProperty, "MsgAlrm_FnClr");
            stkNoteText.Children.Add(EntNotX);
            stkNote.Children.Add(stkNoteText);

            stkReplyIn.Children.Add(stkNote);
            frmReplyIn.Content = stkReplyIn;
            stkReply.Children.Add(frmReplyIn);
            frmReply.Content = stkReply;
            grdMain.Children.Add(frmReply);

            //------ hint for more than one message ------
            frmMltyMsg = new Frame
            {
                HasShadow = true,
                Margin = new Thickness(10, 50, 20, 5),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            frmMltyMsg.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_BgClr");
            frmMltyMsg.SetBinding(Frame.CornerRadiusProperty, "FontOpcX5X");
            frmMltyMsg.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX10X");

            StackLayout stkMltyMsg = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            stkMltyMsg.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");

            QuSaveNotN = new Label
            {
                Text = "لديك أكثر من رسالة .. اسحب الى اليمين أو الشمال",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            QuSaveNotN.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            QuSaveNotN.SetDynamicResource(Label.TextColorProperty, "ntXcClr");
            stkMltyMsg.Children.Add(QuSaveNotN);
            frmMltyMsg.Content = stkMltyMsg;
            grdMain.Children.Add(frmMltyMsg);

            //------ zoomed image ------
            ImgXzoom = new ImageButton
            {
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            ImgXzoom.SetBinding(VisualElement.IsVisibleProperty, "ImZom");
            ImgXzoom.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
            ImgXzoom.Clicked += ImgXzoom_Clicked;
            grdMain.Children.Add(ImgXzoom);

            Content = grdMain;
        }
    }
}
