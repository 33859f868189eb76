// Stand-in for the Rg.Plugins.Popup package (not served here): the popup stack a device keeps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    /// <summary>
    /// Keeps the open popups. Showing one parents it to the application, sends the popup it
    /// covers Disappearing and the new one Appearing, and prints <c>popup: Name</c>. Closing one
    /// sends it Disappearing, unparents it, prints <c>popup closed: Name</c>, and sends the popup
    /// it uncovers Appearing. The pages under the popups get neither, as on a device.
    /// </summary>
    internal sealed class PopupStackNavigation : IPopupNavigation
    {
        private readonly List<PopupPage> stack = new List<PopupPage>();
        private readonly object gate = new object();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get
            {
                lock (gate)
                {
                    return stack.ToArray();
                }
            }
        }

        public async Task PushAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            PopupPage covered;
            lock (gate)
            {
                if (stack.Contains(page))
                {
                    throw new InvalidOperationException($"The popup {page.GetType().Name} is already open.");
                }

                covered = stack.LastOrDefault();
                stack.Add(page);
            }

            page.Parent = Application.Current;
            Console.Out.WriteLine($"popup: {page.GetType().Name}");

            bool animated = animate && page.Animation != null;
            if (animated)
            {
                page.Animation.Preparing(page.Content, page);
            }

            covered?.SendDisappearing();
            page.SendAppearing();

            if (animated)
            {
                await page.Animation.Appearing(page.Content, page);
            }
        }

        public Task PopAsync(bool animate = true)
        {
            PopupPage top;
            lock (gate)
            {
                top = stack.LastOrDefault();
            }

            if (top == null)
            {
                throw new InvalidOperationException("No popup is open.");
            }

            return RemovePageAsync(top, animate);
        }

        /// <summary>Closes every open popup, the top one first; none is uncovered on the way.</summary>
        public async Task PopAllAsync(bool animate = true)
        {
            PopupPage[] pages;
            lock (gate)
            {
                pages = stack.ToArray();
                stack.Clear();
            }

            for (int i = pages.Length - 1; i >= 0; i--)
            {
                await CloseAsync(pages[i], animate);
            }
        }

        public async Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            PopupPage uncovered = null;
            lock (gate)
            {
                int index = stack.IndexOf(page);
                if (index < 0)
                {
                    throw new InvalidOperationException($"The popup {page.GetType().Name} is not open.");
                }

                stack.RemoveAt(index);
                if (index == stack.Count && index > 0)
                {
                    uncovered = stack[index - 1];
                }
            }

            await CloseAsync(page, animate);
            uncovered?.SendAppearing();
        }

        /// <summary>Runs the closing animation, sends Disappearing, unparents the page and prints it.</summary>
        private static async Task CloseAsync(PopupPage page, bool animate)
        {
            bool animated = animate && page.Animation != null;
            if (animate)
            {
                await page.DisappearingAnimationBeginAsync();
            }

            if (animated)
            {
                await page.Animation.Disappearing(page.Content, page);
            }

            page.SendDisappearing();
            if (animated)
            {
                page.Animation.Disposing(page.Content, page);
            }

            page.Parent = null;
            Console.Out.WriteLine($"popup closed: {page.GetType().Name}");
        }
    }
}
