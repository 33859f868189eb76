/*
 * Picks a row template for each message: items with MsgTyp 3 get HTemplate, and all other items
 * get VTemplate.
 */
using QuraanWordsAna.Models;
using System;
using Xamarin.Forms;

namespace QuraanWordsAna.Helpers
{
    public class AMsgAlarmDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate HTemplate { get; set; }
        public DataTemplate VTemplate { get; set; }
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Each item must be an sp_MobApp_MSGs_Shw, because the direct cast throws
            // InvalidCastException for any other type.
            var evt = (sp_MobApp_MSGs_Shw)item;
            if (evt.MsgTyp.Equals(3))
            {
                return HTemplate;
            }
            else
            {
                return VTemplate;
            }
        }
    }
}
