using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Services;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Op_page_7 : ContentPage
	{
	}
}
