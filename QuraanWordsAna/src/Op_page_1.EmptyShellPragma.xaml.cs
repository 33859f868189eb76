#pragma warning disable RECS0165 // Asynchronous methods should return a Task instead of void

using QuraanWordsAna.Helpers;
using QuraanWordsAna.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_1 : ContentPage
    {
    }
}
