/*
 * Builds in code the item template for a picker-style list on this page: a ViewCell whose nested
 * stacks and frames hold a lamp icon, a main text and an info text. Spacing, padding, corner
 * radii, icon size and font sizes are bound to properties of the item's binding context, while
 * colours and the icon style are dynamic resources, so they follow resource changes at runtime.
 * Converters are fetched by key through FindConverter while the cell is built. The lamp column and
 * the info row are both driven by "ShowPkrInfo" and "STRX_I", the lamp column through a converter
 * and the info row directly.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
	public partial class Op_page_6 : ContentPage
	{
		/// <summary>
		/// Looks in the page's own resources first, so a page-level converter wins over an
		/// application-level one with the same key. The fallback uses the dictionary indexer, which
		/// throws KeyNotFoundException if neither dictionary has the key. The cast throws
		/// InvalidCastException if the entry is not an IValueConverter.
		/// </summary>
		IValueConverter FindConverter (string key)
		{
			// The null check keeps a page without a resource dictionary on the application
			// fallback path.
			if (Resources != null && Resources.TryGetValue (key, out var value))
				return (IValueConverter)value;
			return (IValueConverter)Application.Current.Resources[key];
		}

		/// <summary>
		/// Each call returns a new, independent cell tree. The bindings set no source, so they
		/// resolve against the binding context the cell receives. Converters are looked up here
		/// rather than at binding time, so their keys must already be registered when this runs.
		/// </summary>
		ViewCell CreateItemCell ()
		{
			var cell = new ViewCell ();

			var outerStack = new StackLayout {
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			// Padding and Margin of the outer stack read the same item property, so one value sets
			// both the inner spacing and the outer gap.
			outerStack.SetBinding (Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
			outerStack.SetBinding (View.MarginProperty, "FontOpcX2X");

			var innerStack = new StackLayout {
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			innerStack.SetBinding (StackLayout.SpacingProperty, "FontOpcX2X");

			var grid = new Grid {
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.Transparent
			};

			var outerFrame = new Frame ();
			// Dynamic resources are looked up by key and update when the resource value is
			// replaced. A static assignment would keep the colour it had when the cell was built.
			outerFrame.SetDynamicResource (VisualElement.BackgroundColorProperty, "cpXtClr");
			outerFrame.HasShadow = true;
			outerFrame.SetBinding (Frame.CornerRadiusProperty, "FontOpcX10X");
			outerFrame.SetBinding (Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");
			outerFrame.SetDynamicResource (Frame.BorderColorProperty, "BordClr");
			outerFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
			outerFrame.VerticalOptions = LayoutOptions.FillAndExpand;

			var innerFrame = new Frame ();
			innerFrame.SetDynamicResource (VisualElement.BackgroundColorProperty, "Drk8thClr");
			innerFrame.HasShadow = true;
			innerFrame.SetBinding (Frame.CornerRadiusProperty, "FontOpcX10X");
			innerFrame.SetBinding (Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
			innerFrame.SetDynamicResource (Frame.BorderColorProperty, "BordClr");
			innerFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
			innerFrame.VerticalOptions = LayoutOptions.FillAndExpand;

			// This horizontal row places the hint column on the left and the text column on the
			// right. Its fixed zero spacing and padding keep the two columns flush.
			var rowStack = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				Spacing = 0d,
				Padding = new Thickness (0d),
				Margin = new Thickness (0d, 0d, 3d, 0d)
			};

			var hintStack = new StackLayout {
				Orientation = StackOrientation.Vertical,
				Margin = new Thickness (3d, 0d, 0d, 0d),
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			// The hint column's visibility is "ShowPkrInfo" passed through the converter named
			// TrueToFalseConverter. The info row further down binds the same property without a
			// converter.
			hintStack.SetBinding (VisualElement.IsVisibleProperty, new Binding ("ShowPkrInfo", converter: FindConverter ("TrueToFalseConverter")));

			var lampStack = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness (0d),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			// The lamp's visibility depends on "STRX_I" through DashToFalseConverter. The info
			// text row uses the same binding, so both respond to the same value.
			lampStack.SetBinding (VisualElement.IsVisibleProperty, new Binding ("STRX_I", converter: FindConverter ("DashToFalseConverter")));

			var lampImage = new Image {
				Source = (ImageSource)new ImageSourceConverter ().ConvertFromInvariantString ("lamp_idea.png")
			};
			lampImage.SetDynamicResource (VisualElement.StyleProperty, "ItmImgOpacity");
			lampImage.Aspect = Aspect.AspectFit;
			// Width and height share one bound value, and AspectFit keeps the picture's
			// proportions inside that square.
			lampImage.SetBinding (VisualElement.WidthRequestProperty, "FontOpcX20X");
			lampImage.SetBinding (VisualElement.HeightRequestProperty, "FontOpcX20X");
			lampImage.BackgroundColor = Color.Transparent;
			lampImage.VerticalOptions = LayoutOptions.CenterAndExpand;
			lampImage.HorizontalOptions = LayoutOptions.CenterAndExpand;

			lampStack.Children.Add (lampImage);
			hintStack.Children.Add (lampStack);
			rowStack.Children.Add (hintStack);

			var textStack = new StackLayout {
				Orientation = StackOrientation.Vertical,
				BackgroundColor = Color.Transparent
			};
			textStack.SetBinding (Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
			textStack.HorizontalOptions = LayoutOptions.FillAndExpand;
			textStack.VerticalOptions = LayoutOptions.FillAndExpand;

			var textFrame = new Frame ();
			textFrame.SetDynamicResource (VisualElement.BackgroundColorProperty, "cpXtClr");
			textFrame.HasShadow = true;
			textFrame.SetBinding (Frame.CornerRadiusProperty, "FontOpcX10X");
			textFrame.SetBinding (Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
			textFrame.SetDynamicResource (Frame.BorderColorProperty, "BordClr");
			textFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
			textFrame.VerticalOptions = LayoutOptions.FillAndExpand;

			var mainTextStack = new StackLayout {
				Orientation = StackOrientation.Horizontal
			};
			mainTextStack.SetBinding (Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
			mainTextStack.SetBinding (StackLayout.SpacingProperty, "FontOpcX3X");
			mainTextStack.HorizontalOptions = LayoutOptions.FillAndExpand;
			mainTextStack.VerticalOptions = LayoutOptions.FillAndExpand;

			var mainLabel = new Label ();
			mainLabel.SetBinding (Label.TextProperty, "STRX_A");
			mainLabel.SetBinding (Label.PaddingProperty, "FontOpcX2X");
			mainLabel.SetDynamicResource (Label.TextColorProperty, "cpXbClr");
			mainLabel.SetBinding (Label.FontSizeProperty, "FontOpcMedium");
			mainLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
			mainLabel.VerticalOptions = LayoutOptions.FillAndExpand;
			mainLabel.HorizontalTextAlignment = TextAlignment.Center;
			mainLabel.VerticalTextAlignment = TextAlignment.Center;
			mainLabel.LineBreakMode = LineBreakMode.WordWrap;

			mainTextStack.Children.Add (mainLabel);
			textFrame.Content = mainTextStack;
			textStack.Children.Add (textFrame);

			var infoStack = new StackLayout {
				Padding = new Thickness (0d),
				Margin = new Thickness (0d)
			};
			// The info stack binds "ShowPkrInfo" directly, so the info text sits under the main
			// text inside the same column.
			infoStack.SetBinding (VisualElement.IsVisibleProperty, "ShowPkrInfo");

			var infoTextStack = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness (0d),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			infoTextStack.SetBinding (VisualElement.IsVisibleProperty, new Binding ("STRX_I", converter: FindConverter ("DashToFalseConverter")));

			var infoLabel = new Label ();
			infoLabel.SetBinding (Label.TextProperty, "STRX_I");
			infoLabel.SetBinding (Label.PaddingProperty, "FontOpcX2X");
			infoLabel.SetDynamicResource (Label.TextColorProperty, "DrkFntMinClr");
			infoLabel.SetBinding (Label.FontSizeProperty, "FontOpcMicroCap");
			infoLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
			infoLabel.VerticalOptions = LayoutOptions.FillAndExpand;
			infoLabel.HorizontalTextAlignment = TextAlignment.Center;
			infoLabel.VerticalTextAlignment = TextAlignment.Center;
			infoLabel.LineBreakMode = LineBreakMode.WordWrap;

			infoTextStack.Children.Add (infoLabel);
			infoStack.Children.Add (infoTextStack);
			textStack.Children.Add (infoStack);
			rowStack.Children.Add (textStack);

			// The tree is assembled from the inside out: row into inner frame, inner frame into
			// outer frame, then grid, inner stack and outer stack. The outer stack becomes the
			// cell's view.
			innerFrame.Content = rowStack;
			outerFrame.Content = innerFrame;
			grid.Children.Add (outerFrame);
			innerStack.Children.Add (grid);
			outerStack.Children.Add (innerStack);
			cell.View = outerStack;
			return cell;
		}
	}
}
