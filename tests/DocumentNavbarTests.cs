/*
 * Exercises DocumentNavbar the way a host would, by finding items of its single ToolStrip by name,
 * clicking them and sending keys to the page box. Reflection subscribes one recording handler to
 * every event named in Events, and reaches the protected key handler. The page box must show
 * "current/total" when set from code without raising PageChanged. Enter must take only an in-range
 * "page/total" text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ObmeNex.Views.Core.Tests {
    /// <summary>
    /// Drives a real DocumentNavbar as a host does: through the items of its ToolStrip.
    /// </summary>
    public class DocumentNavbarTests {
        /// <summary>
        /// Buttons and Events are parallel: Buttons[i] must raise Events[i], so their order must
        /// stay matched. PageChanged has no button and is reached only through the page box.
        /// </summary>
        private static readonly string[] Buttons = { "ZoomIn", "ZoomOut", "Print", "First", "Previous", "Next", "Last" };
        private static readonly string[] Events = { "ZoomInClicked", "ZoomOutClicked", "PrintClicked", "FirstPageClicked", "PreviousPageClicked", "NextPageClicked", "LastPageClicked", "PageChanged" };

        private static ToolStrip Strip(DocumentNavbar navbar) {
            // Single() throws if the navbar hosts no ToolStrip or more than one.
            return navbar.Controls.OfType<ToolStrip>().Single();
        }

        private static void Click(DocumentNavbar navbar, string button) {
            // An item's name is the button name plus "ToolStripButton", e.g. "Next" gives
            // "NextToolStripButton".
            Strip(navbar).Items[button + "ToolStripButton"].PerformClick();
        }

        private static ToolStripTextBox PageBox(DocumentNavbar navbar) {
            return (ToolStripTextBox)Strip(navbar).Items["PageToolStripTextBox"];
        }

        /// <summary>
        /// Types the text into the page box and presses the key on its hosted TextBox.
        /// </summary>
        private static void Type(DocumentNavbar navbar, string text, Keys key) {
            PageBox(navbar).Text = text;
            // OnKeyDown is protected on Control, so it is invoked through reflection on the hosted
            // TextBox to simulate the key without a window or focus.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(PageBox(navbar).TextBox, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>
        /// Adds a handler to each event (and removes it again when asked) that records the event's
        /// name, or a mismatch when the sender is not the navbar.
        /// </summary>
        private static List<string> Subscribe(DocumentNavbar navbar, bool thenRemove) {
            var raised = new List<string>();
            foreach (var name in Events) {
                EventInfo info = typeof(DocumentNavbar).GetEvent(name);
                EventHandler record = (sender, e) => raised.Add(sender == navbar ? name : "wrong sender of " + name);
                // Binds record's Invoke to the event's declared handler type, so the same recorder
                // fits every event in the list.
                Delegate handler = Delegate.CreateDelegate(info.EventHandlerType, record, "Invoke");
                info.AddEventHandler(navbar, handler);
                if (thenRemove) {
                    // Removing the same delegate instance that was just added should leave nothing
                    // to record into the returned list.
                    info.RemoveEventHandler(navbar, handler);
                }
            }
            return raised;
        }

        [Fact]
        public void EachButtonRaisesOnlyItsOwnEventWithTheNavbarAsSender() {
            for (int i = 0; i < Buttons.Length; i++) {
                using (var navbar = new DocumentNavbar()) {
                    // This click runs with no handlers attached, so the navbar must raise safely
                    // with none. Only the second click is recorded.
                    Click(navbar, Buttons[i]);
                    List<string> raised = Subscribe(navbar, false);
                    Click(navbar, Buttons[i]);
                    Assert.Equal(new[] { Events[i] }, raised);
                }
            }
        }

        [Fact]
        public void RemovedHandlersAreNoLongerCalled() {
            using (var navbar = new DocumentNavbar()) {
                List<string> raised = Subscribe(navbar, true);
                // With 12 pages, "7/12" is in range and is accepted below.
                navbar.TotalPages = 12;
                foreach (var button in Buttons) {
                    Click(navbar, button);
                }
                Type(navbar, "7/12", Keys.Enter);
                // The page reaching 7 shows Enter was taken, so the empty list is due to the
                // removed handlers.
                Assert.Equal(7, navbar.CurrentPage);
                Assert.Empty(raised);
            }
        }

        [Fact]
        public void PageBoxShowsCurrentOverTotalWithoutRaisingPageChanged() {
            using (var navbar = new DocumentNavbar()) {
                List<string> raised = Subscribe(navbar, false);
                navbar.TotalPages = 12;
                navbar.CurrentPage = 3;
                // Page 3 of 12 shows as "3/12", and these property sets raise no event.
                Assert.Equal("3/12", PageBox(navbar).Text);
                Assert.Empty(raised);
            }
        }

        [Fact]
        public void EnterTakesATypedPageFromOneToTotalPages() {
            using (var navbar = new DocumentNavbar()) {
                var pages = new List<int>();
                navbar.PageChanged += (sender, e) => pages.Add(navbar.CurrentPage);
                navbar.CurrentPage = 3;
                // Before TotalPages is set to 12, "1/12" is rejected: the page stays 3 and the
                // typed text stays in the box.
                Type(navbar, "1/12", Keys.Enter);
                Assert.Equal(3, navbar.CurrentPage);
                Assert.Equal("1/12", PageBox(navbar).Text);

                navbar.TotalPages = 12;
                // Each text is rejected: no total, 0 or 13 outside 1..12, a non-number, or nothing
                // at all.
                foreach (var text in new[] { "7", "0/12", "13/12", "x/12", "" }) {
                    Type(navbar, text, Keys.Enter);
                    Assert.Equal(3, navbar.CurrentPage);
                    Assert.Equal(text, PageBox(navbar).Text);
                }
                // Only Enter commits a page; Tab leaves it at 3.
                Type(navbar, "7/12", Keys.Tab);
                Assert.Equal(3, navbar.CurrentPage);
                Assert.Empty(pages);

                Type(navbar, "7/12", Keys.Enter);
                Assert.Equal(7, navbar.CurrentPage);
                // PageChanged fires exactly once, and by then CurrentPage already reads 7.
                Assert.Equal(new[] { 7 }, pages);
            }
        }
    }
}
