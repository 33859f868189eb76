/*
 * Defines a page that takes a new MView_Search_main as its binding context and has two back
 * handlers that return to the previous page. It also has a static factory for a list-cell
 * template. The template builds a ViewCell of nested stacks around a shadowed frame that holds one
 * centered, wrapping label. The cell's text, font size, padding, spacing and corner radius come
 * from bindings on each list item. Its colors come from dynamic resources, so they follow resource
 * changes.
 */
using QuraanWordsAna.ModelView;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Extensions;
using QuraanWordsAna.Services;
using QuraanWordsAna.Class.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using QuraanWordsAna.Class.App_Settings;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Views\\Op_page_4.xaml")]
    public partial class Op_page_4 : ContentPage
    {
        public Op_page_4()
        {
            InitializeComponent();
            // A new view model is created for each page instance.
            this.BindingContext =new MView_Search_main();
        }
        void BackButton_Clicked(System.Object sender, System.EventArgs e)
        {

            // Pops this page off the navigation stack; the returned task is not awaited, so the
            // handler returns before the transition completes.
            Navigation.PopAsync();
               }


        void Btn_BackCmd0_NAV(System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        static DataTemplate CreateWordCardTemplate()
        {
            // The lambda runs once for each cell created, so every cell gets its own view tree.
            // Bindings inside resolve against that cell's item, not against the page's view model.
            return new DataTemplate(() =>
            {
                var textLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                textLabel.SetBinding(Label.TextProperty, "STRX_A");
                // SetDynamicResource keeps the color tied to the resource key, so replacing
                // RecordFnt2Clr in the resources recolors existing cells.
                textLabel.SetDynamicResource(Label.TextColorProperty, "RecordFnt2Clr");
                textLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");

                var innerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // The item's FontOpcX2X value drives this padding, the frame padding and both
                // stack spacings, so one value sets every gap in the card.
                innerStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                innerStack.Children.Add(textLabel);

                var cardFrame = new Frame
                {
                    HasShadow = true,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Content = innerStack
                };
                cardFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Record2ndClr");
                cardFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
                cardFrame.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                cardFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

                var cardGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                cardGrid.Children.Add(cardFrame);

                var middleStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical
                };
                middleStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                middleStack.Children.Add(cardGrid);

                var outerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                outerStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                outerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                outerStack.Children.Add(middleStack);

                // ListView cells must be Cell objects, so the outer stack is wrapped in a
                // ViewCell.
                return new ViewCell { View = outerStack };
            });
        }
    }
}
