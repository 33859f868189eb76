/*
 * Builds the page behind the saved page-16 searches and their records, shown in three lists. The
 * constructor makes the page its own binding context and seeds datA, datB and the preview flag
 * from stored settings. It then gives each list a row template, fills the search picker from a
 * stored JSON list, runs the load and animation steps and subscribes to the popup's messages. The
 * record rows are built in code: CreateRecordItemTemplate composes framed cards from labels made
 * by CreateRecordLabel. Sizes, spacing and visibility come from bindings, and colours from app
 * resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json;
using QuraanWordsAna.Views;
using QuraanWordsAna.Models;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Converters;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_16 : ContentPage
    {
        public Op_page_16()
        {
            InitializeComponent();
            // The page is its own binding context; the row templates below bind to each row's item.
            BindingContext = this;
            // Both selections start from the same stored value.
            datA = Settings.svSYS_DatSlct;
            datB = Settings.svSYS_DatSlct;
            // The rows read the stored preview flag, so the caption starts from it too.
            ShwABList = Settings.svSYS_ShwABList;
            ItemsListViewA.ItemTemplate = CreateRecordItemTemplate();
            // DataTemplate calls this factory once for each cell it creates, here LoadDataTemplate
            // on a fresh hw instance.
            ItemsListViewB.ItemTemplate = new DataTemplate(new hw().LoadDataTemplate);
            ItemsListViewAyaW.ItemTemplate = new DataTemplate(CreateResultCell);
            // My saved page-16 searches, from the op-28 list Op_page_0 fetched before opening
            // this page, newest first; with Op43vs1op0vt2 = 1 only those with INTX_D = 0.
            try
            {
                // If the stored text can't be parsed, or parses to null so that Where throws, the
                // catch below swallows it and the picker keeps whatever source it had.
                var items = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_ABC_28_Streem);
                // Example: stored items with INTX_F 16 and (INTX_A, INTX_D) of (3, 0), (12, 5) and
                // (7, 0) give 12, 7, 3 when Op43vs1op0vt2 is not 1, and 7, 3 when it is 1.
                slcSrchNo.ItemsSource = items.Where(x => x.INTX_F == 16 && (Op43vs1op0vt2 != 1 || x.INTX_D == 0)).OrderByDescending(x => x.INTX_A).ToList();
            }
            catch (Exception) { }
            // These run only after all three templates and the picker source are assigned.
            LoadItemsBack();
            ShdAnaRef();
            AnimiStartX();
            // The popup Op_page_16_upd sends these when it closes and when it deletes the search.
            MessagingCenter.Subscribe<App>(Application.Current, "OnFileCreated", (sender) => { LoadItemsCommand(); });
            MessagingCenter.Subscribe<App>(Application.Current, "OnFileDeleted", (sender) => { DelItemsCommand(); });
        }

        /// <summary>
        /// Returns a template whose factory builds a new view tree for each row. Nesting: outer
        /// padded stack, inner stack, grid, shadowed frame, horizontal row of INTX_D, an optional
        /// INTX_C/INTX_B group and the wrapped STRX_A text.
        /// </summary>
        private static DataTemplate CreateRecordItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var mainLabel = CreateRecordLabel("INTX_D", "FontOpcX50X");

                var secondLabel = CreateRecordLabel("INTX_C", "FontOpcX50X");
                var thirdLabel = CreateRecordLabel("INTX_B", "FontOpcX50X");

                var optionalValues = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // When ShwABList is false the INTX_C and INTX_B labels disappear together, leaving
                // INTX_D and STRX_A in the row.
                optionalValues.SetBinding(VisualElement.IsVisibleProperty, "ShwABList");
                optionalValues.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                optionalValues.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
                optionalValues.Children.Add(secondLabel);
                optionalValues.Children.Add(thirdLabel);

                var textLabel = CreateRecordLabel("STRX_A", "FontOpcX100X");
                textLabel.LineBreakMode = LineBreakMode.WordWrap;

                var cardContent = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                cardContent.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                cardContent.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
                cardContent.Children.Add(mainLabel);
                cardContent.Children.Add(optionalValues);
                cardContent.Children.Add(textLabel);

                var card = new Frame
                {
                    HasShadow = true,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Content = cardContent
                };
                // A dynamic resource, so the card recolours when Drk8thClr changes in the app
                // resources without rebuilding the cells.
                card.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
                // The corner radius reuses the FontOpcX3X value that also sets the row spacing.
                card.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
                card.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                card.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

                var grid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                grid.Children.Add(card);

                var inner = new StackLayout
                {
                    Orientation = StackOrientation.Vertical
                };
                inner.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                inner.Children.Add(grid);

                var outer = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                outer.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                outer.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                outer.Children.Add(inner);

                return new ViewCell { View = outer };
            });
        }

        /// <summary>
        /// Makes a centred label whose text and width come from the two given binding paths. Its
        /// font size always comes from FontOpcSmall, and its colour from the RecordFnt1Clr
        /// resource.
        /// </summary>
        private static Label CreateRecordLabel(string textPath, string widthPath)
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            label.SetBinding(Label.TextProperty, textPath);
            label.SetBinding(VisualElement.WidthRequestProperty, widthPath);
            label.SetDynamicResource(Label.TextColorProperty, "RecordFnt1Clr");
            label.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            return label;
        }
    }
}
