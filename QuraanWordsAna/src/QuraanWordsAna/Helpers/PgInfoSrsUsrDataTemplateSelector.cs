/*
 * Picks a row template for each guide entry: entries where DescBy.Equals(0) holds get SrsTemplate,
 * and all others get UsrTemplate.
 */
using QuraanWordsAna.Models;
using System;
using Xamarin.Forms;

namespace QuraanWordsAna.Helpers
{
    public class PgInfoSrsUsrDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate UsrTemplate { get; set; }
        public DataTemplate SrsTemplate { get; set; }
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Items must be sp_appUseGuide instances, because the direct cast throws for any other
            // type.
            var evt = (sp_appUseGuide)item;
            if (evt.DescBy.Equals(0))
            {
                return SrsTemplate;
            }
            else
            {
                return UsrTemplate;
            }
        }
    }
}
