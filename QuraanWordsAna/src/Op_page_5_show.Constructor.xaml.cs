/*
 * Builds the page by loading its XAML-declared layout, which is compiled at build time because of
 * the attribute on the class.
 */
using Xamarin.Forms;
using Plugin.Settings;
using QuraanWordsAna.Models;
using QuraanWordsAna.Services;
using Xamarin.Essentials;
using System.Net.Http;
using Xamarin.Forms.Xaml;
using MvvmHelpers;
using Xamarin.CommunityToolkit.UI.Views;
using Rg.Plugins.Popup.Services;

namespace QuraanWordsAna.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Op_page_5_show : ContentPage
	{
		public Op_page_5_show()
		{
			// Named XAML elements remain null until this call creates them, so any code using them
			// must come after it.
			InitializeComponent();
		}
	}
}
