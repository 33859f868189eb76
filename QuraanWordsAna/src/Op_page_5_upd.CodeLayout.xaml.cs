/*
 * Builds the edit popup's layout in code: framed rows for header, text fields, a warning shown
 * while IsDescOk is true, and save, back and delete controls, with a busy indicator overlaid in
 * the same outer grid cell.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using QuraanWordsAna.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_5_upd : Rg.Plugins.Popup.Pages.PopupPage
    {
        private ResourceDictionary ResourceFile;
        /// <summary>
        /// entAccNo, entFilNo and EntDescTyp are created hidden, so they can hold values without
        /// being shown.
        /// </summary>
        private Entry entAccNo, entFilNo, TPgNotXBy, entFilBy, EntDescTyp;
        private Editor TPgNotX;
        private Picker slcDescTyp;
        private ImageButton SendIcn, arr2back, SendDel;

        private void InitializeComponent()
        {
            ResourceFile = new ResourceDictionary();
            Resources = ResourceFile;

            var outerGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(30, 0, 30, 90)
            };

            var contentGrid = new Grid { VerticalOptions = LayoutOptions.Center };
            for (int i = 0; i < 8; i++)
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Row 0: header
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
            headerFrame.SetBinding(Frame.CornerRadiusProperty, new Binding("FontOpcX20X"));
            headerFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX2X"));

            var headerStack = new StackLayout { Orientation = StackOrientation.Vertical };
            headerStack.SetBinding(StackLayout.SpacingProperty, new Binding("FontOpcX5X"));

            var titleLabel = new Label
            {
                Text = "تعديل بحث",
                HorizontalTextAlignment = TextAlignment.Center
            };
            titleLabel.SetBinding(Label.FontSizeProperty, new Binding("FontOpcMedium"));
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
            entAccNo.SetBinding(Entry.FontSizeProperty, new Binding("FontOpcSmall"));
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
            entFilNo.SetBinding(Entry.FontSizeProperty, new Binding("FontOpcSmall"));
            headerStack.Children.Add(entFilNo);

            headerFrame.Content = headerStack;
            contentGrid.Children.Add(headerFrame);

            // Row 1: title, text and source
            var editFrame = new Frame
            {
                IsVisible = true,
                HasShadow = true,
                Margin = new Thickness(20, 0, 20, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(editFrame, 1);
            editFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_BgClr");
            editFrame.SetDynamicResource(Frame.BorderColorProperty, "MsgAlrm_BrdClr");
            editFrame.SetBinding(Frame.CornerRadiusProperty, new Binding("FontOpcX20X"));
            editFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX15X"));

            var editStack = new StackLayout { Orientation = StackOrientation.Vertical };
            editStack.SetBinding(StackLayout.SpacingProperty, new Binding("FontOpcX2X"));

            TPgNotXBy = new Entry
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Placeholder = "عنوان مختصر",
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            TPgNotXBy.SetBinding(Entry.FontSizeProperty, new Binding("FontOpcSmall"));
            TPgNotXBy.SetDynamicResource(Entry.PlaceholderColorProperty, "PlcHldClr");
            TPgNotXBy.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk2ndClr");
            TPgNotXBy.SetDynamicResource(Entry.TextColorProperty, "DrkFntMinClr");
            editStack.Children.Add(TPgNotXBy);

            TPgNotX = new Editor
            {
                Placeholder = "بيان البحث",
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            TPgNotX.SetBinding(Editor.FontSizeProperty, new Binding("FontOpcSmall"));
            TPgNotX.SetBinding(VisualElement.HeightRequestProperty, new Binding("FontOpcX100X"));
            TPgNotX.SetDynamicResource(Editor.PlaceholderColorProperty, "PlcHldClr");
            TPgNotX.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk2ndClr");
            TPgNotX.SetDynamicResource(Editor.TextColorProperty, "DrkFntMinClr");
            editStack.Children.Add(TPgNotX);

            var separator = new BoxView
            {
                BackgroundColor = Color.Red,
                WidthRequest = 200,
                Margin = new Thickness(0, 5, 0, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            separator.SetBinding(VisualElement.HeightRequestProperty, new Binding("FontOpcX2X"));
            editStack.Children.Add(separator);

            var sourceStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            sourceStack.SetBinding(StackLayout.SpacingProperty, new Binding("FontOpcX2X"));
            sourceStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX2X"));

            entFilBy = new Entry
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Placeholder = "المصدر - بواسطة",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            entFilBy.SetBinding(Entry.FontSizeProperty, new Binding("FontOpcSmall"));
            entFilBy.SetDynamicResource(Entry.PlaceholderColorProperty, "PlcHldClr");
            entFilBy.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk2ndClr");
            entFilBy.SetDynamicResource(Entry.TextColorProperty, "DrkFntMinClr");
            sourceStack.Children.Add(entFilBy);

            editStack.Children.Add(sourceStack);
            editFrame.Content = editStack;
            contentGrid.Children.Add(editFrame);

            // Row 2: published warning
            var warningFrame = new Frame
            {
                BackgroundColor = Color.Black,
                BorderColor = Color.White,
                HasShadow = true,
                Margin = new Thickness(5, 0, 5, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(warningFrame, 2);
            warningFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDescOk"));
            warningFrame.SetBinding(Frame.CornerRadiusProperty, new Binding("FontOpcX3X"));
            warningFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX2X"));

            var warningStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            warningStack.SetBinding(StackLayout.SpacingProperty, new Binding("FontOpcX5X"));
            warningStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX5X"));

            var warningLabel = new Label
            {
                Text = "البحث قيد النشر ... في حال قمت بالتعديل سيتم الغاء النشر حتى يتم مراجعة التعديل والموافقة عليه",
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            warningLabel.SetBinding(Label.FontSizeProperty, new Binding("FontOpcSmall"));
            warningStack.Children.Add(warningLabel);

            warningFrame.Content = warningStack;
            contentGrid.Children.Add(warningFrame);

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
            saveFrame.SetBinding(Frame.CornerRadiusProperty, new Binding("FontOpcX20X"));
            saveFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX2X"));

            var saveOuterStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            saveOuterStack.SetBinding(StackLayout.SpacingProperty, new Binding("FontOpcX5X"));

            var saveStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            saveStack.SetBinding(StackLayout.SpacingProperty, new Binding("FontOpcX5X"));

            slcDescTyp = new Picker
            {
                Title = "نوع الملاحظة",
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            slcDescTyp.SetBinding(VisualElement.IsEnabledProperty, new Binding("UsrCanRef"));
            slcDescTyp.SetDynamicResource(Picker.TitleColorProperty, "PlcHldClr");
            slcDescTyp.SetBinding(Picker.FontSizeProperty, new Binding("FontOpcMicro"));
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
            saveLabel.SetBinding(Label.FontSizeProperty, new Binding("FontOpcSmall"));
            saveStack.Children.Add(saveLabel);

            saveOuterStack.Children.Add(saveStack);
            saveFrame.Content = saveOuterStack;
            contentGrid.Children.Add(saveFrame);

            // Row 4: back
            var backFrame = new Frame
            {
                BackgroundColor = Color.Transparent,
                HasShadow = true,
                Margin = new Thickness(70, 0, 70, 30),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(backFrame, 4);
            backFrame.SetBinding(Frame.CornerRadiusProperty, new Binding("FontOpcX15X"));
            backFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX5X"));

            var backStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            backStack.SetBinding(StackLayout.SpacingProperty, new Binding("FontOpcX5X"));

            arr2back = new ImageButton
            {
                Source = "arr2back.png",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.Transparent
            };
            arr2back.SetBinding(VisualElement.WidthRequestProperty, new Binding("FontOpcX25X"));
            arr2back.SetBinding(VisualElement.HeightRequestProperty, new Binding("FontOpcX25X"));
            arr2back.Clicked += ImageButton_Clicked;
            backStack.Children.Add(arr2back);

            backFrame.Content = backStack;
            contentGrid.Children.Add(backFrame);

            // Row 5: final and delete
            var deleteFrame = new Frame
            {
                IsVisible = true,
                HasShadow = true,
                Margin = new Thickness(50, 0, 50, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(deleteFrame, 5);
            deleteFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk2ndClr");
            deleteFrame.SetDynamicResource(Frame.BorderColorProperty, "MsgAlrm_BrdClr");
            deleteFrame.SetBinding(Frame.CornerRadiusProperty, new Binding("FontOpcX20X"));
            deleteFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX2X"));

            var deleteStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            deleteStack.SetBinding(StackLayout.SpacingProperty, new Binding("FontOpcX5X"));

            var finalLabel = new Label
            {
                Text = "نهائي",
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            finalLabel.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_FnClr");
            finalLabel.SetBinding(Label.FontSizeProperty, new Binding("FontOpcSmall"));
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
            deleteLabel.SetBinding(Label.FontSizeProperty, new Binding("FontOpcSmall"));
            deleteStack.Children.Add(deleteLabel);

            deleteFrame.Content = deleteStack;
            contentGrid.Children.Add(deleteFrame);

            // Hidden note type holder
            EntDescTyp = new Entry
            {
                IsVisible = false,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            EntDescTyp.SetBinding(Entry.FontSizeProperty, new Binding("FontOpcMicro"));
            EntDescTyp.SetDynamicResource(Entry.TextColorProperty, "DrkFnt2ndClr");
            contentGrid.Children.Add(EntDescTyp);

            outerGrid.Children.Add(contentGrid);

            // Busy indicator
            var busyStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            busyStack.SetBinding(StackLayout.SpacingProperty, new Binding("FontOpcX5X"));

            var busyIndicator = new ActivityIndicator();
            busyIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "ActrBuayClr");
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));
            busyStack.Children.Add(busyIndicator);

            outerGrid.Children.Add(busyStack);

            Content = outerGrid;
        }
    }
}
