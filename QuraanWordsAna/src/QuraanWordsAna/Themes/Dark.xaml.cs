/*
 * Code-behind whose constructor loads this resource dictionary's XAML-defined resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Themes
{
    public partial class Dark : ResourceDictionary
    {
        public Dark()
        {
            // Populates the dictionary from its XAML markup.
            InitializeComponent();
        }
    }
}
