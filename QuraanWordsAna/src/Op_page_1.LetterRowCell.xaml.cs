/*
 * Builds, in code, the row cell of a list: seven centred labels side by side inside a shadowed
 * frame, wrapped in a grid and a vertical stack. Sizes, padding, margins and corner radius are
 * bound to properties of the row's item. Colours come from dynamic resource keys, so they follow
 * the resource dictionary when it changes. CreateValueLabel gives the labels their shared setup.
 * The INTX_B label is the only one whose background is bound through a converter.
 */
using Xamarin.Forms;
using QuraanWordsAna.Models;
using Xamarin.Essentials;
using System.Net.NetworkInformation;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_1 : ContentPage
    {
        /// <summary>
        /// The object return type fits Func&lt;object&gt;, the delegate DataTemplate's constructor
        /// takes; each call builds a new, separate cell.
        /// </summary>
        private object LoadDataTemplate()
        {
            var rowLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            rowLayout.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk18thClr");
            // One item property, FontOpcX2X, drives both the row's margin and the gap between its
            // labels.
            rowLayout.SetBinding(View.MarginProperty, "FontOpcX2X");
            rowLayout.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");

            rowLayout.Children.Add(CreateValueLabel("INTX_C", "DrkFnt3thClr", "Drk8thClr", "FontOpcMicro"));
            rowLayout.Children.Add(CreateValueLabel("STRX_C", "DrkFnt5thClr", "Drk8thClr", "FontOpcMicro"));
            rowLayout.Children.Add(CreateValueLabel("INTX_E", "DrkFnt3thClr", "Drk8thClr", "FontOpcMicro"));

            // A null background key keeps CreateValueLabel from setting a resource background, so
            // the converter binding below is the only thing that sets this label's background.
            var coloredLabel = CreateValueLabel("INTX_B", "UnDrkMinClr", null, "FontOpcSmall");
            object converter;
            // Looks in the page's resources first, then in the application's. If neither has the
            // key, converter stays null and the binding below has no converter.
            if (!Resources.TryGetValue("ValueToColorConverter", out converter) && Application.Current != null)
                Application.Current.Resources.TryGetValue("ValueToColorConverter", out converter);
            coloredLabel.SetBinding(VisualElement.BackgroundColorProperty, new Binding("INTX_B", converter: converter as IValueConverter));
            rowLayout.Children.Add(coloredLabel);

            rowLayout.Children.Add(CreateValueLabel("INTX_D", "DrkFnt2ndClr", "Drk8thClr", "FontOpcMicro"));
            rowLayout.Children.Add(CreateValueLabel("STRX_B", "DrkFnt5thClr", "Drk8thClr", "FontOpcMicro"));
            rowLayout.Children.Add(CreateValueLabel("STRX_A", "DrkFnt2ndClr", "Drk8thClr", "FontOpcMedium"));

            var frame = new Frame
            {
                HasShadow = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = rowLayout
            };
            frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk17thClr");
            frame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            frame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            frame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            grid.Children.Add(frame);

            // The bottom margin of 5 puts a gap between this row and the next.
            var outerLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 5)
            };
            outerLayout.Children.Add(grid);

            return new ViewCell { View = outerLayout };
        }

        /// <summary>
        /// Text, width, padding and font size are bound to the item's property paths. Colours use
        /// dynamic resources. A null backgroundColorKey leaves the background for the caller to
        /// set.
        /// </summary>
        private static Label CreateValueLabel(string textPath, string textColorKey, string backgroundColorKey, string fontSizePath)
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            label.SetBinding(Label.TextProperty, textPath);
            label.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX30X");
            label.SetBinding(Label.PaddingProperty, "FontOpcX2X");
            label.SetDynamicResource(Label.TextColorProperty, textColorKey);
            if (backgroundColorKey != null)
                label.SetDynamicResource(VisualElement.BackgroundColorProperty, backgroundColorKey);
            label.SetBinding(Label.FontSizeProperty, fontSizePath);
            return label;
        }
    }
}
