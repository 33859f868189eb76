/*
 * Declares part of a popup page class whose XAML is compiled at build time. Its constructor builds
 * the page from that markup, and it holds event handler methods that the markup can attach to
 * control events by name.
 */
using QuraanWordsAna.Helpers;
using QuraanWordsAna.ViewModels;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.TizenSpecific;
using Newtonsoft.Json;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;


namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_4_upd : PopupPage
    {
        public Op_page_4_upd()
        {
            // InitializeComponent is generated from the page's XAML. It must run before any named
            // control is used, because it creates those controls and attaches any handlers the
            // markup names.
            InitializeComponent();
        }

        private void slcDescTyp_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {

        }

        private void SendDel_Clicked(object sender, EventArgs e)
        {

        }

        private void SendIcn_Clicked(object sender, EventArgs e)
        {

        }
    }
}
