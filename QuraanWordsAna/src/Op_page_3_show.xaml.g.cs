#pragma warning disable 1591

namespace QuraanWordsAna.Views {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class Op_page_3_show {

        private sealed partial class ky {

            internal object LoadDataTemplate() {
                ViewCell cell = new ViewCell();

                StackLayout rootLayout = new StackLayout();
                rootLayout.Orientation = StackOrientation.Vertical;
                rootLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
                rootLayout.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                rootLayout.SetBinding(View.MarginProperty, "FontOpcX2X");

                Frame outerFrame = new Frame();
                outerFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
                outerFrame.HasShadow = true;
                outerFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
                outerFrame.Padding = new Thickness(0);
                outerFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
                outerFrame.VerticalOptions = LayoutOptions.FillAndExpand;

                StackLayout contentLayout = new StackLayout();
                contentLayout.Orientation = StackOrientation.Vertical;
                contentLayout.Padding = new Thickness(0);
                contentLayout.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                contentLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
                contentLayout.VerticalOptions = LayoutOptions.FillAndExpand;

                StackLayout rowLayout = new StackLayout();
                rowLayout.Orientation = StackOrientation.Horizontal;
                rowLayout.BackgroundColor = Color.Transparent;
                rowLayout.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                rowLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
                rowLayout.VerticalOptions = LayoutOptions.FillAndExpand;

                Label labelE = new Label();
                labelE.SetBinding(Label.TextProperty, "INTX_E");
                labelE.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX20X");
                labelE.SetDynamicResource(Label.TextColorProperty, "DrkFnt2ndClr");
                labelE.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
                labelE.HorizontalOptions = LayoutOptions.FillAndExpand;
                labelE.VerticalOptions = LayoutOptions.FillAndExpand;
                labelE.HorizontalTextAlignment = TextAlignment.Center;
                labelE.VerticalTextAlignment = TextAlignment.Center;
                rowLayout.Children.Add(labelE);

                BoxView separator1 = new BoxView();
                separator1.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk16thClr");
                separator1.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX10X");
                separator1.WidthRequest = 1.0;
                separator1.HorizontalOptions = LayoutOptions.Center;
                separator1.VerticalOptions = LayoutOptions.FillAndExpand;
                rowLayout.Children.Add(separator1);

                Label labelD = new Label();
                labelD.SetBinding(Label.TextProperty, "INTX_D");
                labelD.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX20X");
                labelD.SetDynamicResource(Label.TextColorProperty, "DrkFnt2ndClr");
                labelD.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
                labelD.HorizontalOptions = LayoutOptions.FillAndExpand;
                labelD.VerticalOptions = LayoutOptions.FillAndExpand;
                labelD.HorizontalTextAlignment = TextAlignment.Center;
                labelD.VerticalTextAlignment = TextAlignment.Center;
                rowLayout.Children.Add(labelD);

                BoxView separator2 = new BoxView();
                separator2.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk16thClr");
                separator2.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX10X");
                separator2.WidthRequest = 1.0;
                separator2.HorizontalOptions = LayoutOptions.Center;
                separator2.VerticalOptions = LayoutOptions.FillAndExpand;
                rowLayout.Children.Add(separator2);

                Label labelC = new Label();
                labelC.SetBinding(Label.TextProperty, "INTX_C");
                labelC.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX30X");
                labelC.SetDynamicResource(Label.TextColorProperty, "DrkFntMinClr");
                labelC.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
                labelC.HorizontalOptions = LayoutOptions.FillAndExpand;
                labelC.VerticalOptions = LayoutOptions.FillAndExpand;
                labelC.HorizontalTextAlignment = TextAlignment.Center;
                labelC.VerticalTextAlignment = TextAlignment.Center;
                rowLayout.Children.Add(labelC);

                BoxView separator3 = new BoxView();
                separator3.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk16thClr");
                separator3.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX10X");
                separator3.WidthRequest = 1.0;
                separator3.HorizontalOptions = LayoutOptions.Center;
                separator3.VerticalOptions = LayoutOptions.FillAndExpand;
                rowLayout.Children.Add(separator3);

                StackLayout stringBOuter = new StackLayout();
                stringBOuter.Orientation = StackOrientation.Horizontal;
                stringBOuter.Spacing = 0.0;
                stringBOuter.Padding = new Thickness(0);
                stringBOuter.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX50X");
                stringBOuter.HorizontalOptions = LayoutOptions.FillAndExpand;

                StackLayout stringBInner = new StackLayout();
                stringBInner.Orientation = StackOrientation.Horizontal;
                stringBInner.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                stringBInner.Padding = new Thickness(0);
                stringBInner.HorizontalOptions = LayoutOptions.CenterAndExpand;

                Label labelStringB = new Label();
                labelStringB.SetBinding(Label.TextProperty, "STRX_B");
                labelStringB.SetDynamicResource(Label.TextColorProperty, "DrkFntMinClr");
                labelStringB.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
                labelStringB.HorizontalOptions = LayoutOptions.Center;
                labelStringB.VerticalOptions = LayoutOptions.FillAndExpand;
                labelStringB.HorizontalTextAlignment = TextAlignment.Center;
                labelStringB.VerticalTextAlignment = TextAlignment.Center;
                stringBInner.Children.Add(labelStringB);

