/*
 * Tests the message and questionnaire popups that appear over the operations menu after a login,
 * using Start and Enter from MenuTests and the Phone helpers. Popups are found on
 * PopupNavigation's stack, and carousel cards come from the carousel's item template through Card;
 * Swipe first sets the position and current item. Outcomes are checked through printed lines, the
 * popup stack, and backend counts for the visitor's own id.
 */
using Android.App;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Models;
using QuraanWordsAna.Views;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;
using static QuraanWordsAna.Tests.MenuTests;
using static QuraanWordsAna.Tests.Phone;

namespace QuraanWordsAna.Tests
{
    /// <summary>APopupMsgAlarm and APopupQuestionnaire, shown over the operations menu.</summary>
    public class MessageTests
    {
        [Fact]
        public async Task MessagesShowInOrderWithTheirLinkAndAPictureThatZooms()
        {
            // Seeded for account 3: its two messages (orders 3 and 2) after the broadcast one (order 1).
            await Enter(await Start(), "3", "3");
            var popup = await WaitFor(() => PopupNavigation.Instance.PopupStack.OfType<APopupMsgAlarm>().FirstOrDefault());
            var carousel = Named<CarouselView>(popup, "ItemsListView");

            var shown = await On(() => carousel.ItemsSource.Cast<sp_MobApp_ABC_Get>().Select(m => m.STRX_A).ToList());
            // The titles must appear in this order, matching the seeded orders.
            Assert.Equal(new[] { "مرحبا", "شرح مصور", "تذكير" }, shown);
            Assert.True(await On(() => Named<Frame>(popup, "frmMltyMsg").IsVisible));

            // Swiping to the second card gives its view, and that card's link button must print a
            // browser line with the guide link.
            View card = await Swipe(carousel, 1);
            await On(() => Tap(Find<Button>(card, b => b.StyleId == "BtnOpnLnk")));
            Assert.Contains("browser: https://example.org/guide", Lines);

            var zoom = Named<ImageButton>(popup, "ImgXzoom");
            // Two passes check that the zoom opens again after closing: each pass taps the
            // picture, expects the zoom view to show its URL, and taps the zoom view to hide it.
            for (int i = 0; i < 2; i++)
            {
                await On(() => Tap(Find<ImageButton>(card, b => b.StyleId == "ImgX")));
                Assert.True(await On(() => zoom.IsVisible && zoom.Source is UriImageSource u && u.Uri.ToString() == "https://example.org/guide.png"));
                await On(() => Tap(zoom));
                Assert.False(await On(() => zoom.IsVisible));
            }
        }

        [Fact]
        public async Task SeenWithAReplySavesClosesAndTheMessageCountDrops()
        {
            await Enter(await Start(newVisitor: true));
            int me = Settings.svSYSpub_PubPageUser;
            var popup = await WaitFor(() => PopupNavigation.Instance.PopupStack.OfType<APopupMsgAlarm>().FirstOrDefault());
            // Swiping to the first card makes it the carousel's current item before the reply is
            // written.
            await Swipe(Named<CarouselView>(popup, "ItemsListView"), 0);
            var reply = Named<Entry>(popup, "EntNotX");
            // The reply entry's container stays hidden until the seen box is checked.
            Assert.False(await On(() => ((View)reply.Parent).IsVisible));

            await On(() => Named<CheckBox>(popup, "MsgShw").IsChecked = true);
            Assert.True(await On(() => ((View)reply.Parent).IsVisible));
            await On(() => reply.Text = "شكرا لكم");
            // Saving must print the saved alert and close the popup, and the backend must then
            // report no pending messages (op 132) and no rows (op 133) for this visitor.
            await On(() => Tap(Named<ImageButton>(popup, "arrSav")));

            await WaitFor(() => Lines.Contains("alert: إشعار | تم الحفظ"));
            await WaitFor(() => !PopupNavigation.Instance.PopupStack.Contains(popup));
            Assert.Equal(0, await Count(132, me));
            Assert.Empty(await Get(133, me));
        }

