/*
 * Provides a document navigation toolbar: zoom in, zoom out, print, first, previous, next and last
 * buttons around a text box that shows the page as "current/total". Each button click is passed on
 * as a custom event with the navbar as sender. The buttons never change the page numbers
 * themselves; page state changes only through the CurrentPage and TotalPages setters, and each
 * setter rewrites the text box. The only path that moves the page from inside the control is the
 * text box: on Enter it parses the number before the slash, checks it against 1..TotalPages, sets
 * CurrentPage and then raises PageChanged. Every custom event keeps its handlers in a private
 * delegate field, which add and remove update with a compare-and-swap loop.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using System.Threading;

namespace ObmeNex.Views.Core {
    public class DocumentNavbar : DocumentToolbar {
        /// <summary>
        /// All eight delegate types share the EventHandler signature, so any method taking (object,
        /// EventArgs) fits each of them. They are still distinct types, so a delegate instance of
        /// one cannot be attached to another's event.
        /// </summary>
        public delegate void ZoomInClickedEventHandler(object sender, EventArgs e);
        public delegate void ZoomOutClickedEventHandler(object sender, EventArgs e);
        public delegate void PrintClickedEventHandler(object sender, EventArgs e);
        public delegate void FirstPageClickedEventHandler(object sender, EventArgs e);
        public delegate void LastPageClickedEventHandler(object sender, EventArgs e);
        public delegate void NextPageClickedEventHandler(object sender, EventArgs e);
        public delegate void PreviousPageClickedEventHandler(object sender, EventArgs e);
        public delegate void PageChangedEventHandler(object sender, EventArgs e);

        private IContainer components;
        internal ToolStripButton ZoomInToolStripButton;
        internal ToolStripButton ZoomOutToolStripButton;
        internal ToolStripButton PrintToolStripButton;
        internal ToolStripButton FirstToolStripButton;
        internal ToolStripButton PreviousToolStripButton;
        internal ToolStripTextBox PageToolStripTextBox;
        internal ToolStripButton NextToolStripButton;
        internal ToolStripButton LastToolStripButton;
        internal ToolStrip ToolStrip1;

        /// <summary>
        /// Backing fields for the custom events. Each is null until its first subscriber and
        /// returns to null when the last handler is removed. The click handlers read these fields
        /// directly to decide whether to raise.
        /// </summary>
        private ZoomInClickedEventHandler ZoomInClickedEvent;
        private ZoomOutClickedEventHandler ZoomOutClickedEvent;
        private PrintClickedEventHandler PrintClickedEvent;
        private FirstPageClickedEventHandler FirstPageClickedEvent;
        private LastPageClickedEventHandler LastPageClickedEvent;
        private NextPageClickedEventHandler NextPageClickedEvent;
        private PreviousPageClickedEventHandler PreviousPageClickedEvent;

        /// <summary>
        /// Plain storage behind TotalPages and CurrentPage. Nothing clamps them, so CurrentPage may
        /// exceed TotalPages unless the caller keeps them consistent.
        /// </summary>
        private int totalPagesValue;
        private int currentPageValue;

        private PageChangedEventHandler PageChangedEvent;

        /// <summary>
        /// The component container is released only when disposing is true, meaning an explicit
        /// Dispose rather than finalization. After that, the base implementation runs.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The AddRange order fixes the left-to-right order of the items. The page
        /// box KeyDown is wired to PageToolStripTextBox_KeyDown. Layout stays suspended until every
        /// item is configured, so the strip is laid out once.
        /// </summary>
        private void InitializeComponent() {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentNavbar));
            this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ZoomInToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ZoomOutToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.PrintToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.FirstToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.PreviousToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.PageToolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.NextToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.LastToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ToolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolStrip1
            // 
            this.ToolStrip1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.ToolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ZoomInToolStripButton,
            this.ZoomOutToolStripButton,
            this.PrintToolStripButton,
            this.FirstToolStripButton,
            this.PreviousToolStripButton,
            this.PageToolStripTextBox,
            this.NextToolStripButton,
            this.LastToolStripButton});
            this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.Size = new System.Drawing.Size(651, 39);
            this.ToolStrip1.Stretch = true;
            this.ToolStrip1.TabIndex = 9;
            this.ToolStrip1.Text = "ToolStrip1";
            // 
            // ZoomInToolStripButton
            // 
            this.ZoomInToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ZoomInToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ZoomInToolStripButton.Image")));
            this.ZoomInToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ZoomInToolStripButton.Name = "ZoomInToolStripButton";
            this.ZoomInToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.ZoomInToolStripButton.Text = "Zoom In";
            this.ZoomInToolStripButton.Click += new System.EventHandler(this.ZoomInToolStripButton_Click);
            // 
            // ZoomOutToolStripButton
            // 
            this.ZoomOutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ZoomOutToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ZoomOutToolStripButton.Image")));
            this.ZoomOutToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ZoomOutToolStripButton.Name = "ZoomOutToolStripButton";
            this.ZoomOutToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.ZoomOutToolStripButton.Text = "Zoom Out";
            this.ZoomOutToolStripButton.Click += new System.EventHandler(this.ZoomOutToolStripButton_Click);
            // 
            // PrintToolStripButton
            // 
            this.PrintToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PrintToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("PrintToolStripButton.Image")));
            this.PrintToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PrintToolStripButton.Name = "PrintToolStripButton";
            this.PrintToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.PrintToolStripButton.Text = "Print";
            this.PrintToolStripButton.Click += new System.EventHandler(this.PrintToolStripButton_Click);
            // 
            // FirstToolStripButton
            // 
            this.FirstToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FirstToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("FirstToolStripButton.Image")));
            this.FirstToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FirstToolStripButton.Name = "FirstToolStripButton";
            this.FirstToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.FirstToolStripButton.Text = "First Page";
            this.FirstToolStripButton.Click += new System.EventHandler(this.FirstToolStripButton_Click);
            // 
            // PreviousToolStripButton
            // 
            this.PreviousToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PreviousToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("PreviousToolStripButton.Image")));
            this.PreviousToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PreviousToolStripButton.Name = "PreviousToolStripButton";
            this.PreviousToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.PreviousToolStripButton.Text = "Previous Page";
            this.PreviousToolStripButton.Click += new System.EventHandler(this.PreviousToolStripButton_Click);
            // 
            // PageToolStripTextBox
            // 
            this.PageToolStripTextBox.Name = "PageToolStripTextBox";
            this.PageToolStripTextBox.Size = new System.Drawing.Size(100, 39);
            this.PageToolStripTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PageToolStripTextBox_KeyDown);
            // 
            // NextToolStripButton
            // 
            this.NextToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.NextToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("NextToolStripButton.Image")));
            this.NextToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NextToolStripButton.Name = "NextToolStripButton";
            this.NextToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.NextToolStripButton.Text = "Next Page";
            this.NextToolStripButton.Click += new System.EventHandler(this.NextToolStripButton_Click);
            // 
            // LastToolStripButton
            // 
            this.LastToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.LastToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("LastToolStripButton.Image")));
            this.LastToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LastToolStripButton.Name = "LastToolStripButton";
            this.LastToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.LastToolStripButton.Text = "Last Page";
            this.LastToolStripButton.Click += new System.EventHandler(this.LastToolStripButton_Click);
            // 
            // DocumentNavbar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.ToolStrip1);
            this.Name = "DocumentNavbar";
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Builds the strip and its items first. Every property below dereferences those items, so
        /// none of them works until InitializeComponent has run.
        /// </summary>
        public DocumentNavbar() {
            this.InitializeComponent();
        }

        #region " Visual "

        #region " Visible "

        /// <summary>
        /// The Visible properties store nothing of their own: each reads and writes the matching
        /// button. A value set here and one set on the button through its internal field are the
        /// same state. The page text box has no such property.
        /// </summary>
        public bool ZoomInVisible {
            get { return ZoomInToolStripButton.Visible; }
            set { ZoomInToolStripButton.Visible = value; }
        }

        public bool ZoomOutVisible {
            get { return ZoomOutToolStripButton.Visible; }
            set { ZoomOutToolStripButton.Visible = value; }
        }

        public bool PrintVisible {
            get { return PrintToolStripButton.Visible; }
            set { PrintToolStripButton.Visible = value; }
        }

        public bool FirstPageVisible {
            get { return FirstToolStripButton.Visible; }
            set { FirstToolStripButton.Visible = value; }
        }

        public bool LastPageVisible {
            get { return LastToolStripButton.Visible; }
            set { LastToolStripButton.Visible = value; }
        }

        public bool PreviousPageVisible {
            get { return PreviousToolStripButton.Visible; }
            set { PreviousToolStripButton.Visible = value; }
        }

        public bool NextPageVisible {
            get { return NextToolStripButton.Visible; }
            set { NextToolStripButton.Visible = value; }
        }
        #endregion

        #region " Enabled "

        /// <summary>
        /// Like the Visible group, these forward straight to the buttons. A disabled button raises
        /// no Click, so the matching custom event is not raised from the UI while it is disabled.
        /// </summary>
        public bool ZoomInEnabled {
            get { return ZoomInToolStripButton.Enabled; }
            set { ZoomInToolStripButton.Enabled = value; }
        }

        public bool ZoomOutEnabled {
            get { return ZoomOutToolStripButton.Enabled; }
            set { ZoomOutToolStripButton.Enabled = value; }
        }

        public bool PrintEnabled {
            get { return PrintToolStripButton.Enabled; }
            set { PrintToolStripButton.Enabled = value; }
        }

        public bool FirstPageEnabled {
            get { return FirstToolStripButton.Enabled; }
            set { FirstToolStripButton.Enabled = value; }
        }

        public bool LastPageEnabled {
            get { return LastToolStripButton.Enabled; }
            set { LastToolStripButton.Enabled = value; }
        }

        public bool PreviousPageEnabled {
            get { return PreviousToolStripButton.Enabled; }
            set { PreviousToolStripButton.Enabled = value; }
        }

        public bool NextPageEnabled {
            get { return NextToolStripButton.Enabled; }
            set { NextToolStripButton.Enabled = value; }
        }
        #endregion
        #endregion

        #region " Events "

        #region " Custom Events "

        /// <summary>
        /// Adds a handler without a lock. It builds a combined delegate from a snapshot of the
        /// field and stores it only if the field still holds that snapshot. CompareExchange returns
        /// what the field held. Example: the snapshot is A but another thread has since stored A+B;
        /// the return value differs from the snapshot, so the loop retries from A+B and stores
        /// A+B+value, and no concurrent subscription is lost. Adding the same handler twice makes
        /// it run twice.
        /// </summary>
        public event ZoomInClickedEventHandler ZoomInClicked {
            add {
                ZoomInClickedEventHandler handler2;
                ZoomInClickedEventHandler zoomInClickedEvent = this.ZoomInClickedEvent;
                do {
                    handler2 = zoomInClickedEvent;
                    ZoomInClickedEventHandler handler3 = (ZoomInClickedEventHandler)Delegate.Combine(handler2, value);
                    zoomInClickedEvent = Interlocked.CompareExchange<ZoomInClickedEventHandler>(ref this.ZoomInClickedEvent, handler3, handler2);
                }
                while (zoomInClickedEvent != handler2);
            }
            // Delegate.Remove takes out the last occurrence of value and returns the list
            // unchanged when value is absent. Removing the only handler yields null, which the
            // click handler reads as no subscribers. The same retry loop as in add keeps a
            // concurrent change from being overwritten.
            remove {
                ZoomInClickedEventHandler handler2;
                ZoomInClickedEventHandler zoomInClickedEvent = this.ZoomInClickedEvent;
                do {
                    handler2 = zoomInClickedEvent;
                    ZoomInClickedEventHandler handler3 = (ZoomInClickedEventHandler)Delegate.Remove(handler2, value);
                    zoomInClickedEvent = Interlocked.CompareExchange<ZoomInClickedEventHandler>(ref this.ZoomInClickedEvent, handler3, handler2);
                }
                while (zoomInClickedEvent != handler2);
            }
        }
        /// <summary>
        /// ZoomOutClicked, PrintClicked, FirstPageClicked, LastPageClicked, NextPageClicked and
        /// PreviousPageClicked repeat the ZoomInClicked accessors exactly, each on its own backing
        /// field.
        /// </summary>
        public event ZoomOutClickedEventHandler ZoomOutClicked {
            add {
                ZoomOutClickedEventHandler handler2;
                ZoomOutClickedEventHandler zoomOutClickedEvent = this.ZoomOutClickedEvent;
                do {
                    handler2 = zoomOutClickedEvent;
                    ZoomOutClickedEventHandler handler3 = (ZoomOutClickedEventHandler)Delegate.Combine(handler2, value);
                    zoomOutClickedEvent = Interlocked.CompareExchange<ZoomOutClickedEventHandler>(ref this.ZoomOutClickedEvent, handler3, handler2);
                }
                while (zoomOutClickedEvent != handler2);
            }
            remove {
                ZoomOutClickedEventHandler handler2;
                ZoomOutClickedEventHandler zoomOutClickedEvent = this.ZoomOutClickedEvent;
                do {
                    handler2 = zoomOutClickedEvent;
                    ZoomOutClickedEventHandler handler3 = (ZoomOutClickedEventHandler)Delegate.Remove(handler2, value);
                    zoomOutClickedEvent = Interlocked.CompareExchange<ZoomOutClickedEventHandler>(ref this.ZoomOutClickedEvent, handler3, handler2);
                }
                while (zoomOutClickedEvent != handler2);
            }
        }
        public event PrintClickedEventHandler PrintClicked {
            add {
                PrintClickedEventHandler handler2;
                PrintClickedEventHandler printClickedEvent = this.PrintClickedEvent;
                do {
                    handler2 = printClickedEvent;
                    PrintClickedEventHandler handler3 = (PrintClickedEventHandler)Delegate.Combine(handler2, value);
                    printClickedEvent = Interlocked.CompareExchange<PrintClickedEventHandler>(ref this.PrintClickedEvent, handler3, handler2);
                }
                while (printClickedEvent != handler2);
            }
            remove {
                PrintClickedEventHandler handler2;
                PrintClickedEventHandler printClickedEvent = this.PrintClickedEvent;
                do {
                    handler2 = printClickedEvent;
                    PrintClickedEventHandler handler3 = (PrintClickedEventHandler)Delegate.Remove(handler2, value);
                    printClickedEvent = Interlocked.CompareExchange<PrintClickedEventHandler>(ref this.PrintClickedEvent, handler3, handler2);
                }
                while (printClickedEvent != handler2);
            }
        }
        public event FirstPageClickedEventHandler FirstPageClicked {
            add {
                FirstPageClickedEventHandler handler2;
                FirstPageClickedEventHandler firstPageClickedEvent = this.FirstPageClickedEvent;
                do {
                    handler2 = firstPageClickedEvent;
                    FirstPageClickedEventHandler handler3 = (FirstPageClickedEventHandler)Delegate.Combine(handler2, value);
                    firstPageClickedEvent = Interlocked.CompareExchange<FirstPageClickedEventHandler>(ref this.FirstPageClickedEvent, handler3, handler2);
                }
                while (firstPageClickedEvent != handler2);
            }
            remove {
                FirstPageClickedEventHandler handler2;
                FirstPageClickedEventHandler firstPageClickedEvent = this.FirstPageClickedEvent;
                do {
                    handler2 = firstPageClickedEvent;
                    FirstPageClickedEventHandler handler3 = (FirstPageClickedEventHandler)Delegate.Remove(handler2, value);
                    firstPageClickedEvent = Interlocked.CompareExchange<FirstPageClickedEventHandler>(ref this.FirstPageClickedEvent, handler3, handler2);
                }
                while (firstPageClickedEvent != handler2);
            }
        }
        public event LastPageClickedEventHandler LastPageClicked {
            add {
                LastPageClickedEventHandler handler2;
                LastPageClickedEventHandler lastPageClickedEvent = this.LastPageClickedEvent;
                do {
                    handler2 = lastPageClickedEvent;
                    LastPageClickedEventHandler handler3 = (LastPageClickedEventHandler)Delegate.Combine(handler2, value);
                    lastPageClickedEvent = Interlocked.CompareExchange<LastPageClickedEventHandler>(ref this.LastPageClickedEvent, handler3, handler2);
                }
                while (lastPageClickedEvent != handler2);
            }
            remove {
                LastPageClickedEventHandler handler2;
                LastPageClickedEventHandler lastPageClickedEvent = this.LastPageClickedEvent;
                do {
                    handler2 = lastPageClickedEvent;
                    LastPageClickedEventHandler handler3 = (LastPageClickedEventHandler)Delegate.Remove(handler2, value);
                    lastPageClickedEvent = Interlocked.CompareExchange<LastPageClickedEventHandler>(ref this.LastPageClickedEvent, handler3, handler2);
                }
                while (lastPageClickedEvent != handler2);
            }
        }
        public event NextPageClickedEventHandler NextPageClicked {
            add {
                NextPageClickedEventHandler handler2;
                NextPageClickedEventHandler nextPageClickedEvent = this.NextPageClickedEvent;
                do {
                    handler2 = nextPageClickedEvent;
                    NextPageClickedEventHandler handler3 = (NextPageClickedEventHandler)Delegate.Combine(handler2, value);
                    nextPageClickedEvent = Interlocked.CompareExchange<NextPageClickedEventHandler>(ref this.NextPageClickedEvent, handler3, handler2);
                }
                while (nextPageClickedEvent != handler2);
            }
            remove {
                NextPageClickedEventHandler handler2;
                NextPageClickedEventHandler nextPageClickedEvent = this.NextPageClickedEvent;
                do {
                    handler2 = nextPageClickedEvent;
                    NextPageClickedEventHandler handler3 = (NextPageClickedEventHandler)Delegate.Remove(handler2, value);
                    nextPageClickedEvent = Interlocked.CompareExchange<NextPageClickedEventHandler>(ref this.NextPageClickedEvent, handler3, handler2);
                }
                while (nextPageClickedEvent != handler2);
            }
        }
        public event PreviousPageClickedEventHandler PreviousPageClicked {
            add {
                PreviousPageClickedEventHandler handler2;
                PreviousPageClickedEventHandler previousPageClickedEvent = this.PreviousPageClickedEvent;
                do {
                    handler2 = previousPageClickedEvent;
                    PreviousPageClickedEventHandler handler3 = (PreviousPageClickedEventHandler)Delegate.Combine(handler2, value);
                    previousPageClickedEvent = Interlocked.CompareExchange<PreviousPageClickedEventHandler>(ref this.PreviousPageClickedEvent, handler3, handler2);
                }
                while (previousPageClickedEvent != handler2);
            }
            remove {
                PreviousPageClickedEventHandler handler2;
                PreviousPageClickedEventHandler previousPageClickedEvent = this.PreviousPageClickedEvent;
                do {
                    handler2 = previousPageClickedEvent;
                    PreviousPageClickedEventHandler handler3 = (PreviousPageClickedEventHandler)Delegate.Remove(handler2, value);
                    previousPageClickedEvent = Interlocked.CompareExchange<PreviousPageClickedEventHandler>(ref this.PreviousPageClickedEvent, handler3, handler2);
                }
                while (previousPageClickedEvent != handler2);
            }
        }
        #endregion

        #region " Form Events "

        /// <summary>
        /// Passes the button click on to ZoomInClicked subscribers. The sender passed on is the
        /// navbar rather than the button, and a fresh EventArgs replaces e. Handlers therefore tell
        /// clicks apart only by which event they subscribed to.
        /// </summary>
        private void ZoomInToolStripButton_Click(object sender, EventArgs e) {
            if (ZoomInClickedEvent != null) {
                ZoomInClickedEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Same forwarding as the zoom-in handler. The print, first, next and last handlers below
        /// follow it line for line.
        /// </summary>
        private void ZoomOutToolStripButton_Click(object sender, EventArgs e) {
            if (ZoomOutClickedEvent != null) {
                ZoomOutClickedEvent(this, new EventArgs());
            }
        }

        private void PrintToolStripButton_Click(object sender, EventArgs e) {
            if (PrintClickedEvent != null) {
                PrintClickedEvent(this, new EventArgs());
            }
        }

        private void FirstToolStripButton_Click(object sender, EventArgs e) {
            if (FirstPageClickedEvent != null) {
                FirstPageClickedEvent(this, new EventArgs());
            }
        }

        private void NextToolStripButton_Click(object sender, EventArgs e) {
            if (NextPageClickedEvent != null) {
                NextPageClickedEvent(this, new EventArgs());
            }
        }

        private void LastToolStripButton_Click(object sender, EventArgs e) {
            if (LastPageClickedEvent != null) {
                LastPageClickedEvent(this, new EventArgs());
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Setting either page value rewrites the text box at once, with no range check and no
        /// PageChanged event. Setting both causes two rewrites: starting from 1/3, setting
        /// CurrentPage = 5 and then TotalPages = 8 shows 5/3 and then 5/8. TotalPages is also the
        /// upper bound the Enter handler checks typed pages against.
        /// </summary>
        public int TotalPages {
            get { return totalPagesValue; }
            set { totalPagesValue = value; UpdatePagesIndicator(); }
        }
        public int CurrentPage {
            get { return currentPageValue; }
            set { currentPageValue = value; UpdatePagesIndicator(); }
        }

        /// <summary>
        /// Formats the box as current/total, for example 3/10, replacing whatever the user had
        /// typed. The Enter handler parses this same shape back, using only the part before the
        /// slash.
        /// </summary>
        private void UpdatePagesIndicator() {
            PageToolStripTextBox.Text = string.Format("{0}/{1}", CurrentPage, TotalPages);
        }

        /// <summary>
        /// Uses the same lock-free accessors as the button events. It is raised only from the text
        /// box Enter handler, after CurrentPage has been set, so code that sets CurrentPage
        /// directly gets no notification.
        /// </summary>
        public event PageChangedEventHandler PageChanged {
            add {
                PageChangedEventHandler handler2;
                PageChangedEventHandler pageChangedEvent = this.PageChangedEvent;
                do {
                    handler2 = pageChangedEvent;
                    PageChangedEventHandler handler3 = (PageChangedEventHandler)Delegate.Combine(handler2, value);
                    pageChangedEvent = Interlocked.CompareExchange<PageChangedEventHandler>(ref this.PageChangedEvent, handler3, handler2);
                }
                while (pageChangedEvent != handler2);
            }
            remove {
                PageChangedEventHandler handler2;
                PageChangedEventHandler pageChangedEvent = this.PageChangedEvent;
                do {
                    handler2 = pageChangedEvent;
                    PageChangedEventHandler handler3 = (PageChangedEventHandler)Delegate.Remove(handler2, value);
                    pageChangedEvent = Interlocked.CompareExchange<PageChangedEventHandler>(ref this.PageChangedEvent, handler3, handler2);
                }
                while (pageChangedEvent != handler2);
            }
        }

        #region " Form Events "

        /// <summary>
        /// Only Enter is handled; other keys edit the text normally. With TotalPages 12, typing
        /// 7/12 takes the text before the first slash, 7, parses it and finds 1 &lt;= 7 &lt;= 12.
        /// It then sets CurrentPage, which rewrites the box to 7/12, and raises PageChanged. Only
        /// the first number counts, so 7/99 gives the same result. Text with no slash such as 7, an
        /// out-of-range number such as 0/12 or 15/12, or a non-number is ignored and stays as
        /// typed. With TotalPages 0 or below, no page is accepted.
        /// </summary>
        private void PageToolStripTextBox_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Enter) {
                int currentPage = -1;

                // The conditions short-circuit in order: IndexOf runs only after Contains has
                // found a slash, so Substring never gets a negative length. int.TryParse accepts
                // surrounding spaces and a leading sign, so " 7 /12" also gives 7, while -3 parses
                // but fails the range test.
                if (!string.IsNullOrEmpty(PageToolStripTextBox.Text) && PageToolStripTextBox.Text.Contains("/") &&
                    int.TryParse(PageToolStripTextBox.Text.Substring(0, PageToolStripTextBox.Text.IndexOf("/")), out currentPage) &&
                    (currentPage > 0) && (currentPage <= TotalPages)) {
                    // CurrentPage is set before PageChanged fires. Handlers therefore already read
                    // the new page and see the box rewritten in the current/total form.
                    CurrentPage = currentPage;

                    if (PageChangedEvent != null) {
                        PageChangedEvent(this, new EventArgs());
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Wired to the previous-page button in InitializeComponent. It passes the click on to
        /// PreviousPageClicked subscribers in the same way as the other button handlers.
        /// </summary>
        private void PreviousToolStripButton_Click(object sender, EventArgs e) {
            if (PreviousPageClickedEvent != null) {
                PreviousPageClickedEvent(this, new EventArgs());
            }
        }
    }
}
