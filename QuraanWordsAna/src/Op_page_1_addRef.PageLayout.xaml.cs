/*
 * Builds the layout of a popup for adding a note about a word, in code: a card showing the word, a
 * note editor with a link flag and a source entry, a classification picker, a note-type picker
 * with a save button, and a back button. Sizes, spacing and visibility are bound to
 * binding-context properties such as IsBusy and IsPublishedDn. Colors come from dynamic resources.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

using Rg.Plugins.Popup.Pages;

using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using QuraanWordsAna.Converters;
using QuraanWordsAna.Helpers;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_1_addRef : PopupPage
    {
        private ResourceDictionary ResourceFile;
        private Label entwWord;
        private Label lblwOxR;
        private Entry entwOxR;
        private Entry entAccNo;
        private Editor TPgNotX;
        private CheckBox chkIsLnk;
        private Entry TPgNotXBy;
        private Picker slChngTyp;
        private Entry EntChngTyp;
        private Picker slcDescTyp;
        private ImageButton SendIcn;
        private ImageButton arr2back;
        /// <summary>
        /// Added to the form grid without Grid.SetRow, so it sits hidden in row 0.
        /// </summary>
        private Entry EntDescTyp;

        /// <summary>
        /// The converter is registered before any view is built, and the published-message stack
        /// reuses the same instance to show the opposite of IsPublishedDn.
        /// </summary>
        private void InitializeComponent()
        {
            var trueToFalseConverter = new TrueToFalseConverter();

            ResourceFile = new ResourceDictionary();
            Resources = ResourceFile;
            ResourceFile.Add("TrueToFalseConverter", trueToFalseConverter);
            Resources = ResourceFile;

            var mainGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(30, 0, 30, 90)
            };

            var formGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Center
            };

            for (int i = 0; i < 8; i++)
            {
                formGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            // Row 0: the word and its form
            var wordFrame = new Frame
            {
                IsVisible = true,
                Margin = new Thickness(20, 0, 20, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            SetCardStyle(wordFrame, "FontOpcX2X");
            Grid.SetRow(wordFrame, 0);

            var wordStack = new StackLayout { Orientation = StackOrientation.Vertical };
            wordStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            var titleLabel = new Label
            {
                Text = "اضافة ملاحظة حول الكلمة",
                HorizontalTextAlignment = TextAlignment.Center
            };
            titleLabel.SetBinding(Label.FontSizeProperty, "FontOpcMedium");
            titleLabel.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_FnClr");
            wordStack.Children.Add(titleLabel);

            var wordInnerFrame = new Frame
            {
                HasShadow = true,
                Margin = new Thickness(50, 0, 50, 0),
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            wordInnerFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXbClr");
            wordInnerFrame.SetDynamicResource(Frame.BorderColorProperty, "ntXbClr");
            wordInnerFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
            wordInnerFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX10X");

            var wordInnerStack = new StackLayout { Orientation = StackOrientation.Vertical };
            wordInnerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");

            entwWord = new Label
            {
                Text = "",
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            entwWord.SetDynamicResource(Label.TextColorProperty, "cpXtClr");
            entwWord.SetBinding(Label.FontSizeProperty, "FontOpcLarge");
            wordInnerStack.Children.Add(entwWord);

            wordInnerFrame.Content = wordInnerStack;
            wordStack.Children.Add(wordInnerFrame);

            lblwOxR = new Label
            {
                Text = "",
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            lblwOxR.SetDynamicResource(Label.TextColorProperty, "cpXtClr");
            lblwOxR.SetBinding(Label.FontSizeProperty, "FontOpcMicro");
            wordStack.Children.Add(lblwOxR);

            entwOxR = new Entry
            {
                IsVisible = false,
                IsReadOnly = true,
                WidthRequest = 250,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            entwOxR.SetBinding(Entry.FontSizeProperty, "FontOpcSmall");
            entwOxR.SetDynamicResource(Entry.PlaceholderColorProperty, "PlcHldClr");
            entwOxR.SetDynamicResource(Entry.TextColorProperty, "ntXcClr");
            wordStack.Children.Add(entwOxR);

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
            wordStack.Children.Add(entAccNo);

            wordFrame.Content = wordStack;
            formGrid.Children.Add(wordFrame);

            // Row 1: note text, link flag and source
            var noteFrame = new Frame
            {
                IsVisible = true,
                Margin = new Thickness(20, 0, 20, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            SetCardStyle(noteFrame, "FontOpcX15X");
            Grid.SetRow(noteFrame, 1);

            var noteStack = new StackLayout { Orientation = StackOrientation.Vertical };
            noteStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");

            TPgNotX = new Editor
            {
                HeightRequest = 150,
                Placeholder = "نص الملاحظة",
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            TPgNotX.SetBinding(Editor.FontSizeProperty, "FontOpcSmall");
            TPgNotX.SetDynamicResource(Editor.PlaceholderColorProperty, "PlcHldClr");
            TPgNotX.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_CapBgClr");
            TPgNotX.SetDynamicResource(Editor.TextColorProperty, "MsgAlrm_CapFnClr");
            noteStack.Children.Add(TPgNotX);

            var separator = new BoxView
            {
                BackgroundColor = Color.Red,
                WidthRequest = 200,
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

            var linkLabel = new Label
            {
                Text = "رابط",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            linkLabel.SetBinding(Label.FontSizeProperty, "FontOpcMicro");
            linkLabel.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_FnClr");
            sourceStack.Children.Add(linkLabel);

            chkIsLnk = new CheckBox { IsChecked = false };
            sourceStack.Children.Add(chkIsLnk);

            TPgNotXBy = new Entry
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Placeholder = "المصدر - بواسطة",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            TPgNotXBy.SetBinding(Entry.FontSizeProperty, "FontOpcSmall");
            TPgNotXBy.SetDynamicResource(Entry.PlaceholderColorProperty, "PlcHldClr");
            TPgNotXBy.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_CapBgClr");
            TPgNotXBy.SetDynamicResource(Entry.TextColorProperty, "MsgAlrm_CapFnClr");
            sourceStack.Children.Add(TPgNotXBy);

            noteStack.Children.Add(sourceStack);
            noteFrame.Content = noteStack;
            formGrid.Children.Add(noteFrame);

            // Row 2: change type
            var changeFrame = new Frame
            {
                Margin = new Thickness(20, 0, 20, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            changeFrame.SetBinding(VisualElement.IsVisibleProperty, "UsrCanPiblish");
            SetCardStyle(changeFrame, "FontOpcX5X");
            Grid.SetRow(changeFrame, 2);

            var changeStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 0, 10, 0)
            };
            changeStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");

            var changePickerStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            changePickerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
            changePickerStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");

            slChngTyp = new Picker
            {
                Title = "تصنيف",
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ItemDisplayBinding = new Binding("STRX_A")
            };
            slChngTyp.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
            slChngTyp.SetDynamicResource(Picker.TextColorProperty, "DrkFntMinClr");
            slChngTyp.SetDynamicResource(Picker.TitleColorProperty, "PlcHldClr");
            slChngTyp.SetBinding(Picker.FontSizeProperty, "FontOpcSmall");
            slChngTyp.SelectedIndexChanged += slChngTyp_SelectedIndexChanged;
            changePickerStack.Children.Add(slChngTyp);
            changeStack.Children.Add(changePickerStack);

            EntChngTyp = new Entry
            {
                IsVisible = false,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            EntChngTyp.SetBinding(Entry.FontSizeProperty, "FontOpcMicro");
            changeStack.Children.Add(EntChngTyp);

            changeFrame.Content = changeStack;
            formGrid.Children.Add(changeFrame);

            // Row 3: notice for a note under publication
            var descNoticeFrame = new Frame
            {
                BackgroundColor = Color.Black,
                BorderColor = Color.White,
                HasShadow = true,
                Margin = new Thickness(5, 0, 5, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            descNoticeFrame.SetBinding(VisualElement.IsVisibleProperty, "IsDescOk");
            descNoticeFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            descNoticeFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            Grid.SetRow(descNoticeFrame, 3);

            var descNoticeStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            descNoticeStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
            descNoticeStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");

            var descNoticeLabel = new Label
            {
                Text = "الملاحظة قيد النشر ... في حال قمت بالتعديل سيتم الغاء نشر الملاحظة حتى يتم مراجعة التعديل والموافقة عليه",
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            descNoticeLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            descNoticeStack.Children.Add(descNoticeLabel);

            descNoticeFrame.Content = descNoticeStack;
            formGrid.Children.Add(descNoticeFrame);

            // Row 4: note type and send
            var sendFrame = new Frame
            {
                Margin = new Thickness(50, 0, 50, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            SetCardStyle(sendFrame, "FontOpcX2X");
            Grid.SetRow(sendFrame, 4);

            var sendOuterStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            sendOuterStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            var sendStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            sendStack.SetBinding(VisualElement.IsVisibleProperty, "IsPublishedDn");
            sendStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            slcDescTyp = new Picker
            {
                Title = "نوع الملاحظة",
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            slcDescTyp.SetBinding(VisualElement.IsEnabledProperty, "UsrCanRef");
            slcDescTyp.SetDynamicResource(Picker.TitleColorProperty, "PlcHldClr");
            slcDescTyp.SetBinding(Picker.FontSizeProperty, "FontOpcMicro");
            slcDescTyp.SetDynamicResource(Picker.TextColorProperty, "MsgAlrm_FnClr");
            slcDescTyp.SelectedIndexChanged += slcDescTyp_SelectedIndexChanged;
            sendStack.Children.Add(slcDescTyp);

            SendIcn = new ImageButton
            {
                Source = "Send.png",
                BackgroundColor = Color.Transparent,
                WidthRequest = 33,
                HeightRequest = 33,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            SendIcn.Clicked += SendIcn_Clicked;
            sendStack.Children.Add(SendIcn);

            var saveLabel = new Label
            {
                Text = "حفظ",
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            saveLabel.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_FnClr");
            saveLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            sendStack.Children.Add(saveLabel);

            sendOuterStack.Children.Add(sendStack);

            var publishedStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            publishedStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPublishedDn", converter: trueToFalseConverter));
            publishedStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
            publishedStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");

            var publishedLabel = new Label
            {
                Text = "لايمكن تعديل بحث تم نشره ",
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            publishedLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            publishedStack.Children.Add(publishedLabel);

            sendOuterStack.Children.Add(publishedStack);
            sendFrame.Content = sendOuterStack;
            formGrid.Children.Add(sendFrame);

            // Row 5: back
            var backFrame = new Frame
            {
                BackgroundColor = Color.Transparent,
                HasShadow = true,
                Margin = new Thickness(70, 0, 70, 10),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            backFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX15X");
            backFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");
            Grid.SetRow(backFrame, 5);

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

            EntDescTyp = new Entry
            {
                IsVisible = false,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            EntDescTyp.SetBinding(Entry.FontSizeProperty, "FontOpcMicro");
            EntDescTyp.SetDynamicResource(Entry.TextColorProperty, "DrkFnt2ndClr");
            formGrid.Children.Add(EntDescTyp);

            mainGrid.Children.Add(formGrid);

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

            mainGrid.Children.Add(busyStack);

            Content = mainGrid;
        }

        /// <summary>
        /// Gives the cards a shared look; callers differ only in which property path the padding
        /// binds to.
        /// </summary>
        private static void SetCardStyle(Frame frame, string paddingPath)
        {
            frame.HasShadow = true;
            frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_BgClr");
            frame.SetDynamicResource(Frame.BorderColorProperty, "MsgAlrm_BrdClr");
            frame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
            frame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, paddingPath);
        }

        // END VIEWS  SHOWING CODE  ###


    }
}
