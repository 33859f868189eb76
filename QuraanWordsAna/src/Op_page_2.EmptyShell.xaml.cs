using Plugin.Settings.Abstractions;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using QuraanWordsAna.Services;
using QuraanWordsAna.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_2 : ContentPage
    {
        
    }
}
