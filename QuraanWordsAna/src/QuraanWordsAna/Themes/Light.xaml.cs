/*
 * Code-behind for a XAML resource dictionary whose entries are declared in markup.
 */
using Xamarin.Forms;

namespace QuraanWordsAna.Themes
{
	public partial class Light : ResourceDictionary
	{
		/// <summary>
		/// InitializeComponent loads the XAML entries; without it the dictionary stays empty.
		/// </summary>
		public Light() => InitializeComponent();
	}
}
