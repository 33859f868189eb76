/*
 * Builds the popup's controls in code: a centered grid with rows for the title and word, the
 * search text inputs, a publish notice, a type picker with save, back and delete. Sizes bind to
 * FontOpc properties, and colors come from dynamic resources.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Converters;
using System.Net.Http;
using Xamarin.Essentials;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_3_addSrch : PopupPage
    {

        private ResourceDictionary ResourceFile;
        /// <summary>
        /// Bound to CurWrdX; its frame hides when the dash converter returns false.
        /// </summary>
        private Entry EntWrdSav;
        private Entry entAccNo;
        private Entry entFilNo;
        private Entry TPgCap;
        private Editor TPgNotX;
        private Entry TPgNotXBy;
        private Picker slcDescTyp;
        private ImageButton SendIcn;
        private ImageButton arr2back;
        private ImageButton SendDel;
        private Entry EntDescTyp;
        private Entry EntSrchTyp;

        private void InitializeComponent()
        {
            ResourceFile = new ResourceDictionary();
            var dashToFalse = new DashToFalseConverter();
            ResourceFile.Add("DashToFalseConverter", dashToFalse);
            Resources = ResourceFile;

            var grdMain = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(30, 0, 30, 90)
            };

            var grdFrm = new Grid { VerticalOptions = LayoutOptions.Center };
            for (int i = 0; i < 8; i++)
            {
                grdFrm.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            #region Row 0: title and word

            var frmHead = new Frame
            {
                IsVisible = true,
                HasShadow = true,
                Margin = new Thickness(20, 0, 20, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(frmHead, 0);
            frmHead.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_BgClr");
            frmHead.SetDynamicResource(Frame.BorderColorProperty, "MsgAlrm_BrdClr");
            frmHead.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
            frmHead.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            var stkHead = new StackLayout { Orientation = StackOrientation.Vertical };
            stkHead.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            var lblTitle = new Label
            {
                Text = "اضافة / تعديل بحث عام",
                HorizontalTextAlignment = TextAlignment.Center
            };
            lblTitle.SetBinding(Label.FontSizeProperty, "FontOpcMedium");
            lblTitle.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_FnClr");
            stkHead.Children.Add(lblTitle);

            var frmWrd = new Frame
            {
                HasShadow = true,
                Margin = new Thickness(50, 0, 50, 0),
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            frmWrd.SetBinding(VisualElement.IsVisibleProperty, new Binding("CurWrdX", converter: dashToFalse));
            frmWrd.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXbClr");
            frmWrd.SetDynamicResource(Frame.BorderColorProperty, "ntXbClr");
            frmWrd.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
            frmWrd.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX10X");

            var stkWrd = new StackLayout { Orientation = StackOrientation.Vertical };
            stkWrd.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");

            EntWrdSav = new Entry
            {
                StyleId = "EntWrdSav",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            EntWrdSav.SetBinding(Entry.TextProperty, "CurWrdX");
            EntWrdSav.SetBinding(Entry.FontSizeProperty, "FontOpcMicro");
            EntWrdSav.SetDynamicResource(Entry.TextColorProperty, "cpXtClr");
            stkWrd.Children.Add(EntWrdSav);

            frmWrd.Content = stkWrd;
            stkHead.Children.Add(frmWrd);

            entAccNo = new Entry
            {
                StyleId = "entAccNo",
                IsVisible = false,
                Text = "",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            entAccNo.SetDynamicResource(Entry.TextColorProperty, "ntXcClr");
            entAccNo.SetBinding(Entry.FontSizeProperty, "FontOpcSmall");
            stkHead.Children.Add(entAccNo);

            entFilNo = new Entry
            {
                StyleId = "entFilNo",
                Text = "",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            entFilNo.SetBinding(VisualElement.IsVisibleProperty, "CurFilNo");
            entFilNo.SetDynamicResource(Entry.TextColorProperty, "ntXcClr");
            entFilNo.SetBinding(Entry.FontSizeProperty, "FontOpcSmall");
            stkHead.Children.Add(entFilNo);

            frmHead.Content = stkHead;
            grdFrm.Children.Add(frmHead);

            #endregion

            #region Row 1: caption, text and source

            var frmText = new Frame
            {
                IsVisible = true,
                HasShadow = true,
                Margin = new Thickness(20, 0, 20, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(frmText, 1);
            frmText.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_BgClr");
            frmText.SetDynamicResource(Frame.BorderColorProperty, "MsgAlrm_BrdClr");
            frmText.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
            frmText.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX15X");

            var stkText = new StackLayout { Orientation = StackOrientation.Vertical };
            stkText.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");

            TPgCap = new Entry
            {
                StyleId = "TPgCap",
                HorizontalTextAlignment = TextAlignment.Center,
                Placeholder = "عنوان مختصر",
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            TPgCap.SetBinding(Entry.FontSizeProperty, "FontOpcSmall");
            TPgCap.SetDynamicResource(Entry.PlaceholderColorProperty, "PlcHldClr");
            TPgCap.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk2ndClr");
            TPgCap.SetDynamicResource(Entry.TextColorProperty, "DrkFntMinClr");
            stkText.Children.Add(TPgCap);

            TPgNotX = new Editor
            {
                StyleId = "TPgNotX",
                Placeholder = "بيان البحث",
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            TPgNotX.SetBinding(Editor.FontSizeProperty, "FontOpcSmall");
            TPgNotX.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX100X");
            TPgNotX.SetDynamicResource(Editor.PlaceholderColorProperty, "PlcHldClr");
            TPgNotX.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk2ndClr");
            TPgNotX.SetDynamicResource(Editor.TextColorProperty, "DrkFntMinClr");
            stkText.Children.Add(TPgNotX);

            var boxLine = new BoxView
            {
                BackgroundColor = Color.Red,
                WidthRequest = 200,
                Margin = new Thickness(0, 5, 0, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            boxLine.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX2X");
            stkText.Children.Add(boxLine);

            var stkBy = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            stkBy.SetBinding(StackLayout.SpacingProperty, "FontOpcX10X");
            stkBy.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX10X");

            TPgNotXBy = new Entry
            {
                StyleId = "TPgNotXBy",
                HorizontalTextAlignment = TextAlignment.Center,
                Placeholder = "المصدر - بواسطة",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            TPgNotXBy.SetBinding(Entry.FontSizeProperty, "FontOpcSmall");
            TPgNotXBy.SetDynamicResource(Entry.PlaceholderColorProperty, "PlcHldClr");
            TPgNotXBy.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk2ndClr");
            TPgNotXBy.SetDynamicResource(Entry.TextColorProperty, "DrkFntMinClr");
            stkBy.Children.Add(TPgNotXBy);

            stkText.Children.Add(stkBy);
            frmText.Content = stkText;
            grdFrm.Children.Add(frmText);

            #endregion

            #region Row 2: publish notice

            var frmNote = new Frame
            {
                BackgroundColor = Color.Black,
                BorderColor = Color.White,
                HasShadow = true,
                Margin = new Thickness(5, 0, 5, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(frmNote, 2);
            frmNote.SetBinding(VisualElement.IsVisibleProperty, "IsDescOk");
            frmNote.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            frmNote.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            var stkNote = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            stkNote.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
            stkNote.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");

            var lblNote = new Label
            {
                Text = "الملاحظة قيد النشر ... في حال قمت بالتعديل سيتم الغاء نشر الملاحظة حتى يتم مراجعة التعديل والموافقة عليه",
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            lblNote.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            stkNote.Children.Add(lblNote);

            frmNote.Content = stkNote;
            grdFrm.Children.Add(frmNote);

            #endregion

            #region Row 3: note type and save

            var frmSave = new Frame
            {
                IsVisible = true,
                HasShadow = true,
                Margin = new Thickness(30, 0, 30, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(frmSave, 3);
            frmSave.SetDynamicResource(VisualElement.BackgroundColorProperty, "MsgAlrm_BgClr");
            frmSave.SetDynamicResource(Frame.BorderColorProperty, "MsgAlrm_BrdClr");
            frmSave.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
            frmSave.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            var stkSave = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            stkSave.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            slcDescTyp = new Picker
            {
                StyleId = "slcDescTyp",
                Title = "نوع الملاحظة",
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            slcDescTyp.SetBinding(VisualElement.IsEnabledProperty, "UsrCanRef");
            slcDescTyp.SetDynamicResource(Picker.TitleColorProperty, "PlcHldClr");
            slcDescTyp.SetBinding(Picker.FontSizeProperty, "FontOpcMicro");
            slcDescTyp.SetDynamicResource(Picker.TextColorProperty, "MsgAlrm_FnClr");
            slcDescTyp.SelectedIndexChanged += slcDescTyp_SelectedIndexChanged;
            stkSave.Children.Add(slcDescTyp);

            SendIcn = new ImageButton
            {
                StyleId = "SendIcn",
                Source = "Send.png",
                BackgroundColor = Color.Transparent,
                WidthRequest = 33,
                HeightRequest = 33,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            SendIcn.Clicked += SendIcn_Clicked;
            stkSave.Children.Add(SendIcn);

            var lblSave = new Label
            {
                Text = "حفظ",
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            lblSave.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_FnClr");
            lblSave.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            stkSave.Children.Add(lblSave);

            frmSave.Content = stkSave;
            grdFrm.Children.Add(frmSave);

            #endregion

            #region Row 4: back

            var frmBack = new Frame
            {
                BackgroundColor = Color.Transparent,
                HasShadow = true,
                Margin = new Thickness(70, 0, 70, 10),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(frmBack, 4);
            frmBack.SetBinding(Frame.CornerRadiusProperty, "FontOpcX15X");
            frmBack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");

            var stkBack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            stkBack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            arr2back = new ImageButton
            {
                StyleId = "arr2back",
                Source = "arr2back.png",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.Transparent
            };
            arr2back.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX25X");
            arr2back.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX25X");
            arr2back.Clicked += ImageButton_Clicked;
            stkBack.Children.Add(arr2back);

            frmBack.Content = stkBack;
            grdFrm.Children.Add(frmBack);

            #endregion

            #region Row 5: delete

            var frmDel = new Frame
            {
                IsVisible = true,
                HasShadow = true,
                Margin = new Thickness(50, 50, 50, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(frmDel, 5);
            frmDel.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk2ndClr");
            frmDel.SetDynamicResource(Frame.BorderColorProperty, "MsgAlrm_BrdClr");
            frmDel.SetBinding(Frame.CornerRadiusProperty, "FontOpcX20X");
            frmDel.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            var stkDel = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            stkDel.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            var lblFinal = new Label
            {
                Text = "نهائي",
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            lblFinal.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_FnClr");
            lblFinal.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            stkDel.Children.Add(lblFinal);

            SendDel = new ImageButton
            {
                StyleId = "SendDel",
                Source = "xPtn.png",
                BackgroundColor = Color.Transparent,
                WidthRequest = 33,
                HeightRequest = 33,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            SendDel.Clicked += SendDel_Clicked;
            stkDel.Children.Add(SendDel);

            var lblDel = new Label
            {
                Text = "حذف",
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            lblDel.SetDynamicResource(Label.TextColorProperty, "MsgAlrm_FnClr");
            lblDel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            stkDel.Children.Add(lblDel);

            frmDel.Content = stkDel;
            grdFrm.Children.Add(frmDel);

            #endregion

            EntDescTyp = new Entry
            {
                StyleId = "EntDescTyp",
                IsVisible = false,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            EntDescTyp.SetBinding(Entry.FontSizeProperty, "FontOpcMicro");
            EntDescTyp.SetDynamicResource(Entry.TextColorProperty, "DrkFnt2ndClr");
            grdFrm.Children.Add(EntDescTyp);

            EntSrchTyp = new Entry
            {
                StyleId = "EntSrchTyp",
                IsVisible = false,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            EntSrchTyp.SetBinding(Entry.FontSizeProperty, "FontOpcMicro");
            EntSrchTyp.SetDynamicResource(Entry.TextColorProperty, "DrkFnt2ndClr");
            grdFrm.Children.Add(EntSrchTyp);

            grdMain.Children.Add(grdFrm);

            var stkBusy = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            stkBusy.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");

            var actBusy = new ActivityIndicator();
            actBusy.SetDynamicResource(ActivityIndicator.ColorProperty, "ActrBuayClr");
            actBusy.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            actBusy.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            stkBusy.Children.Add(actBusy);

            grdMain.Children.Add(stkBusy);

            Content = grdMain;
        }
    }
}
