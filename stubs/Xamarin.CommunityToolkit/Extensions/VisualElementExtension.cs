// Stand-in for the Xamarin.CommunityToolkit package (not served here): shows snack bars from pages and views.
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Extensions
{
    public static class VisualElementExtension
    {
        /// <summary>
        /// Shows a snack bar over the element; true when its action was tapped. Throws
        /// ArgumentNullException for a null element.
        /// </summary>
        public static Task<bool> DisplaySnackBarAsync(this VisualElement visualElement, SnackBarOptions snackBarOptions)
        {
            return SnackBar.ShowAsync(visualElement, snackBarOptions);
        }
    }
}
