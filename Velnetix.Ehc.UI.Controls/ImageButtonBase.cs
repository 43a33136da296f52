using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velnetix.Ehc.UI.Controls
{
    /// <summary>
    /// Picture box that behaves as a button: it keeps its state (normal, hover, down, down-hover,
    /// inactive) from the mouse and from Enabled, lets a derived class pick the image for each
    /// state in UpdateImage, and clicks like a Button, DialogResult included.
    /// </summary>
    public abstract class ImageButtonBase : PictureBox, IButtonControl
    {
        #region member
        protected BtnStatus _status;
        private bool _hover;
        private bool _down;
        private bool _isDefault;
        private DialogResult _dialogResult;
        #endregion

        #region properties
        /// <summary>
        /// Size of a button that is given none, such as the close button of a tab.
        /// </summary>
        protected override Size DefaultSize
        {
            get { return new Size(16, 16); }
        }

        /// <summary>
        /// Given to the parent form when the button is clicked, as a Button does.
        /// </summary>
        public DialogResult DialogResult
        {
            get { return _dialogResult; }
            set { _dialogResult = value; }
        }

        /// <summary>
        /// True while the form has made this its default button.
        /// </summary>
        protected bool IsDefault
        {
            get { return _isDefault; }
        }
        #endregion

        /// <summary>
        /// Shows the image for the current _status; a derived class picks it.
        /// </summary>
        protected abstract void UpdateImage();

        #region status
        /// <summary>
        /// Inactive while disabled; otherwise pressed or not, combined with the pointer over the
        /// button or not. UpdateImage runs only when the state changes.
        /// </summary>
        private void UpdateStatus()
        {
            BtnStatus status;
            if (!Enabled)
            {
                status = BtnStatus.Inactive;
            }
            else if (_down)
            {
                status = _hover ? BtnStatus.DownHover : BtnStatus.Down;
            }
            else
            {
                status = _hover ? BtnStatus.Hover : BtnStatus.Normal;
            }

            if (status != _status)
            {
                _status = status;
                UpdateImage();
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _hover = true;
            UpdateStatus();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _hover = false;
            UpdateStatus();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // While pressed the button holds the mouse, so whether the pointer is over it comes
            // from the position.
            if (_down)
            {
                _hover = ClientRectangle.Contains(e.Location);
                UpdateStatus();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _down = true;
                UpdateStatus();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _down = false;
                UpdateStatus();
            }
            base.OnMouseUp(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // A disabled button gets no mouse events, so it starts again from normal.
            _down = false;
            _hover = false;
            UpdateStatus();
            base.OnEnabledChanged(e);
        }
        #endregion

        #region IButtonControl
        protected override void OnClick(EventArgs e)
        {
            if (_dialogResult != DialogResult.None)
            {
                Form form = FindForm();
                if (form != null)
                {
                    form.DialogResult = _dialogResult;
                }
            }
            base.OnClick(e);
        }

        public void NotifyDefault(bool value)
        {
            _isDefault = value;
        }

        /// <summary>
        /// Clicks the button, as a visible and enabled Button does.
        /// </summary>
        public void PerformClick()
        {
            if (Visible && Enabled)
            {
                OnClick(EventArgs.Empty);
            }
        }
        #endregion
    }
}
