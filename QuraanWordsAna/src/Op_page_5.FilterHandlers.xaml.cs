/*
 * Five button handlers each dismiss this modal page and pass a different fixed code, from 11 to
 * 15, to FirstPr on the static FiltersPage._par instance, so that instance must be set before any
 * handler fires. BuildOptionTemplate builds a list cell template. Each cell's text, font size,
 * padding, spacing and corner radius come from bindings on its list item, and its colors come from
 * dynamic resources.
 */
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Pages;
using QuraanWordsAna.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class Op_page_5 : ContentPage
    {
        /// <summary>
        /// Pops the modal with animation and reports code 11; the other handlers differ only in the
        /// code they pass.
        /// </summary>
        void Handle_Pied(object sender, System.EventArgs e)
        {
                      
            // The pop is started but not awaited, so FirstPr runs while the dismissal is still in
            // progress.
            Navigation.PopModalAsync(true);
            FiltersPage._par.FirstPr(11);


        }

        /// <summary>
        /// This handler passes 15, while the three below it pass 12, 13 and 14.
        /// </summary>
        void Handle_Released(object sender, System.EventArgs e)
        {

            Navigation.PopModalAsync(true);
            FiltersPage._par.FirstPr(15);

        }
        void Handle_Released_Light(object sender, System.EventArgs e)
        {

            Navigation.PopModalAsync(true);
            FiltersPage._par.FirstPr(12);
            

        }


        void Handle_Light_4(object sender, System.EventArgs e)
        {

            Navigation.PopModalAsync(true);
            FiltersPage._par.FirstPr(13);

        }


        void Handle_Light_2(object sender, System.EventArgs e)
        {

            Navigation.PopModalAsync(true);
            FiltersPage._par.FirstPr(14);

        }

        /// <summary>
        /// The list runs the factory lambda for each cell it creates, so every cell gets its own
        /// view tree. Each binding path resolves against that cell's item, which must expose
        /// STRX_A, FontOpcSmall, FontOpcX2X, FontOpcX3X and FontOpcX5X.
        /// </summary>
        static DataTemplate BuildOptionTemplate()
        {
            return new DataTemplate(() =>
            {
                // The caption wraps and stays centered in both directions within the card.
                var caption = new Label
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                caption.SetBinding(Label.TextProperty, "STRX_A");
                // Unlike a binding, a dynamic resource tracks the app's resource dictionary, so
                // the color changes when the RecordFnt2Clr entry is replaced at runtime.
                caption.SetDynamicResource(Label.TextColorProperty, "RecordFnt2Clr");
                caption.SetBinding(Label.FontSizeProperty, "FontOpcSmall");

                var cardContent = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // FontOpcX3X sets this padding and spacing and also the card's corner radius, so
                // one item value scales all three.
                cardContent.SetBinding(Layout.PaddingProperty, "FontOpcX3X");
                cardContent.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
                cardContent.Children.Add(caption);

                var card = new Frame
                {
                    HasShadow = true,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                card.SetDynamicResource(VisualElement.BackgroundColorProperty, "Record2ndClr");
                card.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
                card.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                card.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
                card.Content = cardContent;

                // The grid holds only the card.
                var grid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                grid.Children.Add(card);

                var innerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical
                };
                innerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                innerStack.Children.Add(grid);

                var outerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // This outer padding, FontOpcX2X, spaces neighbouring cards apart in the list.
                outerStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                outerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                outerStack.Children.Add(innerStack);

                return new ViewCell { View = outerStack };
            });
        }
    }
}
