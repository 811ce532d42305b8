/*
 * Shows the about window: when the form loads, the version label is filled from the application's
 * product version. Each contact button hands a fixed web or mail address to Explorer.exe.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace MFiles
{
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            versionLabel.Text = Application.ProductVersion.ToString();
        }
        private void label1_Click(object sender, EventArgs e)
        {
        }

        private void websiteBtn_Click(object sender, EventArgs e)
        {
            // Passing the address as Explorer's argument lets the shell open it with the default
            // browser or mail handler.
            Process.Start("Explorer.exe", "https://mfiles.example");
        }

        private void mailBtn_Click(object sender, EventArgs e)
        {
            Process.Start("Explorer.exe", "mailto:exampledev@mfiles.example?subject=iTrunSo");
        }

        private void twtterBtn_Click(object sender, EventArgs e)
        {
            Process.Start("Explorer.exe", "https://www.twitter.com/exampledev");
        }

        private void githubBtn_Click(object sender, EventArgs e)
        {
            Process.Start("Explorer.exe", "https://github.com/exampledev");
        }

    }
}
