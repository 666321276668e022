using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ThermoMaster
{
    public partial class FormAbout : Form
    {
        public FormAbout()
        {
            InitializeComponent();
            initUi();

            // A rank that is not listed falls to default and gets the same layout as OEM_H.
            switch (Global.gOEMRank)
            {
                case OEMRank.OEM_NONE:
                    {
                        buttonMore.Hide();
                        setCompanyRelatedVisible(true);
                        break;
                    }

                case OEMRank.OEM_H:
                case OEMRank.OEM_What_L:
                default:
                    {
                        buttonMore.Show();
                        setCompanyRelatedVisible(false);
                        break;
                    }
            }

            string s = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            if (s.EndsWith(".0")) { s = s.Remove(s.Length - 2, 2); }
            editSWVersion.Text = s;
            editDbVersion.Text = Global.gRecordDb.getDbVersion();
            // The build time is the last write time of the assembly file, so copying or touching
            // the file changes it.
            DateTime dt = File.GetLastWriteTime(this.GetType().Assembly.Location);
            // The string "000" ignores the D3 format, so milliseconds always read 000.
            editCompile.Text = string.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}.{6:D3}", 
                dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, "000");
            editCopyright.Text = Global.gLocalRes.GetString("albezoElectronics");
            linkLabelCompany.Text = @"http://www.thermal-vendor.example";
        }

        private void initUi()
        {
            labelSWVersion.Text = Global.gLocalRes.GetString("swVer");
            labelDbVersion.Text = Global.gLocalRes.GetString("dbVer");
            labelCompile.Text = Global.gLocalRes.GetString("compileTime");
            labelCopyright.Text = Global.gLocalRes.GetString("copyright");
            labelHomePage.Text = Global.gLocalRes.GetString("companyNet");
            buttonMore.Text = Global.gLocalRes.GetString("moreInfo");
            this.Text = Global.gLocalRes.GetString("about");
        }

        private void FormAbout_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Escape closes the window. KeyPreview lets the form see it before the focused control
            // does.
            if (e.KeyChar == (char)Keys.Escape) { this.Close(); }
        }

        private void linkLabelCompany_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens whatever text the link label holds, which the constructor sets.
            System.Diagnostics.Process.Start(linkLabelCompany.Text);
        }

        private void setCompanyRelatedVisible(bool show)
        {
            labelCopyright.Visible = show;
            editCopyright.Visible = show;
            labelHomePage.Visible = show;
            linkLabelCompany.Visible = show;
        }

        /// <summary>
        /// Hides the button for the rest of this form's life.
        /// </summary>
        private void buttonMore_Click(object sender, EventArgs e)
        {
            buttonMore.Hide();
            setCompanyRelatedVisible(true);
        }
    }
}
