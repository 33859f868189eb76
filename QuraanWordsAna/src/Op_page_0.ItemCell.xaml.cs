/*
 * Builds, in code, one list row: a framed card whose two-column grid holds a wrapped text label on
 * the left and an image on the right. Colours and styles come from dynamic resource keys, so they
 * follow later changes to those dictionary entries. Sizes, padding, corner radius and content come
 * from bindings that have no explicit source, so they resolve against the cell's BindingContext.
 * FindResource supplies the one converter the image binding needs.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views {
    public partial class Op_page_0 : ContentPage
    {
		/// <summary>
		/// Checks the page's own dictionary first, so a page entry shadows an application entry
		/// with the same key. It returns null when neither dictionary has the key.
		/// </summary>
		private object FindResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
				return appValue;
			return null;
		}

		/// <summary>
		/// Each call creates a fresh tree of views, so no view is shared between rows. Paths such
		/// as STRX_A, INTX_B and the FontOpc values must exist on whatever object becomes the
		/// cell's BindingContext.
		/// </summary>
		private ViewCell CreateItemCell()
		{
			var cell = new ViewCell();

			var outerFrame = new Frame
			{
				HasShadow = false,
				Margin = new Thickness(3, 3, 3, 10),
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			// A dynamic resource key that is not found leaves the property at its default value.
			// Adding or replacing the key later restyles cells that already exist.
			outerFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk17thClr");
			outerFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
			// Corner radius and padding are taken from the bound item, so one item's values set
			// the card's proportions.
			outerFrame.SetBinding(Frame.CornerRadiusProperty, new Binding("FontOpcX10X"));
			outerFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX2X"));

			var outerStack = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			outerStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX3X"));

			var rowStack = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			rowStack.SetBinding(View.MarginProperty, new Binding("FontOpcX2X"));

			var grid = new Grid
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			// The star column takes whatever width the auto column leaves. The auto column sizes
			// itself to the image frame.
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

			var textOuterFrame = new Frame
			{
				HasShadow = false,
				Padding = new Thickness(1, 0, 1, 0),
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			// The column is set before the frame is added to the grid. A view with no column set
			// would default to column 0.
			Grid.SetColumn(textOuterFrame, 0);
			textOuterFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk10thClr");
			textOuterFrame.SetDynamicResource(Frame.BorderColorProperty, "ntXbClr");
			textOuterFrame.SetBinding(Frame.CornerRadiusProperty, new Binding("FontOpcX10X"));
			textOuterFrame.SetBinding(View.MarginProperty, new Binding("FontOpcX2X"));

			var textInnerFrame = new Frame
			{
				HasShadow = true,
				Padding = new Thickness(0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			textInnerFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
			textInnerFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
			textInnerFrame.SetBinding(Frame.CornerRadiusProperty, new Binding("FontOpcX10X"));
			textInnerFrame.SetBinding(View.MarginProperty, new Binding("FontOpcX2X"));

			var textStack = new StackLayout
			{
				Padding = new Thickness(0),
				Spacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};

			var textLabel = new Label
			{
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				LineBreakMode = LineBreakMode.WordWrap
			};
			textLabel.SetBinding(Label.TextProperty, new Binding("STRX_A"));
			textLabel.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
			// This is the same value that sets the image's width and height, so the text block and
			// the image get matching height requests.
			textLabel.SetBinding(VisualElement.HeightRequestProperty, new Binding("FontOpcX50X"));
			textLabel.SetDynamicResource(Label.TextColorProperty, "DrkFntMinClr");
			// Properties set directly on the label through bindings or dynamic resources take
			// precedence over matching setters in this style.
			textLabel.SetDynamicResource(VisualElement.StyleProperty, "ListItemDetailTextStyle");
			textLabel.SetBinding(Label.FontSizeProperty, new Binding("FontOpcLarge"));

			textStack.Children.Add(textLabel);
			textInnerFrame.Content = textStack;
			textOuterFrame.Content = textInnerFrame;
			grid.Children.Add(textOuterFrame);

			var imageOuterFrame = new Frame
			{
				HasShadow = false,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetColumn(imageOuterFrame, 1);
			imageOuterFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk10thClr");
			imageOuterFrame.SetBinding(Frame.CornerRadiusProperty, new Binding("FontOpcX10X"));
			imageOuterFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX3X"));
			imageOuterFrame.SetDynamicResource(Frame.BorderColorProperty, "Drk8thClr");

			var imageInnerFrame = new Frame
			{
				HasShadow = false,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			imageInnerFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
			imageInnerFrame.SetBinding(Frame.CornerRadiusProperty, new Binding("FontOpcX10X"));
			imageInnerFrame.SetBinding(View.MarginProperty, new Binding("FontOpcX2X"));
			imageInnerFrame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX2X"));
			imageInnerFrame.SetDynamicResource(Frame.BorderColorProperty, "Drk7thClr");

			var imageOuterStack = new StackLayout
			{
				Spacing = 0,
				Margin = new Thickness(0),
				BackgroundColor = Color.Transparent,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			imageOuterStack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding("FontOpcX2X"));

			var imageStack = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};

			var image = new Image
			{
				Aspect = Aspect.AspectFit,
				BackgroundColor = Color.Transparent,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand
			};
			// The converter is looked up once, when the cell is built. If the key is missing or
			// holds something other than an IValueConverter, the binding gets a null converter and
			// passes INTX_B to Source unconverted.
			image.SetBinding(Image.SourceProperty, new Binding("INTX_B", converter: FindResource("IntNToImageSConverter") as IValueConverter));
			// The style is keyed by name, so changing that resource entry changes the image's
			// appearance in every cell.
			image.SetDynamicResource(VisualElement.StyleProperty, "ItmImgOpacity");
			image.SetBinding(VisualElement.WidthRequestProperty, new Binding("FontOpcX50X"));
			image.SetBinding(VisualElement.HeightRequestProperty, new Binding("FontOpcX50X"));

			// The image side is assembled from the inside out, ending with the frame that is added
			// to grid column 1.
			imageStack.Children.Add(image);
			imageOuterStack.Children.Add(imageStack);
			imageInnerFrame.Content = imageOuterStack;
			imageOuterFrame.Content = imageInnerFrame;
			grid.Children.Add(imageOuterFrame);

			rowStack.Children.Add(grid);
			outerStack.Children.Add(rowStack);
			outerFrame.Content = outerStack;
			// The finished card becomes the cell's only view.
			cell.View = outerFrame;
			return cell;
		}
	}
}
