/*
 * Presents a dialog that records a choice between DirectX 11 and DirectX 9 in SelectedDirectX. The
 * constructor starts from the caller's current setting. Each button click stores its value and
 * closes the dialog, and the closing handler keeps the dialog open while the choice is still
 * Undetermined.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BravaFen.ConfigData;

namespace BravaFen.UI
{
    public partial class GSDirectXSelectForm : Form
    {
        public GSDirectXSelectForm(GSGraphicsConfig.eDirectX _currentDirectX)
        {
            InitializeComponent();
            SelectedDirectX = _currentDirectX;

            // When IsWinXP returns nonzero, DX9 is forced and the DX11 button is disabled, so the
            // dialog can then close even before any click.
            if(GSGraphicsConfig.IsWinXP() != 0)
            {
                SelectedDirectX = GSGraphicsConfig.eDirectX.DX9;
                buttonDX11.Enabled = false;
            }
        }

        internal GSGraphicsConfig.eDirectX SelectedDirectX { get; private set; }

        internal bool IsDirectXUndetermined()
        {
 	        return (SelectedDirectX == GSGraphicsConfig.eDirectX.Undetermined);
        }        

        #region Events

        private void buttonDX11_Click(object sender, EventArgs e)
        {
            SelectedDirectX = GSGraphicsConfig.eDirectX.DX11;
            Close();
        }

        private void buttonDX9_Click(object sender, EventArgs e)
        {
            SelectedDirectX = GSGraphicsConfig.eDirectX.DX9;
            Close();
        }

        /// <summary>
        /// Blocks any close while the value is Undetermined; both click handlers set a value before
        /// calling Close, so their close goes through.
        /// </summary>
        private void GSDirectXSelectForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (IsDirectXUndetermined())
            {
                e.Cancel = true;
            }
        }

        #endregion

        private void buttonDX11_MouseEnter(object sender, EventArgs e)
        {
            buttonDX11.Image = Properties.Resources.directx_right_mouseover;
        }

        private void buttonDX11_MouseLeave(object sender, EventArgs e)
        {
            buttonDX11.Image = Properties.Resources.directx_right;
        }

        private void buttonDX9_MouseEnter(object sender, EventArgs e)
        {
            buttonDX9.Image = Properties.Resources.directx_left_mouseover;
        }

        private void buttonDX9_MouseLeave(object sender, EventArgs e)
        {
            buttonDX9.Image = Properties.Resources.directx_left;
        }
    }
}
