/*
 * A read-only, borderless rich text box that takes no focus or tab stop, keeps an arrow cursor and
 * ignores right-clicks.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace AtherisCustomerFWU
{
    public class TransparentRichTextBox : RichTextBox
    {
        public TransparentRichTextBox()
        {
            InitializeComponent();

            ReadOnly = true;
            BorderStyle = BorderStyle.None;
            TabStop = false;
            // Turning off Selectable and dropping the focus message in WndProc together stop a
            // click from giving the box focus or a caret.
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.UserMouse, true);
            // Both handlers reset the cursor, since a rich text box otherwise shows its text
            // cursor while hovering.
            MouseEnter += (sender, e) => { Cursor = Cursors.Arrow; };
            MouseMove += (sender, e) => { Cursor = Cursors.Arrow; };
        }

        protected override void WndProc(ref Message m)
        {
            // These messages return before base.WndProc, so no default right-button handling runs.
            if (m.Msg == 0x0204) // 0x0204 = WM_RBUTTONDOWN
                return;

            if (m.Msg == 0x0205) // 0x0205 = WM_RBUTTONUP
                return;
            if (m.Msg == 0x7) // WM_SETFOCUS
                return;

            base.WndProc(ref m);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Adds a bit to the base extended style; it is read when the window handle is
                // created.
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