        [Fact]
        public async Task AnsweringTheQuestionnaireSubmitsEachAnswerAndCloses()
        {
            await Enter(await Start(newVisitor: true));
            int me = Settings.svSYSpub_PubPageUser;
            var popup = await QuestionnaireOnTop();
            var carousel = Named<CarouselView>(popup, "ItemsListView");
            // SingleOrDefault waits for exactly one question; if there were more, it would throw,
            // WaitFor would turn that into null, and the wait would time out.
            var question = await WaitFor(() => carousel.ItemsSource?.Cast<sp_MobApp_ABC_Get>().SingleOrDefault());
            Assert.Equal("هل كان التطبيق مفيدا؟", question.STRX_A);

            View card = await On(() => Card(carousel, question));
            await On(() =>
            {
                // The card's first checkbox and first entry take the answer.
                Find<CheckBox>(card).IsChecked = true;
                Find<Entry>(card).Text = "مفيد جدا";
            });
            await On(() => Tap(Named<ImageButton>(popup, "Send")));

            // The saved alert must carry ": 0", and afterwards the visitor's questionnaire count
            // must drop to zero.
            await WaitFor(() => Lines.Contains("alert: إشعار | تم الحفظ : 0"));
            await WaitFor(() => !PopupNavigation.Instance.PopupStack.Contains(popup));
            Assert.Equal(0, await Count(202, me));
        }

        [Fact]
        public async Task AnAnswerWhoseNoteHoldsASlashIsSavedAndThePopupCloses()
        {
            await Enter(await Start(newVisitor: true));
            int me = Settings.svSYSpub_PubPageUser;
            var popup = await QuestionnaireOnTop();
            var carousel = Named<CarouselView>(popup, "ItemsListView");
            var question = await WaitFor(() => carousel.ItemsSource?.Cast<sp_MobApp_ABC_Get>().SingleOrDefault());

            // Only the note text is filled, and it contains a slash; the test expects the same
            // saved alert, closing and zero count as a plain answer.
            await On(() => Find<Entry>(Card(carousel, question)).Text = "نعم/لا");
            await On(() => Tap(Named<ImageButton>(popup, "Send")));

            await WaitFor(() => Lines.Contains("alert: إشعار | تم الحفظ : 0"));
            await WaitFor(() => !PopupNavigation.Instance.PopupStack.Contains(popup));
            Assert.Equal(0, await Count(202, me));
        }

        [Fact]
        public async Task EachPopupClosesWithItsCloseButton()
        {
            Op_page_0 menu = await Enter(await Start(newVisitor: true));
            // A new visitor gets two popups, and the loop closes whichever is on top through its
            // xPtn.png button until the stack is empty.
            await WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 2);

            while (TopPopup is PopupPage top)
            {
                await On(() => Tap(Find<ImageButton>(top, b => b.Source is FileImageSource f && f.File == "xPtn.png")));
                await WaitFor(() => !PopupNavigation.Instance.PopupStack.Contains(top));
            }

            // Each closing must print its own line, and the menu must still be on top at the end.
            Assert.Contains("popup closed: APopupMsgAlarm", Lines);
            Assert.Contains("popup closed: APopupQuestionnaire", Lines);
            Assert.Same(menu, StandIn.CurrentPage);
        }

        /// <summary>Waits for both popups of a new visitor and closes the message one if it covers the questionnaire.</summary>
        static async Task<APopupQuestionnaire> QuestionnaireOnTop()
        {
            await WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 2);
            // If the message popup covers the questionnaire, its back arrow closes it first.
            if (TopPopup is APopupMsgAlarm message)
            {
                await On(() => Tap(Named<ImageButton>(message, "arr2back")));
                await WaitFor(() => TopPopup is APopupQuestionnaire);
            }
            return (APopupQuestionnaire)TopPopup;
        }

        /// <summary>Swipes the carousel to a card, as its renderer reports it (position and current item), and gives that card's view.</summary>
        static Task<View> Swipe(CarouselView carousel, int index) => On(() =>
        {
            // Position and CurrentItem are set to the same card so that both reflect the swipe.
            object item = carousel.ItemsSource.Cast<object>().ElementAt(index);
            carousel.Position = index;
            carousel.CurrentItem = item;
            return Card(carousel, item);
        });

        /// <summary>The card the carousel's template shows for an item (the stand-in device realises no cards itself).</summary>
        static View Card(CarouselView carousel, object item)
        {
            // Each call builds a new view from the template and binds it to the item; setting
            // Parent places it under the carousel in the element tree.
            var card = (View)carousel.ItemTemplate.CreateContent();
            card.BindingContext = item;
            card.Parent = carousel;
            return card;
        }
    }
}
