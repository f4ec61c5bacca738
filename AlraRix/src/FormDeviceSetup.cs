/*
 * Edits three acquisition-program paths. The caller fills the CtPanoPath, SmartPanoPath and
 * SmartCephPath properties and shows the dialog. Each Browse button runs GetFilePath, starting
 * from its text box's current value. The caller reads the properties back only when ShowDialog
 * returns OK. The properties read and write the text boxes directly, so the values always match
 * what the user sees.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GalriTra.Common;

namespace AlraRix
{
    public partial class FormDeviceSetup : Form
    {
        public string CtPanoPath
        {
            set { txtCtPano.Text = value; }
            get { return txtCtPano.Text; }
        }

        public string SmartPanoPath
        {
            set { txtSmartPano.Text = value; }
            get { return txtSmartPano.Text; }
        }

        public string SmartCephPath
        {
            set { txtSmartCeph.Text = value; }
            get { return txtSmartCeph.Text; }
        }

        public FormDeviceSetup()
        {
            InitializeComponent();
        }

        private void btnBrowseCtPano_Click(object sender, EventArgs e)
        {
            string filePath = txtCtPano.Text;
            // The text box changes only when the user confirms a file; a cancelled file dialog
            // leaves the previous path in place.
            if (GetFilePath(ref filePath) == true) { txtCtPano.Text = filePath; }
        }

        private void btnBrowseSmartPano_Click(object sender, EventArgs e)
        {
            string filePath = txtSmartPano.Text;
            if (GetFilePath(ref filePath) == true) { txtSmartPano.Text = filePath; }
        }

        private void btnBrowseSmartCeph_Click(object sender, EventArgs e)
        {
            string filePath = txtSmartCeph.Text;
            if (GetFilePath(ref filePath) == true) { txtSmartCeph.Text = filePath; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, and that value becomes the
            // ShowDialog result the caller checks.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private bool GetFilePath(ref string path)
        {
            string selPath = "";
            if (string.IsNullOrEmpty(path) == true)
            {
                selPath = Util.GetFullPathName("@RUNTIME");
            }
            else if(Directory.Exists(path) == false)
            {
                selPath = Path.GetDirectoryName(path);
            }
            
            using (OpenFileDialog openDialog = new OpenFileDialog())
            {
                openDialog.InitialDirectory = selPath;
                openDialog.DefaultExt = ".exe";
                openDialog.Filter = "Executable Files(*.exe)|*.exe";
                openDialog.CheckFileExists = true;
                openDialog.CheckPathExists = true;

                if (openDialog.ShowDialog() == DialogResult.OK)
                {
                    path = openDialog.FileName;
                    return true;
                }
            }
            return false;
        }
    }
}