                Label labelB = new Label();
                labelB.SetBinding(Label.TextProperty, "INTX_B");
                labelB.SetDynamicResource(Label.TextColorProperty, "DrkFnt2ndClr");
                labelB.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
                labelB.HorizontalOptions = LayoutOptions.Center;
                labelB.VerticalOptions = LayoutOptions.FillAndExpand;
                labelB.HorizontalTextAlignment = TextAlignment.Center;
                labelB.VerticalTextAlignment = TextAlignment.Center;
                stringBInner.Children.Add(labelB);

                stringBOuter.Children.Add(stringBInner);
                rowLayout.Children.Add(stringBOuter);

                BoxView separator4 = new BoxView();
                separator4.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk16thClr");
                separator4.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX10X");
                separator4.WidthRequest = 1.0;
                separator4.HorizontalOptions = LayoutOptions.Center;
                separator4.VerticalOptions = LayoutOptions.FillAndExpand;
                rowLayout.Children.Add(separator4);

                StackLayout stringAOuter = new StackLayout();
                stringAOuter.Orientation = StackOrientation.Horizontal;
                stringAOuter.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                stringAOuter.Padding = new Thickness(0);
                stringAOuter.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX50X");
                stringAOuter.HorizontalOptions = LayoutOptions.FillAndExpand;

                StackLayout stringAInner = new StackLayout();
                stringAInner.Orientation = StackOrientation.Horizontal;
                stringAInner.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                stringAInner.Padding = new Thickness(0);
                stringAInner.HorizontalOptions = LayoutOptions.CenterAndExpand;

                BoxView markerP = new BoxView();
                markerP.SetBinding(VisualElement.IsVisibleProperty, "Show5StrP");
                markerP.BackgroundColor = Color.Green;
                markerP.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX5X");
                markerP.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX5X");
                markerP.HorizontalOptions = LayoutOptions.CenterAndExpand;
                markerP.VerticalOptions = LayoutOptions.Center;
                stringAInner.Children.Add(markerP);

                Label labelStringA = new Label();
                labelStringA.SetBinding(Label.TextProperty, "STRX_A");
                labelStringA.SetDynamicResource(Label.TextColorProperty, "DrkFnt3thClr");
                labelStringA.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
                labelStringA.HorizontalOptions = LayoutOptions.Center;
                labelStringA.VerticalOptions = LayoutOptions.FillAndExpand;
                labelStringA.HorizontalTextAlignment = TextAlignment.Center;
                labelStringA.VerticalTextAlignment = TextAlignment.Center;
                stringAInner.Children.Add(labelStringA);

                BoxView markerQ = new BoxView();
                markerQ.SetBinding(VisualElement.IsVisibleProperty, "Show5StrQ");
                markerQ.BackgroundColor = Color.Red;
                markerQ.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX5X");
                markerQ.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX5X");
                markerQ.HorizontalOptions = LayoutOptions.CenterAndExpand;
                markerQ.VerticalOptions = LayoutOptions.Center;
                stringAInner.Children.Add(markerQ);

                stringAOuter.Children.Add(stringAInner);
                rowLayout.Children.Add(stringAOuter);

                BoxView separator5 = new BoxView();
                separator5.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk16thClr");
                separator5.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX10X");
                separator5.WidthRequest = 1.0;
                separator5.HorizontalOptions = LayoutOptions.Center;
                separator5.VerticalOptions = LayoutOptions.FillAndExpand;
                rowLayout.Children.Add(separator5);

                Label labelA = new Label();
                labelA.SetBinding(Label.TextProperty, new Binding("INTX_A", stringFormat: "{0:00000}"));
                labelA.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX50X");
                labelA.SetDynamicResource(Label.TextColorProperty, "DrkFntMinClr");
                labelA.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
                labelA.HorizontalOptions = LayoutOptions.FillAndExpand;
                labelA.VerticalOptions = LayoutOptions.FillAndExpand;
                labelA.HorizontalTextAlignment = TextAlignment.Center;
                labelA.VerticalTextAlignment = TextAlignment.Center;
                rowLayout.Children.Add(labelA);

                contentLayout.Children.Add(rowLayout);

                Frame textFrame = new Frame();
                textFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk6thClr");
                textFrame.HasShadow = true;
                textFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
                textFrame.Margin = new Thickness(5, 1, 5, 3);
                textFrame.Padding = new Thickness(0);
                textFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
                textFrame.VerticalOptions = LayoutOptions.FillAndExpand;

                Label labelStringC = new Label();
                labelStringC.SetBinding(Label.TextProperty, "STRX_C");
                labelStringC.SetDynamicResource(Label.TextColorProperty, "DrkFnt3thClr");
                labelStringC.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
                labelStringC.SetBinding(Label.PaddingProperty, "FontOpcX2X");
                labelStringC.HorizontalOptions = LayoutOptions.FillAndExpand;
                labelStringC.VerticalOptions = LayoutOptions.FillAndExpand;
                labelStringC.HorizontalTextAlignment = TextAlignment.Center;
                labelStringC.VerticalTextAlignment = TextAlignment.Center;
                labelStringC.LineBreakMode = LineBreakMode.WordWrap;
                textFrame.Content = labelStringC;

                contentLayout.Children.Add(textFrame);
                outerFrame.Content = contentLayout;
                rootLayout.Children.Add(outerFrame);
                cell.View = rootLayout;
                return cell;
            }
        }
    }
}
