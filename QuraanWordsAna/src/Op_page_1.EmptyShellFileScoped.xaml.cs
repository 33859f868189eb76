namespace QuraanWordsAna.Views;
[global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
public partial class Op_page_1 : global::Xamarin.Forms.ContentPage
{
}
