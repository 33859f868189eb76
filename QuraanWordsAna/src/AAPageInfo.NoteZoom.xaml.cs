/*
 * Switches a note editor between an enlarged and a normal layout, driven by a button or by text
 * edits. ShwZoom holds the state; ShwScreenDo flips it, and ZoomXDo presets it so the flip
 * enlarges when the note has text and restores when it is empty.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class AAPageInfo : ContentPage
    {
        void ShwScreenDo()
        {
            if (!ShwZoom) 
            {        
                EntNotX.HeightRequest = 300;
                ShwZoom = true;
                ShwScreen.Source = "goD.png";

                // Both orientations stack vertically here; with text, the frame sits at the top in
                // landscape and centred in portrait.
                if (SWidth > SHeight)
                {
                    Stk4ScpNotXa.Orientation = StackOrientation.Vertical;
                    if (EntNotX.Text.Length > 0)
                        frmShwScreen.VerticalOptions = LayoutOptions.StartAndExpand;
                }
                else
                {
                    Stk4ScpNotXa.Orientation = StackOrientation.Vertical;
                    if (EntNotX.Text.Length > 0)
                        frmShwScreen.VerticalOptions = LayoutOptions.CenterAndExpand;
                }        

                // Returning skips the restore steps below.
                return;
            }
            // Restoring uses a side-by-side layout only when width exceeds height.
            if (SWidth > SHeight)
            {
                Stk4ScpNotXa.Orientation = StackOrientation.Horizontal;
            }
            else
            {
                Stk4ScpNotXa.Orientation = StackOrientation.Vertical;
            }

            frmShwScreen.VerticalOptions = LayoutOptions.EndAndExpand;
            EntNotX.HeightRequest = EntDescByNam.HeightRequest;
            ShwZoom = false;
            ShwScreen.Source = "goU.png";
        }
        async void ShwScreen_Clicked(object sender, System.EventArgs e)
        {          
            // Pulses the button to double size and back before toggling.
            await ShwScreen.ScaleTo(2, 100, Easing.CubicInOut);
            await Task.Delay(20);
            await ShwScreen.ScaleTo(1, 100, Easing.CubicIn);
            ShwScreenDo();

        }
        private void EntNotX_TextChanged(object sender, TextChangedEventArgs e)
        {
            ZoomXDo();
        }
        void ZoomXDo()
        {
            // False makes ShwScreenDo enlarge, so typing keeps the note enlarged.
            if (EntNotX.Text.Length > 0)
            {
                ShwZoom = false;
                frmShwScreen.VerticalOptions = LayoutOptions.StartAndExpand;
                ShwScreenDo();
                return;
            }
            // True makes the call restore the normal layout.
            ShwZoom = true;
            frmShwScreen.VerticalOptions = LayoutOptions.EndAndExpand;
            ShwScreenDo();
        }
    }
}
