/*
 * An on-screen keyboard form that types straight into the TextBox passed to its constructor,
 * placing itself at the given screen point when it loads. Character keys append their label,
 * Backspace trims the last character, and Enter and Close only close the form, since text is
 * already in the box. Caps Lock and Shift both flip one shared case flag and rewrite the key
 * labels, and Shift also swaps symbol labels held in each key's Tag. Each of these two keys shows
 * a held-down look by saving its normal and hover images on press and restoring them on release.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CCWin.SkinControl
{
    public partial class PassKey : System.Windows.Forms.Form
    {
        /// <summary>
        /// The box every key writes into; it is edited directly, with no buffer to commit.
        /// </summary>
        private TextBox targetTextBox;
        private int locationX;
        private int locationY;
        /// <summary>
        /// Saved normal and hover images of the Caps Lock key, set when it is pressed and put back
        /// when it is released.
        /// </summary>
        private Image capsNormalImage;
        private Image capsMouseImage;
        /// <summary>
        /// Shared by Caps Lock and Shift, so the two cancel out: with Caps Lock on, pressing Shift
        /// flips this back to false and the letters return to lower case.
        /// </summary>
        private bool isUpperCase;
        private bool isCapsLock;
        /// <summary>
        /// Saved normal and hover images of the Shift key, kept the same way as the Caps Lock ones.
        /// </summary>
        private Image shiftNormalImage;
        private Image shiftMouseImage;
        private bool isShift;
        private System.ComponentModel.IContainer components;
        private SkinButton skinButton1;
        private SkinButton btnCapsLock;
        private SkinButton skinButton2;
        private SkinButton btnShift;
        private SkinButton skinButton3;
        private System.Windows.Forms.ToolTip toolTip;
        private SkinButton skinButton4;
        private SkinButton skinButton5;
        private SkinButton skinButton6;
        private SkinButton skinButton7;
        private SkinButton skinButton8;
        private SkinButton skinButton9;
        private SkinButton skinButton10;
        private SkinButton skinButton11;
        private SkinButton skinButton12;
        private SkinButton skinButton13;
        private SkinButton skinButton14;
        private SkinButton skinButton15;
        private SkinButton skinButton16;
        private SkinButton skinButton17;
        private SkinButton skinButton18;
        private SkinButton skinButton19;
        private SkinButton skinButton20;
        private SkinButton skinButton21;
        private SkinButton skinButton22;
        private SkinButton skinButton23;
        private SkinButton skinButton24;
        private SkinButton skinButton25;
        private SkinButton skinButton26;
        private SkinButton skinButton27;
        private SkinButton skinButton28;
        private SkinButton skinButton29;
        private SkinButton skinButton30;
        private SkinButton skinButton31;
        private SkinButton skinButton32;
        private SkinButton skinButton33;
        private SkinButton skinButton34;
        private SkinButton skinButton35;
        private SkinButton skinButton36;
        private SkinButton skinButton37;
        private SkinButton skinButton38;
        private SkinButton skinButton39;
        private SkinButton skinButton40;
        private SkinButton skinButton41;
        private SkinButton skinButton42;
        private SkinButton skinButton43;
        private SkinButton skinButton44;
        private SkinButton skinButton45;
        private SkinButton skinButton46;
        private SkinButton skinButton47;
        private SkinButton skinButton48;
        private SkinButton skinButton49;
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PassKey(int x, int y, TextBox txt)
        {
            // Builds the designer controls first so that InitStyles applies to a fully built form.
            InitializeComponent();
            targetTextBox = txt;
            // Kept in fields and applied in PassKey_Load rather than here.
            locationX = x;
            locationY = y;
            InitStyles();
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs e)
        {
            // Reset before each base paint so the background image is always scaled to fit the
            // form.
            this.BackgroundImageLayout = ImageLayout.Zoom;
            base.OnPaint(e);
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitStyles()
        {
            // Turns on double buffering with user painting, so redraws on resize are drawn
            // off-screen in one pass.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CloseKey_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void EnterKey_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BackspaceKey_Click(object sender, EventArgs e)
        {
            // Skips empty text, where Substring(0, -1) would throw; otherwise it drops the last
            // character, wherever the caret is.
            if (targetTextBox.Text.Length > 0)
            {
                targetTextBox.Text = targetTextBox.Text.Substring(0, targetTextBox.Text.Length - 1);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CharKey_Click(object sender, EventArgs e)
        {
            var bttn = (SkinButton)sender;
            // Appends the button's current label to the end of the text, so after Caps or Shift it
            // types whatever case or symbol the key shows.
            targetTextBox.AppendText(bttn.Text);
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CapsLockKey_Click(object sender, EventArgs e)
        {
            isUpperCase = !isUpperCase;
            isCapsLock = !isCapsLock;

            // Every control directly on the form is cast to SkinButton and its Tag is read, so
            // each one must be a SkinButton with a non-null Tag.
            foreach (SkinButton c in this.Controls)
            {
                // Only keys tagged with this exact string are letters whose case follows the flag.
                if (c.Tag.ToString() == "CCWin.SkinControl.SkinButton")
                {
                    c.Text = isUpperCase ? c.Text.ToUpper() : c.Text.ToLower();
                }
            }

            // The first press runs this branch because the flag starts false, so the saved images
            // exist before the else branch restores them.
            if (isCapsLock)
            {
                capsNormalImage = btnCapsLock.NormlBack;
                capsMouseImage = btnCapsLock.MouseBack;
                // The down image stands in for both normal and hover so the key looks held even
                // while the mouse is over it.
                btnCapsLock.NormlBack = btnCapsLock.DownBack;
                btnCapsLock.MouseBack = btnCapsLock.DownBack;
            }
            else
            {
                btnCapsLock.NormlBack = capsNormalImage;
                btnCapsLock.MouseBack = capsMouseImage;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShiftKey_Click(object sender, EventArgs e)
        {
            isUpperCase = !isUpperCase;
            isShift = !isShift;

            foreach (SkinButton c in this.Controls)
            {
                if (c.Tag.ToString() == "CCWin.SkinControl.SkinButton")
                {
                    c.Text = isUpperCase ? c.Text.ToUpper() : c.Text.ToLower();
                }
            }
            // A Tag starting with M holds the shifted label at index 1 and the unshifted label
            // from index 2 on; for example, Tag "M!1" shows "!" with Shift on and "1" with it off.
            foreach (SkinButton c in this.Controls)
            {
                if (c.Tag.ToString().Substring(0, 1) == "M")
                {
                    c.Text = isShift ? c.Tag.ToString().Substring(1, 1) : c.Tag.ToString().Substring(2);
                }
            }

            if (isShift)
            {
                shiftNormalImage = btnShift.NormlBack;
                shiftMouseImage = btnShift.MouseBack;
                btnShift.NormlBack = btnShift.DownBack;
                btnShift.MouseBack = btnShift.DownBack;
            }
            else
            {
                btnShift.NormlBack = shiftNormalImage;
                btnShift.MouseBack = shiftMouseImage;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PassKey_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
        }


        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PassKey_Load(object sender, EventArgs e)
        {
            // Moves the form to the caller's coordinates once it loads.
            this.Location = new Point(locationX, locationY);
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Frees designer-owned components only on an explicit dispose, then lets the base form
            // release the rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
