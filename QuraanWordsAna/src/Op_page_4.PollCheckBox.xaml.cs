/*
 * Shows a poll choice as a checkbox and keeps it in step with the static value
 * DataBase_Velu.poll_a_b1, where 1 means checked and -1 means unchecked. The constructor loads the
 * markup, copies the stored value into the box, and only then attaches the handler that writes
 * changes back. A separate static template builds list cells in code: their caption, sizes and
 * padding come from bindings on each item, their colors come from dynamic resources, and each has
 * its own checkbox bound two-way to the item.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Animations;
using Xamarin.Essentials;
using Xamarin.CommunityToolkit.Behaviors;

using QuraanWordsAna.Models;
using QuraanWordsAna.ViewModels;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_4 : ContentPage
    {

        public Op_page_4()
        {
            
            // Must run first, because the controls that the next two calls touch are created here.
            InitializeComponent();

            
            // The box is set before any handler is attached, so this first sync never writes back
            // into the stored value.
            chekchange();



            boxlogis();


        }



        public void chekchange()
        {

            // Only exactly 1 counts as checked, and 0, -1 or any other value shows an unchecked
            // box. For example, a stored 0 shows unchecked and stays 0 until the user toggles the
            // box.
            if (DataBase_Velu.poll_a_b1 == 1)
            {

                this.ChkA.IsChecked = true;
            }
            else
            {
                this.ChkA.IsChecked = false;
            }

            



        }



        public void boxlogis()
        {

            // A checked box stores 1 and an unchecked one stores -1, so after any toggle the value
            // is never 0. Calling this again would add a second handler that writes the same
            // value.
            this.ChkA.CheckedChanged += delegate
            {
                if (this.ChkA.IsChecked)
                {

                    DataBase_Velu.poll_a_b1 = 1;
                }
                else
                {
                    DataBase_Velu.poll_a_b1 = -1;

                }



            };
            







        }




        public void vildatpllanql()
        {





        }



        public void vildatpllanqlelse()
        {


        }



        /// <summary>
        /// Each read of this property creates a new DataTemplate. The list view calls
        /// CreatePollCell through it every time it needs a fresh cell.
        /// </summary>
        public static DataTemplate PollItemTemplate => new DataTemplate(CreatePollCell);



        /// <summary>
        /// Builds the cell from the inside out: label, caption stack and frame, then checkbox row,
        /// row frame, grid and two stacks. Every binding path resolves against the cell's binding
        /// context, which is the list item.
        /// </summary>
        private static object CreatePollCell()
        {

            var caption = new Label
            {
                WidthRequest = 200d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            caption.SetBinding(Label.TextProperty, "STRX_A");
            // A dynamic resource follows the app's resource dictionary rather than the item, so
            // changing that entry recolors cells already on screen.
            caption.SetDynamicResource(Label.TextColorProperty, "cpXbClr");
            caption.SetBinding(Label.FontSizeProperty, "FontOpcSmall");

            var captionStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            captionStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
            captionStack.Children.Add(caption);

            var captionFrame = new Frame
            {
                HasShadow = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            captionFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
            captionFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            captionFrame.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
            captionFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
            captionFrame.Content = captionStack;

            var chkA = new CheckBox
            {
                StyleId = "ChkA",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            // The binding is two-way, so ticking the box writes into the item's own poll_a_b1, not
            // into the static value the page uses.
            chkA.SetBinding(CheckBox.IsCheckedProperty, new Binding("poll_a_b1", BindingMode.TwoWay));
            chkA.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX30X");

            var rowStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            rowStack.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXfClr");
            rowStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
            rowStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            rowStack.Children.Add(chkA);
            rowStack.Children.Add(captionFrame);

            var rowFrame = new Frame
            {
                HasShadow = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            rowFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
            rowFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            rowFrame.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
            rowFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
            rowFrame.Content = rowStack;

            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            grid.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
            grid.Children.Add(rowFrame);

            var innerStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            innerStack.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
            innerStack.Children.Add(grid);

            var outerStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            outerStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
            outerStack.Children.Add(innerStack);

            var cell = new ViewCell
            {
                View = outerStack
            };

            // Each cell gets a fresh name scope, so "ChkA" can be registered in every cell without
            // clashing, and the checkbox can be looked up by that name within its own cell.
            var scope = new NameScope();
            NameScope.SetNameScope(cell, scope);
            ((INameScope)scope).RegisterName("ChkA", chkA);

            return cell;
        }



    }
}
