using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using QuraanWordsAna.Objects;
using QuraanWordsAna.Services;
using QuraanWordsAna.ViewModels;
using QuraanWordsAna.Controls;
using Plugin.Settings;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_7 : ContentPage
    {
    }
}
