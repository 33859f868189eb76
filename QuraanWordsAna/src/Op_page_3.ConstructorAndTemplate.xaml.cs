/*
 * Shows a list of word records and the search controls that go with it. The constructor binds the
 * page to itself, copies saved settings into page properties, fills the search-type and sura
 * pickers, then loads the list, runs ShdAnaRef and starts the animation. List rows are built in
 * code by CreateWordCell from small static label and box factories. Each row binds its texts to
 * the item's INTX_ and STRX_ fields and its sizes, paddings and spacings to the item's FontOpc
 * properties. Colours come from dynamic resources, so a resource change also recolours rows
 * already on screen.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_3 : ContentPage
    {
        public Op_page_3()
        {
            // This must run first, because EntAccID, ItemsListView and the pickers are named XAML
            // elements that stay null until it has run.
            InitializeComponent();
            // The page is its own binding context, so XAML bindings resolve against page
            // properties such as PgShwNam.
            BindingContext = this;
            PgShwNam = Settings.svDF_OpraTYPNamShW;
            // datA and datB both start at the same saved date selection.
            datA = Settings.svSYS_DatSlct;
            datB = Settings.svSYS_DatSlct;
            Op43vs1op0vt2 = Settings.svSYS_op43vs1op0vt2;
            UsrAllowAnimiBegin = Convert.ToBoolean(Settings.svSYS_UsrAllowAnimiBegin);
            EntAccID.Text = Settings.svSYS_AccNo.ToString();
            // The factory is called once per cell the list creates, so every row gets its own view
            // tree and no views are shared.
            ItemsListView.ItemTemplate = new DataTemplate(CreateWordCell);

            // The index is the search type that every handler reads back from EntslcAZtyp.
            slcAZtyp.ItemsSource = new List<string> { "جزء من كلمة", "من موضع الى موضع", "اضافة او طرح الموضع", "الكلمة رقم", "الحرف رقم" };
            // Index 0 selects the first search type, partial word, until the user picks another.
            slcAZtyp.SelectedIndex = 0;
            // A missing stored list makes JsonConvert throw, and a stored JSON null makes OrderBy
            // throw. Either is swallowed, leaving all three sura pickers empty instead of stopping
            // page construction.
            try
            {
                // Picker index = sura - 1, as the saved-search restore assumes.
                var suras = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_SuraNamS_Streem).OrderBy(x => x.INTX_A).ToList();
                // All three pickers share one list sorted by INTX_A, so a given index means the
                // same sura in each. The selections themselves stay independent.
                slcSuraF.ItemsSource = suras; slcSuraT.ItemsSource = suras; slcSuraX.ItemsSource = suras;
            }
            catch (Exception) { }

            // These run only after the pickers have their items.
            LoadItemsCommand();
            ShdAnaRef();
            AnimiStartX();

            // The save popup sends this when it closes; the saved list is reloaded.
            MessagingCenter.Subscribe<App>(this, "OnFileCreated", sender => { LoadItemsCommand(); });
        }

        // Builds one list row: a header strip of numbers and the word, the
        // explanation card and an optional highlighted note.
        private static ViewCell CreateWordCell()
        {
            // The header strip's padding, like most sizes here, is read from the row item's own
            // FontOpcX2X. Every bound item must expose these FontOpc properties, or the binding
            // leaves the default value.
            var header = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            header.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
            header.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            // From left to right the header shows INTX_E, INTX_D and INTX_C, then STRX_B beside
            // INTX_B, then STRX_A between its two markers, then INTX_A, with a divider between
            // each group.
            header.Children.Add(CreateValueLabel(new Binding("INTX_E"), "FontOpcX20X", "DrkFnt2ndClr"));
            header.Children.Add(CreateDivider());
            header.Children.Add(CreateValueLabel(new Binding("INTX_D"), "FontOpcX20X", "DrkFnt2ndClr"));
            header.Children.Add(CreateDivider());
            // INTX_C takes the FontOpcX30X width, wider than the FontOpcX20X used for INTX_E and
            // INTX_D.
            header.Children.Add(CreateValueLabel(new Binding("INTX_C"), "FontOpcX30X", "DrkFntMinClr"));
            header.Children.Add(CreateDivider());
            header.Children.Add(CreateColumn(
                CreateCenteredLabel("STRX_B", "DrkFntMinClr"),
                CreateCenteredLabel("INTX_B", "DrkFnt2ndClr")));
            header.Children.Add(CreateDivider());
            // The green marker before STRX_A shows when Show5StrP is true and the red one after it
            // when Show5StrQ is true. The two are independent, so zero, one or both may appear.
            header.Children.Add(CreateColumn(
                CreateMarker("Show5StrP", Color.Green),
                CreateCenteredLabel("STRX_A", "DrkFnt3thClr"),
                CreateMarker("Show5StrQ", Color.Red)));
            header.Children.Add(CreateDivider());
            // The format pads INTX_A to five digits: 42 shows as "00042". A value above 99999
            // shows all of its digits.
            header.Children.Add(CreateValueLabel(new Binding("INTX_A", stringFormat: "{0:00000}"), "FontOpcX50X", "DrkFntMinClr"));

            var explanationLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            // STRX_C may be long, so it wraps instead of being cut off.
            explanationLabel.SetBinding(Label.TextProperty, "STRX_C");
            explanationLabel.SetDynamicResource(Label.TextColorProperty, "DrkFnt3thClr");
            explanationLabel.SetBinding(Label.FontSizeProperty, "FontOpcMedium");
            explanationLabel.SetBinding(Label.PaddingProperty, "FontOpcX2X");

            var explanationFrame = new Frame
            {
                HasShadow = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = explanationLabel
            };
            explanationFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk6thClr");
            explanationFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            explanationFrame.SetBinding(View.MarginProperty, "FontOpcX5X");
            explanationFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            explanationFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

            var noteLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            // The note text uses the cpX resource colours, not the Drk ones, so it stands out from
            // the explanation card.
            noteLabel.SetBinding(Label.TextProperty, "STRX_I");
            noteLabel.SetDynamicResource(Label.TextColorProperty, "cpXbClr");
            noteLabel.SetBinding(Label.FontSizeProperty, "FontOpcMedium");

            var noteRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            noteRow.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
            noteRow.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            noteRow.Children.Add(noteLabel);

            var noteStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            noteStack.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXfClr");
            noteStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            // The note row sits between two red lines, one above and one below.
            noteStack.Children.Add(CreateRedLine());
            noteStack.Children.Add(noteRow);
            noteStack.Children.Add(CreateRedLine());

            var noteFrame = new Frame
            {
                HasShadow = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = noteStack
            };
            // The whole note block, red lines included, is shown or hidden by the item's INTX_I.
            noteFrame.SetBinding(VisualElement.IsVisibleProperty, "INTX_I");
            noteFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
            noteFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX5X");
            noteFrame.SetBinding(View.MarginProperty, "FontOpcX2X");
            noteFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");

            var cardStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            cardStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            cardStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            // The card stacks its parts top to bottom: the header strip, the explanation and the
            // note.
            cardStack.Children.Add(header);
            cardStack.Children.Add(explanationFrame);
            cardStack.Children.Add(noteFrame);

            var card = new Frame
            {
                HasShadow = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = cardStack
            };
            card.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk17thClr");
            card.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            card.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            card.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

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

            // The fixed bottom margin of 5 adds a constant gap between rows whatever the FontOpc
            // values are.
            var outerStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 5)
            };
            outerStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            outerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
            outerStack.Children.Add(innerStack);

            return new ViewCell { View = outerStack };
        }

        /// <summary>
        /// The text comes in as a BindingBase so callers can pass a binding with a StringFormat, as
        /// INTX_A does. The width is bound to an item property so that matching columns line up
        /// across rows.
        /// </summary>
        private static Label CreateValueLabel(BindingBase textBinding, string widthPath, string colorKey)
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            label.SetBinding(Label.TextProperty, textBinding);
            label.SetBinding(VisualElement.WidthRequestProperty, widthPath);
            label.SetDynamicResource(Label.TextColorProperty, colorKey);
            label.SetBinding(Label.FontSizeProperty, "FontOpcMedium");
            return label;
        }

        /// <summary>
        /// With Center options and no width request, the label sizes to its own text inside the
        /// column that holds it.
        /// </summary>
        private static Label CreateCenteredLabel(string textPath, string colorKey)
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            label.SetBinding(Label.TextProperty, textPath);
            label.SetDynamicResource(Label.TextColorProperty, colorKey);
            label.SetBinding(Label.FontSizeProperty, "FontOpcMedium");
            return label;
        }

        /// <summary>
        /// The divider is 1 unit wide and coloured Drk17thClr, the same as the card background.
        /// Inside the Drk8thClr header it therefore shows as a thin gap in the card's colour. Its
        /// height follows FontOpcX10X.
        /// </summary>
        private static BoxView CreateDivider()
        {
            var divider = new BoxView
            {
                WidthRequest = 1,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            divider.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk17thClr");
            divider.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX10X");
            return divider;
        }

        /// <summary>
        /// The marker is a square with both sides bound to FontOpcX5X. Its colour is fixed by the
        /// caller and does not follow the theme.
        /// </summary>
        private static BoxView CreateMarker(string visiblePath, Color color)
        {
            var marker = new BoxView
            {
                BackgroundColor = color,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            marker.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            marker.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX5X");
            marker.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX5X");
            return marker;
        }

        /// <summary>
        /// The line's width is fixed at 250, while its thickness and margin both follow FontOpcX2X.
        /// </summary>
        private static BoxView CreateRedLine()
        {
            var line = new BoxView
            {
                BackgroundColor = Color.Red,
                WidthRequest = 250
            };
            line.SetBinding(View.MarginProperty, "FontOpcX2X");
            line.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX2X");
            return line;
        }

        /// <summary>
        /// The children are centred in an inner horizontal stack. That stack is wrapped in an outer
        /// one whose width is bound to FontOpcX50X, so each column takes a slot of the same width
        /// in every row. An empty argument list gives an empty column of that width.
        /// </summary>
        private static StackLayout CreateColumn(params View[] children)
        {
            var inner = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            inner.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            // Children are added in argument order, which sets their left-to-right order: marker,
            // text, marker for the STRX_A column.
            foreach (var child in children)
            {
                inner.Children.Add(child);
            }

            var column = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            column.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            column.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX50X");
            column.Children.Add(inner);
            return column;
        }
    }
}
