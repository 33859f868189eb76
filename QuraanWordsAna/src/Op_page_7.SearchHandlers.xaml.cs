using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using QuraanWordsAna.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_7 : ContentPage
    {
        // اختيار الحد = بحث عن كلمة اساسية
        void slcSrchNo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // خالات متغير نام البحث
            SrchFilNam = "";
            try
            {

                // هنا نعيد اختيار بيانات الحد القديم
                var DevAct = (sp_MobApp_ABC_Get)slcSrchNo.SelectedItem;

                // الرقم التسلسلي للجدول
                SrchFilNo = Convert.ToInt32(DevAct.INTX_A);
                Settings.svDF_SrchFilNo = Convert.ToInt32(DevAct.INTX_A);

                // اسم البحث 
                SrchFilNam = DevAct.STRX_A;
                Settings.svDF_SrchFilNam = SrchFilNam;

                // منشور ام بحث خاص
                SrchPublshd = Convert.ToInt32(DevAct.INTX_B);
                SrchFilNotX = DevAct.STRX_B; SrchFilNotXBy = DevAct.STRX_C; SrchFilLinkTyp = Convert.ToInt32(DevAct.INTX_E);


                // هنا الحقول اوضع ف خيوط اتنين عشان في سيطر اخرى يتم عرضها
                // مثل في البحث يبدا بكذا ويحتوي وينتهي بكذا

                // هنا نعيد كتاية حقل موضوع البحث = الخيط الاول لو متوفر
                try
                {
                    // هنا نعيد تخزين المسترجع في خيط الكويري
                    SQLstrE = DevAct.STRX_J;
                    TMPsavedQu = 0;
                    FLDCapcntSlcd = 1;

                    // عرض البحث الخاص بي في حقل الاسم المعروض
                    XtpCap_6 = DevAct.STRX_I;

                    // الان نعرض العناوين جميعا لتمكين المستخدم من الفلترة لاحقأ
                    XtpCap_1 = DevAct.STRX_D;
                    if (DevAct.STRX_E == "-")
                    {
                        XtpCap_2 = "";
                    }
                    else
                    {
                        XtpCap_2 = DevAct.STRX_E;
                    }
                    if (DevAct.STRX_F == "-")
                    {
                        XtpCap_3 = "";
                    }
                    else
                    {
                        XtpCap_3 = DevAct.STRX_F;
                    }
                    if (DevAct.STRX_G == "-")
                    {
                        XtpCap_4 = "";
                    }
                    else
                    {
                        XtpCap_4 = DevAct.STRX_G;
                    }
                    if (DevAct.STRX_H == "-")
                    {
                        XtpCap_5 = "";
                    }
                    else
                    {
                        XtpCap_5 = DevAct.STRX_H;
                    }
                }
                catch (Exception DevErr)
                {
                }

                //  هنا كل شيئ متوفر للعرض ف يتم العرض
                GetArchFilBack();

                // هنا نخفي قائمة البحث
                ShwListSlcFldX = false;

            }
            catch (Exception DevErr)
            {
            }
        }

        // فتح بحث جديد
        [Obsolete]
        async void refx_Clicked(object sender, System.EventArgs e)
        {
            // هنا نعيد تخزين الكود السابق  عشان يسترجع
            tmpAccNo = Settings.svSYS_AccNo;

            // زوم إن والفتح
            await refx.ScaleTo(2.0, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await refx.ScaleTo(1, 100, Easing.CubicIn);

            try
            {
                // تنبيه الموافقة
                if (await DisplayAlert("تنبيه", "هل تريد بالتاكيد فتح بحث جديد..؟" , "نعم", "لا"))
                {
                    //  هنا نبدا من صفر عشان نحصل على القائمة الجديدة
                    SrchFilNo = 0;
                    Settings.svDF_SrchFilNo = 0;

                    // هنا نصفر الارقام الخاصة بعدد الموجودات
                    SrchCntFindA = "0";
                    SrchCntFindB = "0";

                    // تصفير عنوان الاسم
                    SrchFilNam = "- - - ";
                    SrchFilNotX = "-";
                    SrchFilNotXBy = "-";

                    // العنوان المختار صفر
                    FldSlcSlcdX = 0;
                    EntCapA.Text = "";
                    EntCapB.Text = "";
                    EntCapC.Text = "";
                    EntCapD.Text = "";
                    EntCapE.Text = "";

                    // نخفي قائمة البث
                    ShwListV = false;
                    FindAShwX = false;
                    FindBShwX = false;

                    // هنا نخلي القوائم فاضية
                    ItemsListViewA.ItemsSource = null;
                    ItemsListViewOUT.ItemsSource = null;

                    // نعيد استرجاع الكود السابق اقرب لي له من جديد
                    // وبكذا يتمكن المستخدم من اختياره في الخيارات
                    GetSrchFilNo();
                }
            }
            catch (Exception DevErr)
            {
            }
        }

        // الحصول على العنصر / العناصر التي يريد البحث عنها
        async void OnItemSelectedA(object sender, SelectedItemChangedEventArgs e)
        {

            // هنا القيمةا رقم واحد لأن البحث في الجدول الاول
            FileAB = 1;
            try
            {
                var todoItem = (sp_MobApp_ABC_Get)e.SelectedItem;
                if (todoItem == null)
                {
                    return;
                }

                // تنبيه الموافقة على الحذف
                if (await DisplayAlert("تنبيه", "هل تريد بالتاكيد حذف الكلمة من البحث ..؟" , "نعم", "لا"))
                {

                    // هنا نقوم بمسح قائمة البيانات تماماً
                    ItemsListViewA.ItemsSource = null;

                    try
                    {
                        IsBusy= true;
                        // خيار حذف عنصر بحث واحد
                        xOpX = 18;
                        intA = Settings.svSYS_AccNo;
                        intB = SrchFilNo;
                        intC = FileAB;
                        strA = todoItem.STRX_A;

                        // استدعاء الداتابيز والتوكن
                        var UserIdx1 = await httpClient.GetStringAsync($"{App.AzureBackendUrl}/api/SpQuraanABCSET/{App.SchoXno}/{xOpX}/{anaStep}/{intA}/{intB}/{intC}/{intD}/{intE}/{intF}/{intG}/{strA}/{strB}/{strC}/{strD}/{strE}/{strF}/{strG}/{strNotX}/{datA}/{datB}");
                        IsBusy= false;

                        // نبدأ بعد الحذف عرض العناوين من الداتابيز من جديد
                        var numTest = Convert.ToInt32(UserIdx1);

                        // هنا اعادة التعبئة بعد الحذف
                        xOpX = 36;
                        intA = Settings.svSYS_AccNo;
                        intB = SrchFilNo;
                        intC = FileAB;
                        IsBusy= true;

                        // هنا وضع قيمة البحث عن الموجودات
                        var UserIdx3 = await httpClient.GetStringAsync($"{App.AzureBackendUrl}/api/SpAdABCGet/{App.SchoXno}/{xOpX}/{intA}/{intB}/{intC}/{intD}/{intE}/{strA}/{strB}/{strC}/{strD}/{strE}/{datA}/{datB}/{anaStep}");
                        ListViewAStreem = UserIdx3;
                        if (UserIdx3 == null || UserIdx3 == "" || UserIdx3 == "[]")
                        {
                            IsBusy= false;
                            await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                            ItemsListViewA.SelectedItem = null;
                            return;
                        }

                        // عرض البيانات
                        var prod3 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewAStreem);

                        // مسح قبل العرض
                        ItemsListViewA.ItemsSource = null;

                        ItemsListViewA.ItemsSource = prod3.OrderBy(x => x.STRX_A).ToList();

                        //عرض العدد الفعلي لما تم البحث عنه في ماتم تحديده من قبل المستخدم وفي حقل البحث
                        SrchCntFindA = " ( " + prod3.Count() + " )";

                        IsBusy= false;


                    }
                    catch (Exception DevErr)
                    {
                        IsBusy= false;
                    }
                }
                ItemsListViewA.SelectedItem = null;
            }
            catch (Exception DevErr)
            {
            }

        }

        // جلب بيانات الحد من خلال القائمة
        void slcSrchNoPub_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {

                // هنا نعيد اختيار بيانات الحد القديم
                var DevAct = (sp_MobApp_ABC_Get)slcSrchNoPub.SelectedItem;

                // الرقم التسلسلي للجدول
                SrchFilNo = Convert.ToInt32(DevAct.INTX_A);

                // صاحبها
                tmpAccNo= Convert.ToInt32(DevAct.INTX_C);

                // تبين ابا مبديا
                TMPsavedQu = Convert.ToInt32(DevAct.INTX_A);
                SQLstrE = "-";


                // ملأ العناوين على الشاشة
                EntCapA.Text = DevAct.STRX_D;

                if (DevAct.STRX_E == "-")
                {
                    EntCapB.Text = "";
                }
                else
                {
                    EntCapB.Text = DevAct.STRX_E;

                }
                if (DevAct.STRX_F == "-")
                {
                    EntCapC.Text = "";
                }
                else
                {
                    EntCapC.Text = DevAct.STRX_F;
                }
                if (DevAct.STRX_G == "-")
                {
                    EntCapD.Text = "";
                }
                else
                {
                    EntCapD.Text = DevAct.STRX_G;

                }
                if (DevAct.STRX_H == "-")
                {
                    EntCapE.Text = "";
                }
                else
                {
                    EntCapE.Text = DevAct.STRX_H;
                }


                // جلب عنوان البحث المختار من المستخدم
                xOpX = 147;
                GetAnaSetX();

                // The captions set above open the field list (EntCap*_TextChanged); hide it, as slcSrchNo does.
                ShwListSlcFldX = false;

            }
            catch (Exception DevErr)
            {
            }
        }

        // لخفاء قائمة البث
        async void arrHid_Clicked(object sender, System.EventArgs e)
        {
            await arrHid.ScaleTo(2.0, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await arrHid.ScaleTo(1, 100, Easing.CubicIn);

            ShwNotXzooM = false;

        }

        // نشر البحث او تجديد بعد التحديث
        [Obsolete]
        async void btnPublish_Clicked(object sender, System.EventArgs e)
        {
            await btnPublish.ScaleTo(2.0, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await btnPublish.ScaleTo(1, 100, Easing.CubicIn);

            try
            {
                // تنبيه الموافقة
                if (await DisplayAlert("تنبيه", "هل تريد تعديل او نشر البحث..؟" , "نعم", "لا"))
                {

                    // تجديد كود البحث حتى يظهر ف الصفحة القادمة
                    try
                    {
                        xOpX = 145;
                        IsBusy= true;
                        var UserIdx4 = await httpClient.GetStringAsync($"{App.AzureBackendUrl}/api/SpAdABCGet/{App.SchoXno}/{xOpX}/{intA}/{intB}/{intC}/{intD}/{intE}/{strA}/{strB}/{strC}/{strD}/{strE}/{datA}/{datB}/{anaStep}");
                        var prod3 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(UserIdx4);
                        slcSrchNoPub.ItemsSource = prod3.OrderByDescending(x => x.INTX_A).ToList();
                        IsBusy= false;

                    }
                    catch (Exception DevErr)
                    {
                        IsBusy= false;
                    }



                    // هنا تنفيذ امر البحث
                    xOpX = 21;
                    intA = Settings.svSYS_AccNo;
                    intB = SrchFilNo;

                    //     عرض الايحونة
                    IsBusy= true;
                    var UserIdx3 = await httpClient.GetStringAsync($"{App.AzureBackendUrl}/api/SpAdABCGet/{App.SchoXno}/{xOpX}/{intA}/{intB}/{intC}/{intD}/{intE}/{strA}/{strB}/{strC}/{strD}/{strE}/{datA}/{datB}/{anaStep}");

                    Settings.svDF_ABC_21_Streem = UserIdx3;
                    IsBusy= false;

                    // الصفحة القادمة المنبثقة بالتغريدات
                    Op_page_7_upd LinkUpd = new Op_page_7_upd(Settings.svSYS_AccNo, SrchFilNo, SrchFilNam);
                    LinkUpd.Animation = new Rg.Plugins.Popup.Animations.ScaleAnimation
                    {
                        PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Bottom,
                        PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Top
                    };
                    await Rg.Plugins.Popup.Services.PopupNavigation.PushAsync(LinkUpd, true);

                    IsBusy= false;

                }
            }
            catch (Exception DevErr)
            {
            }
        }

        // فتح رابط البحث الاصلي لاي سورة في الحقل المحدد
        async void btnLinkOpn_Clicked(object sender, System.EventArgs e)
        {
            // فتح رابط البحث ("-" when the file has no link: not a web address)
            try { await Xamarin.Essentials.Browser.OpenAsync(SrchFilNotXBy, BrowserLaunchMode.SystemPreferred); } catch (Exception) { }
        }

        // شجرة الايات المحددة
        async void btnAya2shw_Clicked(object sender, System.EventArgs e)
        {

            await btnAya2shw.ScaleTo(2.0, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await btnAya2shw.ScaleTo(1, 100, Easing.CubicIn);

            if (ListViewAStreem == "")
            {
                await DisplayAlert("خطأ", " لم يتم تحديد الكلمة / الكلمات التي تريد عرض بياناتها", "ok");
            }
            else
            {
                try
                {

                    // تفعيل متغير البث
                    Settings.svDF_ShwAyaNList = true;

                    // تنفيذ كود القراءة دون حفظ
                    xOpX = 69;
                    intA = tmpAccNo;
                    intB = SrchFilNo;
                    IsBusy= true;
                    var WrkWrkHJS = await httpClient.GetStringAsync($"{App.AzureBackendUrl}/api/SpAdABCGet/{App.SchoXno}/{xOpX}/{intA}/{intB}/{intC}/{intD}/{intE}/{strA}/{strB}/{strC}/{strD}/{strE}/{datA}/{datB}/{anaStep}");
                    IsBusy= false;
                    Settings.svDF_OpVS_Streem = WrkWrkHJS;

                    // الصفحة القادمة المنبثقة بالتغريدات
                    await Navigation.PushModalAsync(new Op_page_5_show(SrchFilNam, SrchFilNotX, SrchFilNotXBy, SrchFilLinkTyp, SrchPublshd, true, SrchFilNo, 0, 0, 0, 0, 37, tmpAccNo, 0, FilSpAtxt, FilSpBtxt));

                    // اعادة استرجاع قيمة الحسبون
                    tmpAccNo = Settings.svSYS_AccNo;

                }
                catch (Exception DevErr)
                {
                }
            }
        }

        // الحصول على العنصر / العناصر التي يريد انا يظهر من بيانات البحث 
        void OnItemSelectedB(object sender, SelectedItemChangedEventArgs e)
        {
        }

        // تنفيذ البحث عن الكلمات
        async void btnShowAna_Clicked(object sender, System.EventArgs e)
        {
            // الحركة
            await btnShowAna.ScaleTo(2.0, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await btnShowAna.ScaleTo(1, 100, Easing.CubicIn);

            if (ListViewAStreem == "")
            {
                await DisplayAlert("خطأ", " لم يتم تحديد الكلمة / الكلمات التي تريد عرض بياناتها", "ok");
            }
            else
            {
                if (FLDCapcntSlcd == 0)
                {
                    await DisplayAlert("خطأ", "لم تقم باختيار عناوين الحقول , على الأقل اختر عنوان واحد ليتم عرض القائمة", "موافق");
                }

                else
                {
                    if (sQslcXTypB == "")
                    {
                        sQslcXTypB = " , anaStep ";
                    }
                    if (sQslcXTypC == "")
                    {
                        sQslcXTypC = " , anaStep ";
                    }
                    if (sQslcXTypD == "")
                    {
                        sQslcXTypD = " , anaStep ";
                    }
                    if (sQslcXTypE == "")
                    {
                        sQslcXTypE = " , anaStep ";
                    }
                    if (sQslcXTypF == "")
                    {
                        sQslcXTypF = " , anaStep ";
                    }
                    // الحقول الاولية ا= تكرار
                    // الحقول الثابتة موجودة في ملف السيو


                    // في النهاية نقل كل محتوى الحقول ف كويري واحد
                    sQslcXTypG = " , W_OxR , [mid] , WOneAppear ";

                    SQLstrE = sQslcXTypA + sQslcXTypB + sQslcXTypC + sQslcXTypD + sQslcXTypE + sQslcXTypF + sQslcXTypG;

                    // حتى لو كان التوكن خاطئ كود الادخال سيتم نسخه
                    SendExecQuAsync();

                    // الان نعود لخانة اسم عنوان البحث عن الكود لمعرفة اسم عنوان البحث وعمل بقية التحديثات الاولية
                    // بعد اختيار عنوان البحث يتم تغيير اسم الحد في اسفل ف كل مرة يحدد اسم البحث من خلال الحد
                    // اما بسبب اختيار الرقم التسلسلي او عند اختيار الحد بذاته
                    xOpX = 146;
                    GetAnaSetX();
                }

            }

        }

        // لخفاء قائمة تحديد عنوان البحث
        async void AnaHid_Clicked(object sender, System.EventArgs e)
        {
            await AnaHid.ScaleTo(2.0, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await AnaHid.ScaleTo(1, 100, Easing.CubicIn);

            if (xOpX == 147)
            {
                XtpCap_1 = "";
                XtpCap_2 = "";
                XtpCap_3 = "";
                XtpCap_4 = "";
                XtpCap_5 = "";

                // نعيد التخزين القديم لليوزر
                tmpAccNo = Settings.svSYS_AccNo;

                SrchFilNo = 0;
                SrchFilNam = "";
                EntCapA.Text = "";
                EntCapB.Text = "";
                EntCapC.Text = "";
                EntCapD.Text = "";
                EntCapE.Text = "";

            }
            ShwAnaList = false;

        }

        // تنفيذ البحث في الكلمة المحددة في خيار الفلترة
        async void btnSndOk_Clicked(object sender, System.EventArgs e)
        {

            // الحركة
            await btnSndOk.ScaleTo(2.0, 100, Easing.CubicInOut);
            await Task.Delay(150);
            await btnSndOk.ScaleTo(1, 100, Easing.CubicIn);

            // مسح عدد المادة حتى تعدل
            SldrVm = 0;

            var json = JsonConvert.SerializeObject(ItemsListViewWFnd.ItemsSource);
            var prodWWJJ = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(json);
            ListCNT = prodWWJJ?.Count() ?? 0;

            if (prodWWJJ == null)
            {
                await DisplayAlert("تنبيه", "لم يتم ايجاد بيانات", "موافق");
            }

            try
            {

                foreach (var item in prodWWJJ)
                {
                    ListCNT -= 1;

                    var idMediaSrchFil = item.INTX_A;
                    var polox3A = item.poll_a_b1;

                    // اذا الحد مطلوب البحث فيه
                    if (polox3A == true)
                    {
                        // عدد المحدد للتعبئة
                        SldrVm = SldrVm + 1;

                        // مسح البحث القديم
                        entFindA.Text = "";

                        try
                        {
                            // وضع قيمة البحث عن الموجودات
                            xOpX = 13;
                            intA = Settings.svSYS_AccNo;
                            intB = SrchFilNo;
                            intC = FileAB;
                            strA = item.STRX_A;

                            // بدء امر تحديث جديد
                            // استدعاء الداتابيز والتوكن
                            var strBstrReqDat = $"{App.AzureBackendUrl}/api/SpQuraanABCSET/{App.SchoXno}/{xOpX}/{anaStep}/{intA}/{intB}/{intC}/{intD}/{intE}/{intF}/{intG}/{strA}/{strB}/{strC}/{strD}/{strE}/{strF}/{strG}/{strNotX}/{datA}/{datB}";
                            IsBusy= true;
                            var UserIdx1 = await httpClient.GetStringAsync(strBstrReqDat);
                            IsBusy= false;

                            // النهاية
                            var numTest = Convert.ToInt32(UserIdx1);
                        }
                        catch (Exception DevErr)
                        {
                            IsBusy= false;
                        }


                    }
                }

                // امر بعد الممارسة- تصفير الشاشة
                SldrVm = 0;


                // عرض البحث عن النصوص في اسفل الشاشة من جديد بعد تحديث النصوص وسماع صوت الإشعار
                xOpX = 36;
                intA = Settings.svSYS_AccNo;
                intB = SrchFilNo;
                intC = FileAB;

                // الغاء قائمة التعديل
                ShwListWFnd = false;

                // هنا وضع قيمة البحث عن الموجودات
                var StremStrR = $"{App.AzureBackendUrl}/api/SpAdABCGet/{App.SchoXno}/{xOpX}/{intA}/{intB}/{intC}/{intD}/{intE}/{strA}/{strB}/{strC}/{strD}/{strE}/{datA}/{datB}/{anaStep}";
                IsBusy= true;
                var UserIdx3A2 = await httpClient.GetStringAsync(StremStrR);
                IsBusy= false;
                ListViewAStreem = UserIdx3A2;
                if (UserIdx3A2 == null || UserIdx3A2 == "" || UserIdx3A2 == "[]")
                {
                    await DisplayAlert("خطأ", " البيانات غير متوفرة لعنصر البحث ", "ok");
                    return;
                }

                // عرض البيانات
                var prod3A = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewAStreem);

                // مسح قبل العرض
                ItemsListViewA.ItemsSource = null;


                ItemsListViewA.ItemsSource = prod3A.OrderBy(x => x.STRX_A).ToList();


                //عرض العدد الفعلي لما تم البحث عنه في ماتم تحديده من قبل المستخدم وفي حقل البحث
                SrchCntFindA = " ( " + prod3A.Count() + " )";

            }
            catch (Exception DevErr)
            {
            }

        }

        // اغلاق وافتاح قائمة التعديل
        async void ShwListWFndback_Clicked(object sender, System.EventArgs e)
        {
            await ShwListWFndback.ScaleTo(2.0, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ShwListWFndback.ScaleTo(1, 100, Easing.CubicIn);

            ShwListWFnd = false;
        }

        // الحصول على العنصر / العناصر التي يريد اختيار الحقل الخاص بها واضافة الحقل الى خانة اختيار حقل
        void ItemsListViewSlcFldX_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var todoItem = (sp_MobApp_ABC_Get)e.SelectedItem;
            if (todoItem == null)
            {
                return;
            }

            if(todoItem.STRX_D== "OPO" || todoItem.STRX_D == "BAB")
            {
                base.DisplayAlert("خطأ", " لايمكن اختيار عنوان توضيحي = اختر عنوان حقل حقيقي ويمكن اعادة تسمية الحقل في حقل تسمية باسم مختصر للعرض ", "ok");

            }
            else
            {


                // اذا لم يتم استعادات البحث المحدد مسبقأ
                if (TMPsavedQu == 0)
                {
                    if (FldSlcSlcdX == 1)
                    {
                        sQslcXTypA = " , " + todoItem.STRX_Q;
                        XtpCap_1 = todoItem.STRX_C;
                        FLDCapcntSlcd = 1;
                    }
                    else if (FldSlcSlcdX == 2)
                    {
                        sQslcXTypB = " , " + todoItem.STRX_Q;
                        XtpCap_2 = todoItem.STRX_C;
                        FLDCapcntSlcd = 1;
                    }
                    else if (FldSlcSlcdX == 3)
                    {
                        sQslcXTypC = " , " + todoItem.STRX_Q;
                        XtpCap_3 = todoItem.STRX_C;
                        FLDCapcntSlcd = 1;
                    }
                    else if (FldSlcSlcdX == 4)
                    {
                        sQslcXTypD = " , " + todoItem.STRX_Q;
                        XtpCap_4 = todoItem.STRX_C;
                        FLDCapcntSlcd = 1;
                    }
                    else if (FldSlcSlcdX == 5)
                    {
                        sQslcXTypE = " , " + todoItem.STRX_Q;
                        XtpCap_5 = todoItem.STRX_C;
                        FLDCapcntSlcd = 1;
                    }

                }
            }
            // اغلاق قائمة اختيار عنوان حقل
            ShwListSlcFldX = false;

            // تصفير عنصر القائمة
            ItemsListViewSlcFldX.SelectedItem = null;
        }

        // اختيار عنوان الحقل الأول
        private void BtnSlcXtypA_Clicked(object sender, EventArgs e)
        {
            FldSlcSlcdX = 1;
            ShwListSlcFldX = true;
        }

        // اختيار عنوان الحقل الثاني
        private void BtnSlcXtypB_Clicked(object sender, EventArgs e)
        {
            // اذا لم يتم تحديد الحقل السابق
            if (FldSlcSlcdX == 1)
            {
                FldSlcSlcdX = 2;
                ShwListSlcFldX = true;
            }
            else
            {
                DisplayAlert("خطأ ", " يجب تحديد قيمة الحقل السابق أولاً ", "موافق");
            }

        }

        // اختيار عنوان الحقل الثالث
        private void BtnSlcXtypC_Clicked(object sender, EventArgs e)
        {
            // اذا لم يتم تحديد الحقل السابق
            if (FldSlcSlcdX == 2)
            {
                FldSlcSlcdX = 3;
                ShwListSlcFldX = true;
            }
            else
            {
                DisplayAlert("خطأ ", " يجب تحديد قيمة الحقل السابق أولاً ", "موافق");
            }

        }

        // اختيار عنوان الحقل الرابع
        private void BtnSlcXtypD_Clicked(object sender, EventArgs e)
        {
            // اذا لم يتم تحديد الحقل السابق
            if (FldSlcSlcdX == 3)
            {
                FldSlcSlcdX = 4;
                ShwListSlcFldX = true;
            }
            else
            {
                DisplayAlert("خطأ ", " يجب تحديد قيمة الحقل السابق أولاً ", "موافق");
            }

        }

        // اختيار عنوان الحقل الخامس
        private void BtnSlcXtypE_Clicked(object sender, EventArgs e)
        {
            // اذا لم يتم تحديد الحقل السابق
            if (FldSlcSlcdX == 4)
            {
                FldSlcSlcdX = 5;
                ShwListSlcFldX = true;
            }
            else
            {
                DisplayAlert("خطأ ", " يجب تحديد قيمة الحقل السابق أولاً ", "موافق");
            }

        }


        // اغلاق وافتاح قائمة اختيار عنوان حقل للفلترة
        async void ShwListSlcFldXback_Clicked(object sender, System.EventArgs e)
        {
            await ShwListSlcFldXback.ScaleTo(2.0, 100, Easing.CubicInOut);
            await Task.Delay(100);
            await ShwListSlcFldXback.ScaleTo(1, 100, Easing.CubicIn);

            ShwListSlcFldX = false;

        }




    }
}
