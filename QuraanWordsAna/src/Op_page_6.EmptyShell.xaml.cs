using System.Runtime.CompilerServices;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Op_page_6: ContentPage
	{
	}
}
