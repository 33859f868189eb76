/*
 * Adds two internal fields to a private nested class of the page: an object array and an
 * enclosing-page reference.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Runtime.ExceptionServices;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_16 : ContentPage
    {
        private sealed partial class hw
        {
            internal object[] parentValues;

            /// <summary>
            /// Starts null and has no initializer here.
            /// </summary>
            internal Op_page_16 root;
        }
    }
}
