using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using QuraanWordsAna.Models;
using QuraanWordsAna.Models.DB;
using QuraanWordsAna.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Extensions;
using QuraanWordsAna.Services;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_1 : ContentPage
    {
    }
}
