/*
 * Builds a popup form in code for editing a custom search: hidden account and file numbers, title,
 * description, source, bound range labels, a publishing warning, type picker with save, back and
 * delete buttons, and a busy indicator.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using QuraanWordsAna.ViewModels;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_16_upd : PopupPage
    {
        private ResourceDictionary ResourceFile;
        private Entry entAccNo;
        private Entry entFilNo;
        private Entry TPgNotXBy;
        private Editor TPgNotX;
        private Entry entFilBy;
        private Picker slcDescTyp;
        private ImageButton SendIcn;
        private ImageButton arr2back;
        private ImageButton SendDel;
        /// <summary>
        /// Hidden and added to the form grid with no row set, so it defaults to row 0 under the
        /// header.
        /// </summary>
        private Entry EntDescTyp;

        public Op_page_16_upd()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            ResourceFile = new ResourceDictionary();
            Resources = ResourceFile;

            var rootGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(30, 0, 30, 90)
            };

            var formGrid = new Grid { VerticalOptions = LayoutOptions.Center };
            for (int i = 0; i < 8; i++)
            {
                formGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            // Row 0: header with hidden account and file numbers
            var headerFrame = new Frame
            {
                IsVisible = true,
                HasShadow = true,
                Margin = new Thickness(20, 0, 20, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(headerFrame, 0);
            headerFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_BgClr");
            headerFrame.SetDynamicResource(Frame.BorderColorProperty, "MsgAlrm_BrdClr");
            headerFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
            headerFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            var headerStack = new StackLayout { Orientation = StackOrientation.Vertical };
            headerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            var titleLabel = new Label
            {
                Text = "تعديل بحث مخصص",
                HorizontalTextAlignment = TextAlignment.Center
            };
            titleLabel.SetBinding(Label.FontSizeProperty, "FontOpcMedium");
            titleLabel.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_FnClr");
            headerStack.Children.Add(titleLabel);

            entAccNo = new Entry
            {
                IsVisible = false,
                Text = "",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            entAccNo.SetDynamicResource(Entry.TextColorProperty, "ntXcClr");
            entAccNo.SetBinding(Entry.FontSizeProperty, "FontOpcSmall");
            headerStack.Children.Add(entAccNo);

            entFilNo = new Entry
            {
                IsVisible = false,
                Text = "",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            entFilNo.SetDynamicResource(Entry.TextColorProperty, "ntXcClr");
            entFilNo.SetBinding(Entry.FontSizeProperty, "FontOpcSmall");
            headerStack.Children.Add(entFilNo);

            headerFrame.Content = headerStack;
            formGrid.Children.Add(headerFrame);

            // Row 1: title, description, source and scope
            var noteFrame = new Frame
            {
                IsVisible = true,
                HasShadow = true,
                Margin = new Thickness(20, 0, 20, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(noteFrame, 1);
            noteFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_BgClr");
            noteFrame.SetDynamicResource(Frame.BorderColorProperty, "MsgAlrm_BrdClr");
            noteFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
            noteFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX15X");

            var noteStack = new StackLayout { Orientation = StackOrientation.Vertical };
            noteStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");

            TPgNotXBy = new Entry
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Placeholder = "عنوان مختصر",
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            TPgNotXBy.SetBinding(Entry.FontSizeProperty, "FontOpcSmall");
            TPgNotXBy.SetDynamicResource(Entry.PlaceholderColorProperty, "PlcHldClr");
            TPgNotXBy.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk2ndClr");
            TPgNotXBy.SetDynamicResource(Entry.TextColorProperty, "DrkFntMinClr");
            noteStack.Children.Add(TPgNotXBy);

            TPgNotX = new Editor
            {
                Placeholder = "بيان البحث",
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            TPgNotX.SetBinding(Editor.FontSizeProperty, "FontOpcSmall");
            TPgNotX.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX100X");
            TPgNotX.SetDynamicResource(Editor.PlaceholderColorProperty, "PlcHldClr");
            TPgNotX.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk2ndClr");
            TPgNotX.SetDynamicResource(Editor.TextColorProperty, "DrkFntMinClr");
            noteStack.Children.Add(TPgNotX);

            var separator = new BoxView
            {
                BackgroundColor = Color.Red,
                Margin = new Thickness(0, 5, 0, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            separator.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX2X");
            noteStack.Children.Add(separator);

            var sourceStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            sourceStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            sourceStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            entFilBy = new Entry
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Placeholder = "المصدر - بواسطة",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            entFilBy.SetBinding(Entry.FontSizeProperty, "FontOpcSmall");
            entFilBy.SetDynamicResource(Entry.PlaceholderColorProperty, "PlcHldClr");
            entFilBy.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk2ndClr");
            entFilBy.SetDynamicResource(Entry.TextColorProperty, "DrkFntMinClr");
            sourceStack.Children.Add(entFilBy);
            noteStack.Children.Add(sourceStack);

            var rangeStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 5, 0, 0)
            };
            rangeStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            rangeStack.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_BgClr");

            var toWordLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            toWordLabel.SetBinding(Label.TextProperty, "TWOxRTGB");
            toWordLabel.SetBinding(Label.FontSizeProperty, "FontOpcMicro");
            toWordLabel.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_FnClr");
            rangeStack.Children.Add(toWordLabel);

            var fromWordLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            fromWordLabel.SetBinding(Label.TextProperty, "FWOxRFGB");
            fromWordLabel.SetBinding(Label.FontSizeProperty, "FontOpcMicro");
            fromWordLabel.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_FnClr");
            rangeStack.Children.Add(fromWordLabel);

            var rangeLabel = new Label
            {
                Text = "نطاق",
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            rangeLabel.SetBinding(Label.FontSizeProperty, "FontOpcMicro");
            rangeLabel.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_FnClr");
            rangeStack.Children.Add(rangeLabel);

            var toAyaLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            toAyaLabel.SetBinding(Label.TextProperty, "TWOxRTGA");
            toAyaLabel.SetBinding(Label.FontSizeProperty, "FontOpcMicro");
            toAyaLabel.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_FnClr");
            rangeStack.Children.Add(toAyaLabel);

            var fromAyaLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            fromAyaLabel.SetBinding(Label.TextProperty, "FWOxRFGA");
            fromAyaLabel.SetBinding(Label.FontSizeProperty, "FontOpcMicro");
            fromAyaLabel.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_FnClr");
            rangeStack.Children.Add(fromAyaLabel);

            noteStack.Children.Add(rangeStack);
            noteFrame.Content = noteStack;
            formGrid.Children.Add(noteFrame);

            // Row 2: warning shown while the note is published
            var publishedFrame = new Frame
            {
                BackgroundColor = Color.Black,
                BorderColor = Color.White,
                HasShadow = true,
                Margin = new Thickness(5, 0, 5, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(publishedFrame, 2);
            publishedFrame.SetBinding(VisualElement.IsVisibleProperty, "IsDescOk");
            publishedFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            publishedFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            var publishedStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            publishedStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
            publishedStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");

            var publishedLabel = new Label
            {
                Text = "البحث قيد النشر ... في حال قمت بالتعديل سيتم الغاء النشر حتى يتم مراجعة التعديل والموافقة عليه",
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            publishedLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            publishedStack.Children.Add(publishedLabel);

            publishedFrame.Content = publishedStack;
            formGrid.Children.Add(publishedFrame);

            // Row 3: note type and save
            var saveFrame = new Frame
            {
                IsVisible = true,
                HasShadow = true,
                Margin = new Thickness(50, 0, 50, 20),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(saveFrame, 3);
            saveFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
            saveFrame.SetDynamicResource(Frame.BorderColorProperty, "MsgAlrm_BrdClr");
            saveFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
            saveFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            var saveOuterStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            saveOuterStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            var saveStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            saveStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            slcDescTyp = new Picker
            {
                Title = "نوع الملاحظة",
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            slcDescTyp.SetBinding(VisualElement.IsEnabledProperty, "UsrCanRef");
            slcDescTyp.SetDynamicResource(Picker.TitleColorProperty, "PlcHldClr");
            slcDescTyp.SetBinding(Picker.FontSizeProperty, "FontOpcMicro");
            slcDescTyp.SetDynamicResource(Picker.TextColorProperty, "DrkFntMinClr");
            slcDescTyp.SelectedIndexChanged += slcDescTyp_SelectedIndexChanged;
            saveStack.Children.Add(slcDescTyp);

            SendIcn = new ImageButton
            {
                Source = "Send.png",
                BackgroundColor = Color.Transparent,
                WidthRequest = 33,
                HeightRequest = 33,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            SendIcn.Clicked += SendIcn_Clicked;
            saveStack.Children.Add(SendIcn);

            var saveLabel = new Label
            {
                Text = "حفظ",
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            saveLabel.SetDynamicResource(Label.TextColorProperty, "DrkFntMinClr");
            saveLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            saveStack.Children.Add(saveLabel);

            saveOuterStack.Children.Add(saveStack);
            saveFrame.Content = saveOuterStack;
            formGrid.Children.Add(saveFrame);

            // Row 4: back
            var backFrame = new Frame
            {
                BackgroundColor = Color.Transparent,
                HasShadow = true,
                Margin = new Thickness(70, 0, 70, 10),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(backFrame, 4);
            backFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX15X");
            backFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");

            var backStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            backStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            arr2back = new ImageButton
            {
                Source = "arr2back.png",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.Transparent
            };
            arr2back.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX25X");
            arr2back.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX25X");
            arr2back.Clicked += ImageButton_Clicked;
            backStack.Children.Add(arr2back);

            backFrame.Content = backStack;
            formGrid.Children.Add(backFrame);

            // Row 5: final delete
            var deleteFrame = new Frame
            {
                IsVisible = true,
                HasShadow = true,
                Margin = new Thickness(50, 0, 50, 30),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(deleteFrame, 5);
            deleteFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk2ndClr");
            deleteFrame.SetDynamicResource(Frame.BorderColorProperty, "MsgAlrm_BrdClr");
            deleteFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
            deleteFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            var deleteStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            deleteStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            var finalLabel = new Label
            {
                Text = "نهائي",
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            finalLabel.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_FnClr");
            finalLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            deleteStack.Children.Add(finalLabel);

            SendDel = new ImageButton
            {
                Source = "xPtn.png",
                BackgroundColor = Color.Transparent,
                WidthRequest = 33,
                HeightRequest = 33,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            SendDel.Clicked += SendDel_Clicked;
            deleteStack.Children.Add(SendDel);

            var deleteLabel = new Label
            {
                Text = "حذف",
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            deleteLabel.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_FnClr");
            deleteLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            deleteStack.Children.Add(deleteLabel);

            deleteFrame.Content = deleteStack;
            formGrid.Children.Add(deleteFrame);

            EntDescTyp = new Entry
            {
                IsVisible = false,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            EntDescTyp.SetBinding(Entry.FontSizeProperty, "FontOpcMicro");
            EntDescTyp.SetDynamicResource(Entry.TextColorProperty, "DrkFnt2ndClr");
            formGrid.Children.Add(EntDescTyp);

            rootGrid.Children.Add(formGrid);

            var busyStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            busyStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            var busyIndicator = new ActivityIndicator();
            busyIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "ActrBuayClr");
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            busyStack.Children.Add(busyIndicator);

            rootGrid.Children.Add(busyStack);

            Content = rootGrid;
        }
    }
}
