using System;
using System.Windows.Forms;

namespace ObmeNex.Views.Core.Example {
    /// <summary>
    /// Hosts a DocumentNavbar and does the host's part: it moves the page, keeps its own zoom and
    /// takes print requests, then updates the navbar. Each handled event writes one line to
    /// standard output. The first argument is the number of pages.
    /// </summary>
    internal static class Program {
        private static int zoomPercent = 100;

        [STAThread]
        private static void Main(string[] args) {
            var form = new Form();
            form.Text = "DocumentNavbar example";
            form.Width = 700;
            var navbar = new DocumentNavbar();
            navbar.Dock = DockStyle.Top;
            form.Controls.Add(navbar);

            navbar.TotalPages = int.Parse(args[0]);
            MoveTo(navbar, 1);
            navbar.FirstPageClicked += (sender, e) => Report("FirstPageClicked", navbar, 1);
            navbar.PreviousPageClicked += (sender, e) => Report("PreviousPageClicked", navbar, navbar.CurrentPage - 1);
            navbar.NextPageClicked += (sender, e) => Report("NextPageClicked", navbar, navbar.CurrentPage + 1);
            navbar.LastPageClicked += (sender, e) => Report("LastPageClicked", navbar, navbar.TotalPages);
            navbar.PageChanged += (sender, e) => Report("PageChanged", navbar, navbar.CurrentPage);
            navbar.ZoomInClicked += (sender, e) => {
                zoomPercent += 10;
                Console.WriteLine("ZoomInClicked {0}%", zoomPercent);
            };
            navbar.ZoomOutClicked += (sender, e) => {
                zoomPercent = Math.Max(10, zoomPercent - 10);
                Console.WriteLine("ZoomOutClicked {0}%", zoomPercent);
            };
            navbar.PrintClicked += (sender, e) => Console.WriteLine("PrintClicked {0}/{1}", navbar.CurrentPage, navbar.TotalPages);
            Application.Run(form);
        }

        /// <summary>
        /// Moves to the page, kept within 1..TotalPages, and writes the event with the new page.
        /// </summary>
        private static void Report(string eventName, DocumentNavbar navbar, int page) {
            MoveTo(navbar, page);
            Console.WriteLine("{0} {1}/{2}", eventName, navbar.CurrentPage, navbar.TotalPages);
        }

        /// <summary>
        /// Sets the page and disables First/Previous on the first page and Next/Last on the last.
        /// </summary>
        private static void MoveTo(DocumentNavbar navbar, int page) {
            navbar.CurrentPage = Math.Max(1, Math.Min(page, navbar.TotalPages));
            navbar.FirstPageEnabled = navbar.PreviousPageEnabled = navbar.CurrentPage > 1;
            navbar.NextPageEnabled = navbar.LastPageEnabled = navbar.CurrentPage < navbar.TotalPages;
        }
    }
}
