/*
 * Loads this page's XAML markup at runtime, then fetches each named element from the page's name
 * scope and stores it in a field so the rest of the page's code can use those controls. Also
 * builds the view tree for one list item entirely in code: a label inside a shadowed frame, nested
 * in stacks, with text and sizes bound to the item and colours taken from dynamic resources. The
 * load call has to come before the name lookups, because the names exist only after the markup has
 * been parsed into the page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using QuraanWordsAna.Views;
using QuraanWordsAna.Converters;

using Xamarin.Essentials;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Newtonsoft.Json;
using System.Xml.Linq;

using Newtonsoft.Json.Linq;
using System.Net.Sockets;


namespace QuraanWordsAna.Views

{
    public partial class Op_page_5 : ContentPage
    {
        
        #region latest

        /// <summary>
        /// Each lookup casts to the type written in its call. An element in the markup with the
        /// same name but another type throws InvalidCastException, and a name missing from the
        /// markup leaves its field null.
        /// </summary>
        private void __InitComponentRuntime()
        {
            // LoadFromXaml applies the markup for the Op_page_5 type to this instance, creating
            // its elements and registering their x:Name values in the page's name scope; every
            // FindByName below depends on that.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml((global::Xamarin.Forms.BindableObject)this, typeof(global::QuraanWordsAna.Views.Op_page_5));
            // ResourceFile is a resource dictionary, not a visual element, yet it is reached
            // through the same name scope as the controls.
            ResourceFile = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ResourceDictionary>((global::Xamarin.Forms.Element)this, "ResourceFile");
            Animi_lblCap = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>((global::Xamarin.Forms.Element)this, "Animi_lblCap");
            PgInfo = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ImageButton>((global::Xamarin.Forms.Element)this, "PgInfo");
            lblCap = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "lblCap");
            arr2back = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ImageButton>((global::Xamarin.Forms.Element)this, "arr2back");
            Animi_dtl = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>((global::Xamarin.Forms.Element)this, "Animi_dtl");
            refxSp = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ImageButton>((global::Xamarin.Forms.Element)this, "refxSp");
            refx = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ImageButton>((global::Xamarin.Forms.Element)this, "refx");
            refxPub = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ImageButton>((global::Xamarin.Forms.Element)this, "refxPub");
            lblCntFindA = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "lblCntFindA");
            ItemsListViewA = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>((global::Xamarin.Forms.Element)this, "ItemsListViewA");
            Stk4ScpGAFndX = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>((global::Xamarin.Forms.Element)this, "Stk4ScpGAFndX");
            entFindA = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>((global::Xamarin.Forms.Element)this, "entFindA");
            FndEntryX = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "FndEntryX");
            btnAya2shw = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ImageButton>((global::Xamarin.Forms.Element)this, "btnAya2shw");
            btnShowStatus = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ImageButton>((global::Xamarin.Forms.Element)this, "btnShowStatus");
            btnPublish = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ImageButton>((global::Xamarin.Forms.Element)this, "btnPublish");
            lblCntFindB = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "lblCntFindB");
            Stk4ScpGBFndX = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>((global::Xamarin.Forms.Element)this, "Stk4ScpGBFndX");
            entFindB = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>((global::Xamarin.Forms.Element)this, "entFindB");
            ItemsListViewB = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>((global::Xamarin.Forms.Element)this, "ItemsListViewB");
            xAgTyp = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "xAgTyp");
            EntslcAZtyp = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>((global::Xamarin.Forms.Element)this, "EntslcAZtyp");
            EntslcFindA = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>((global::Xamarin.Forms.Element)this, "EntslcFindA");
            EntslcFindB = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>((global::Xamarin.Forms.Element)this, "EntslcFindB");
            xUsrNam = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "xUsrNam");
            slcSrchNo = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>((global::Xamarin.Forms.Element)this, "slcSrchNo");
            slcSrchNoPub = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>((global::Xamarin.Forms.Element)this, "slcSrchNoPub");
            arrHid = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ImageButton>((global::Xamarin.Forms.Element)this, "arrHid");
            ListNotXzooM = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "ListNotXzooM");
            ItemsListViewWFnd = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>((global::Xamarin.Forms.Element)this, "ItemsListViewWFnd");
            ShwListWFndback = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ImageButton>((global::Xamarin.Forms.Element)this, "ShwListWFndback");
            btnSndOk = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ImageButton>((global::Xamarin.Forms.Element)this, "btnSndOk");
            // This is the last lookup. A new named element in the markup gets no field value
            // unless a matching line is added here.
            lblConnct = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>((global::Xamarin.Forms.Element)this, "lblConnct");
        }

        // Item cell: a rounded card with the record's text centred and wrapped
        private static ViewCell CreateRecordCell()
        {
            // The label fills its space and centres its text both ways, and word wrap breaks long
            // record text onto further lines instead of running it past the edge.
            var recordLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            // Bindings resolve against the cell's binding context. Each item therefore needs
            // STRX_A for the text and FontOpcSmall for a numeric font size.
            recordLabel.SetBinding(Label.TextProperty, "STRX_A");
            // SetDynamicResource looks the colour up by key in the resources in scope and
            // reapplies it whenever that key is replaced, so a theme change recolours existing
            // cells without rebuilding them.
            recordLabel.SetDynamicResource(Label.TextColorProperty, "RecordFnt1Clr");
            recordLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");

            var innerStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // One item property, FontOpcX3X, drives this padding and spacing and the card's corner
            // radius below, so all three scale together. Its value must convert to a Thickness for
            // padding and to a number for spacing and radius.
            innerStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX3X");
            innerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
            innerStack.Children.Add(recordLabel);

            var card = new Frame
            {
                HasShadow = true,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            card.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
            card.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            // The card pads with FontOpcX2X and the inner stack with FontOpcX3X, so the text sits
            // inside two padded layers whose combined size comes from two separate item values.
            card.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            card.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
            card.Content = innerStack;

            // The card sits alone in a grid that fills vertically.
            var cardGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            cardGrid.Children.Add(card);

            var middleStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            // Spacing only affects gaps between children, and this stack has a single child, so
            // FontOpcX5X has no visible effect here until another child is added.
            middleStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
            middleStack.Children.Add(cardGrid);

            var outerStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // The outer stack fills the row horizontally and adds FontOpcX2X padding around
            // everything, keeping neighbouring cards apart.
            outerStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            outerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
            outerStack.Children.Add(middleStack);

            // A fresh tree is built on every call, so cells never share views. The binding context
            // given to the ViewCell flows down to every nested element and feeds all the bindings
            // above.
            return new ViewCell { View = outerStack };
        }
        #endregion
    }
}
