/*
 * Defines a borderless settings window with no controls or event handlers; its setup is only size,
 * font scaling and border style.
 */
namespace ThermoMaster
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormSetting : Form
    {
        private IContainer components;

        public FormSetting()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets only size, scaling and the borderless style, with layout suspended and resumed
        /// around them.
        /// </summary>
        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x11c, 0x105);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "FormSetting";
            this.Text = "FormSetting";
            base.ResumeLayout(false);
        }
    }
}
