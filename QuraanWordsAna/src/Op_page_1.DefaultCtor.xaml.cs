/*
 * Defines a Xamarin.Forms page whose layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_1 : ContentPage
    {
        #region Ctors  
        public Op_page_1()
        {
            // Builds the XAML-declared controls; named elements stay null until this returns.
            InitializeComponent();
        }

        #endregion Ctors
    }
}
