/*
 * Hosts a borderless capture window that drives one x-ray sensor object and collects its scans as
 * thumbnails. The constructor picks the device object from the sensor type, Load wires its events
 * and opens and authenticates it, and Shown starts the first scan. Each finished scan reaches
 * OnXrayScanComplete, which wraps the image in a thumbnail in the left panel and selects it so the
 * preview shows it; the scan mode then decides whether to rescan, save and exit, or wait.
 * Thumbnails are found again by control name, and the selected one drives the preview, removal and
 * saving. UpdateUi recomputes the button states after each action, and closing the form closes the
 * device and writes the scan mode back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using GalriTra;
using GalriTra.Common;
using GalriTra.Controls;
using AxDSDLib;

namespace LanveZa
{
	/// <summary>
	/// The window has no system frame, so OnPaint draws its border and OnMouseDown lets the user
	/// move it.
	/// </summary>
	public class FormXray : Form
	{
		private Button btnScan;
		private Button btnAutoScan;
		private Button btnSelectDevice;
		private Button btnDeviceSetup;
		private PictureBox picLogo;
		private Button btnSaveAndExit;
		private Button btnExit;
		private Button btnRemove;
		private FlowLayoutPanel flpanelImages;
		private Panel panelPreview;
		private Label lblTitle;
		private Panel panelTitle;
		private Label lblPatientInfo;
		private CtrlStatus ctlStatus;

		/// <summary>
		/// Created with the form but placed in panelPreview only during Load; its ImageExist state
		/// decides which buttons UpdateUi enables.
		/// </summary>
		private CtrlImage _ctlImage = new CtrlImage();

		/// <summary>
		/// Chosen once in the constructor and used by every handler and by WndProc, so it is set
		/// before any window message can arrive.
		/// </summary>
		private XrayBase _xray;
		private string _iniInfoFile = "";
		/// <summary>
		/// Number given to the next thumbnail; it is read and then incremented, so the first image
		/// gets 0, the second 1, and so on.
		/// </summary>
		private int _imageIndex = 0;

		private string _appName = "";
		private string _saveDir = "";
		private int _saveFormat = 0;
		private int _rotateIndex = 0;
		/// <summary>
		/// Read from the device config in Load and written back to the same key in FormClosing.
		/// </summary>
		private int _scanMode = 0;
		private int _sensorType = 0;
		/// <summary>
		/// A single notice window reused for abort messages; it is closed before each reuse.
		/// </summary>
		private FormMessage _msg = new FormMessage();

		private IContainer components;

		/// <summary>
		/// Only stores the settings and creates the device object; the device is opened in Load,
		/// once the window handle exists.
		/// </summary>
		public FormXray(
			string saveDir, int sensorType, int saveFormat, int rotateIndex, String iniFile)
		{
			InitializeComponent();

			// The designer sets FixedSingle; setting None here removes the system frame that the
			// designer layout would otherwise add.
			this.FormBorderStyle = FormBorderStyle.None;
			FileInfo exeFile = new FileInfo(Application.ExecutablePath);
			// Strips the extension from the executable name, so "LanveZa.exe" gives "LanveZa".
			_appName = exeFile.Name.Replace(exeFile.Extension, "");

			this._saveDir = saveDir;
			this._sensorType = sensorType;
			this._saveFormat = saveFormat;
			this._iniInfoFile = iniFile;
			this._rotateIndex = rotateIndex;
			if (_sensorType == (int)ScanDevice.Schick) {
				_xray = new XraySchick();
			} else if (_sensorType == (int)ScanDevice.Optime) {
				_xray = new XrayOptime();
			} else {
				_xray = new XraySuni();
			}
		}

		/// <summary>
		/// The order of steps matters here: the device config is read, the preview is placed, the
		/// window handle and event handlers are given to the device, and only then is the device
		/// opened and authenticated.
		/// </summary>
		private void FormXray_Load(object sender, EventArgs e)
		{
			// Window Drop Shadow On.
			uint classStyle = Win32api.GetClassLongPtr(this.Handle, Win32api.GCL_STYLE);
			// Adding CS_DROPSHADOW to the window class style gives the frameless window a shadow;
			// the style belongs to the window class, not only to this window.
			classStyle |= Win32api.CS_DROPSHADOW;
			Win32api.SetClassLongPtr(this.Handle, Win32api.GCL_STYLE, classStyle);

			// Because these controls cover the title area, each of them forwards MouseDown so that
			// a press anywhere on the title bar drags the window.
			panelTitle.MouseDown += title_MouseDown;
			lblTitle.MouseDown += title_MouseDown;
			lblPatientInfo.MouseDown += title_MouseDown;
			picLogo.MouseDown += title_MouseDown;

			// These two buttons exist in the layout but stay hidden, so their handlers only run
			// when called from code.
			this.btnSelectDevice.Visible = false;
			this.btnAutoScan.Visible = false;

			this.flpanelImages.AutoScroll = true;
			this.flpanelImages.FlowDirection = FlowDirection.TopDown;
			this.flpanelImages.WrapContents = false;
			// No horizontal bar is needed because every thumbnail is made 28 pixels narrower than
			// the panel.
			this.flpanelImages.HorizontalScroll.Visible = false;
			this.flpanelImages.VerticalScroll.Visible = true;
			this.flpanelImages.BackColor = Color.White;

			this.ctlStatus.StatusText = "";
			lblPatientInfo.Text = "";

			// Load reads settings from the device's own config file, so _xray must already exist;
			// the constructor picks it from sensorType, 1 and 2 naming devices and any other value
			// the default.
			Ini initFile = new Ini(_xray.ConfigFile);
			// ScanMode defaults to 2 (continuous rescan) when the key is absent, and is written
			// back on closing so the choice persists.
			_scanMode = initFile.GetInt("Common", "ScanMode", (int)ScanMode.Continuous);
			Log log = Program.logging;
			log.WriteLog(String.Format("[INF] Main::Load - Run ScanMode: {0}", _scanMode));

			Size panelSize = panelPreview.Size;
			// The preview is sized to the panel as it is during Load and placed at the panel's top
			// left.
			panelPreview.Controls.Add(_ctlImage);
			_ctlImage.Location = new System.Drawing.Point(0, 0);
			_ctlImage.Size = new Size(panelSize.Width, panelSize.Height);

			// Patient info is optional; without an info file the label keeps the empty text set
			// above.
			if (!string.IsNullOrEmpty(_iniInfoFile))
			{
				Ini iniFile = new Ini(_iniInfoFile);
				String name = iniFile.GetString("PatientInfo", "Name", "");
				String chartId = iniFile.GetString("PatientInfo", "Chart", "");

				String savePath = iniFile.GetString("SaveInfo", "CmdSavePath", "");
				int saveFormat = iniFile.GetInt("SaveInfo", "ImageFormat", 0);

				// Shows the chart first, so chart "1234" with name "X" gives "1234 - X".
				lblPatientInfo.Text = String.Format("{0} - {1}", chartId, name);
				log.WriteLog(String.Format("[INF] Main::Load - Patient info: chartId = {0}, name = {1}", chartId, name));
			}

			log.WriteLog(String.Format("[INF] Main::Load - Save info: dir = {0}, format = {1}, rotate = {2}", _saveDir, _saveFormat, _rotateIndex));

			// cdx.ini is read from the parent of the startup folder.
			int oemNumber = new Ini(Path.Combine(Path.GetDirectoryName(Application.StartupPath), "cdx.ini")).GetInt("Mode", "OemNumber", (int)Oem.None);
			log.WriteLog(String.Format("[INF] Main::Load - OEM number = {0}", oemNumber));
			// Any positive OEM number hides the logo; a missing key falls back to Oem.None.
			if (oemNumber > 0) {
				picLogo.Visible = false;
			}

			// The handle must be set before the device is opened, since the driver posts its
			// messages to this window.
			_xray.Hwnd = this.Handle;
			// The handlers are attached before OpenDevice, so any status or scan event raised
			// while the device opens already reaches the form.
			_xray.ScanComplete += OnXrayScanComplete;
			_xray.ScanAborted += OnXrayScanAborted;
			_xray.UpdateStatus += OnXrayUpdateStatus;
			_xray.UpdateProgress += OnXrayUpdateProgress;
			_xray.LoadConfiguration();
			int openDeviceCount = _xray.OpenDevice();
			log.WriteLog(String.Format("[INF] Main::Load - Total {0} sensor is {1}", _xray.CtrlName, openDeviceCount));
			// If no sensor opens, the form stays up with only an error box; UpdateUi then keeps
			// Scan disabled because the device is not open.
			if (openDeviceCount <= 0)
			{
				log.WriteLog("[ERR] Main::Load - Sensor not found.");
				MessageBox.Show("Sensor not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			} else {
				// When authentication returns 0 the form closes during Load, before Shown would
				// start a scan.
				if (_xray.AuthDevice() == 0)
				{
					log.WriteLog("[ERR] Main::Load - Sensor authentication failed: #{0}", _xray.GetSerialNumber());
					MessageBox.Show("The privilege to use CDX software does not exist because LanvoNix Co., Ltd. is not goods to sell.\n\nIf use CDX program continuously to the unlawfulness,\nall image which makes in CDX will be eliminated.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					Close();
				}
			}
			// This also runs when Close was requested above, so the buttons are set even on that
			// path.
			UpdateUi();
		}

		/// <summary>
		/// Runs on every close path, including the buttons, a finished abort and a failed
		/// authentication, so the device is closed on each of them.
		/// </summary>
		private void FormXray_FormClosing(object sender, FormClosingEventArgs e)
		{
			Log log = Program.logging;
			_xray.CloseDevice();
			// Cleared after the device is closed so the device object no longer holds this
			// window's handle.
			_xray.Hwnd = IntPtr.Zero;
			log.WriteLog("[INF] Main::Closing - Finalize Success...");

			// Write Settings.
			Ini initFile = new Ini(_xray.ConfigFile);
			log.WriteLog("[INF] Main::Closing - Save scan mode.");
			initFile.WriteInt("Common", "ScanMode", _scanMode);

			log.WriteLog("===============Finish Logging================");
			log.WriteLog("");
		}

		/// <summary>
		/// The first scan starts as soon as the window is visible, without a button press; this
		/// happens even when no sensor was opened in Load.
		/// </summary>
		private void FormXray_Shown(object sender, EventArgs e)
		{
			Program.logging.WriteLog("[INF] Main::Shown - Scan Run.");
			_xray.ScanDevice();
			UpdateUi();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			Rectangle recBounds = new Rectangle(
				this.ClientRectangle.Left,
				this.ClientRectangle.Top,
				this.ClientRectangle.Width - 1,
				this.ClientRectangle.Height - 1);
			// The width and height are reduced by one so the right and bottom edges of the border
			// fall inside the client area.
			using (Pen Border = new Pen(Color.Black, 1))
			{
				g.DrawRectangle(Border, recBounds);
			}

			// The base call runs after the border is drawn, so any Paint handlers draw on top of
			// it.
			base.OnPaint(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Mouse capture is released first so the system can take the mouse for the move
				// that the posted caption hit starts.
				GalriTra.Common.Win32api.ReleaseCapture();
				// Sending a caption hit to the borderless window lets the user drag it by the
				// title area.
				GalriTra.Common.Win32api.PostMessage(this.Handle, GalriTra.Common.Win32api.WM_NCLBUTTONDOWN, GalriTra.Common.Win32api.HT_CAPTION, 0);
			} // if

			base.OnMouseDown(e);
		}

		/// <summary>
		/// The event arguments come from the child control, but OnMouseDown only checks the button,
		/// so the child's coordinates do not matter.
		/// </summary>
		protected void title_MouseDown(Object Sender, MouseEventArgs e)
		{
			// Forward Mouse event to OnMouseDown
			this.OnMouseDown(e);
		} // title_MouseDown

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			int newValue;

			// One wheel notch (delta 120) scrolls 40 pixels, clamped to the scroll bar's range.
			newValue = this.flpanelImages.VerticalScroll.Value - e.Delta / 3;
			if (newValue < this.flpanelImages.VerticalScroll.Minimum)
				newValue = this.flpanelImages.VerticalScroll.Minimum;
			if (newValue > this.flpanelImages.VerticalScroll.Maximum)
				newValue = this.flpanelImages.VerticalScroll.Maximum;
			this.flpanelImages.VerticalScroll.Value = newValue;

			base.OnMouseWheel(e);
		}

		/// <summary>
		/// A password dialog guards setup; cancelling it changes nothing.
		/// </summary>
		private void btnDeviceSetup_Click(object sender, EventArgs e)
		{
			FormPassword dlg = new FormPassword();
			if (dlg.ShowDialog() != DialogResult.OK)
				return;

			Program.logging.WriteLog(String.Format("[INF] Main::Setup - Open Device {0} Config: {1}", _xray.CtrlName, _xray.ConfigFile));
			// The device is chosen by its CtrlName string: "XraySuni" gets this form's own setup
			// dialog and a required restart, and every other device runs its own SetupDevice.
			if (_xray.CtrlName == "XraySuni") {
				FormSetupSuni setupDialog = new FormSetupSuni(_xray.ConfigFile);
				if (setupDialog.ShowDialog() == DialogResult.OK) {
					String notifyMsg = "Capture program shall be re-started to change set up.\nShut down capture program.";
					// The English text is passed as the default for the language lookup.
					notifyMsg = Program.GetLanguageText("STRING_DEFINE", "IDS_MSG_SETUP_IS_MODIFIED", notifyMsg, true);
					MessageBox.Show(notifyMsg, "LanveZa", MessageBoxButtons.OK, MessageBoxIcon.Information);
					// The form closes only after the device has stopped; if StopDevice returns -1
					// it stays open.
					if (_xray.StopDevice() != -1) {
						this.Close();
					}
				}
			} else {
				_xray.SetupDevice();
			}
			UpdateUi();
		}

		/// <summary>
		/// Asks for confirmation, then removes the selected thumbnail, disposes it and moves the
		/// preview to another image.
		/// </summary>
		private void btnRemove_Click(object sender, EventArgs e)
		{
			Log log = Program.logging;
			log.WriteLog("[INF] Main::Remove - Run");

			if (MessageBox.Show(Program.GetLanguageText("ERROR", "IDS_ERROR_DEL_CONFIRM", "Are you sure to delete?", true), "Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
				return;

			// Find matches on control Name, so thumbnails are found only if their Name equals the
			// type name CtrlThumb.
			Control[] controls = this.flpanelImages.Controls.Find(typeof(CtrlThumb).Name, false);
			if (controls.Length == 0)
				return;

			foreach (Control control in controls)
			{
				CtrlThumb thumb = (CtrlThumb)control;
				if (thumb.Selected)
				{
					log.WriteLog(String.Format("[INF] Main::Remove - Remove {0}:{1}", thumb.ImageNo, thumb.DispDateTime.ToString()));
					// Only the first selected thumbnail is removed; the loop breaks because the
					// control list has changed, and selection moves to the last remaining
					// thumbnail.
					this.flpanelImages.Controls.Remove(control);
					control.Dispose();
					Control[] targets = this.flpanelImages.Controls.Find(typeof(CtrlThumb).Name, false);
					if (targets.Length > 0)
					{
						thumb = (CtrlThumb)targets[targets.Length - 1];
						SelectedImage(thumb.ImageNo, true);
					}
					else
					{
						// With the last thumbnail gone, the preview is emptied so it no longer
						// shows a removed image.
						this._ctlImage.SetImage(null);
					}
					break;
				}
			}
			UpdateUi();
		}

		private void btnSelectDevice_Click(object sender, EventArgs e)
		{
			btnRotateRight_Click(sender, e);
		}

		private void btnScan_Click(object sender, EventArgs e)
		{
			Program.logging.WriteLog("[INF] Main::Scan - Start");
			_xray.ScanDevice();
			UpdateUi();
		}

		/// <summary>
		/// Loads a JPEG chosen by the user as a new thumbnail, using the same numbering, sizing and
		/// selection steps as a finished scan but without rotation.
		/// </summary>
		private void btnAutoScan_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Jpeg Image Files (*.jpg)|*.jpg|All Files (*.*)|*.*";
			dlg.RestoreDirectory = true;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				CdxImage image = new CdxImage();
				if (image.Load(dlg.FileName, CdxImageFormat.JPG))
				{
					CtrlThumb thumb = new CtrlThumb();
					thumb.ProcImage = image;
					// Image numbers only ever grow, so a removed number is never reused and
					// SelectedImage can match a thumbnail by number alone.
					thumb.ImageNo = _imageIndex++;
					thumb.DispDateTime = DateTime.Now;
					thumb.DispText = thumb.DispDateTime.ToString();
					thumb.TextVisible = true;
					thumb.ThumbSelected += new CtrlThumb.ThumbSelectDelegate(SelectedImage);
					// The thumbnail is square and 28 pixels narrower than the panel, leaving room
					// for the vertical scroll bar; a 274 pixel panel gives 246.
					int width = flpanelImages.Size.Width - 28;
					thumb.Size = new Size(width, width);
					this.flpanelImages.Controls.Add(thumb);
					flpanelImages.ScrollControlIntoView(thumb);
					SelectedImage(thumb.ImageNo, true);
					image.Destroy();
				}
			}
			UpdateUi();
		}

		/// <summary>
		/// Writes every thumbnail that has an image as a TIF file into the save folder, then stops
		/// the device and exits.
		/// </summary>
		private void btnSaveAndExit_Click(object sender, EventArgs e)
		{
			Log log = Program.logging;
			log.WriteLog("[INF] Main::SaveAndExit - Run");

			Control[] controls = this.flpanelImages.Controls.Find(typeof(CtrlThumb).Name, false);
			// With no thumbnails nothing is saved and the device is not stopped.
			if (controls.Length == 0)
				return;

			// The wait cursor is reset at the end, which matters only when the form stays open.
			this.Cursor = Cursors.WaitCursor;

			Util.GetEncoderInfo(System.Drawing.Imaging.ImageFormat.Tiff);
			System.Drawing.Imaging.Encoder encoder = System.Drawing.Imaging.Encoder.Compression;
			System.Drawing.Imaging.EncoderParameters encoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
			System.Drawing.Imaging.EncoderParameter encoderParameter = new System.Drawing.Imaging.EncoderParameter(encoder, (long)System.Drawing.Imaging.EncoderValue.CompressionNone);
			encoderParameters.Param[0] = encoderParameter;

			String extension = ".tif";
			String savePath = "";
			int saveCount = 0;

			// The save folder is created when missing so the first save does not fail.
			if (!Directory.Exists(_saveDir))
			{
				Directory.CreateDirectory(_saveDir);
			}

			foreach (CtrlThumb control in controls)
			{
				// Thumbnails without a display image or a processing image are skipped and not
				// counted.
				if (control.DispImage != null && control.ProcImageExist)
				{
					// Files are named by capture time to the millisecond, for example
					// 20240102_030405006.tif; two thumbnails with the same time would write to one
					// file.
					savePath = Path.Combine(_saveDir, control.DispDateTime.ToString("yyyyMMdd_HHmmssfff"));
					control.ProcImage.Save(savePath + extension, CdxImageFormat.TIF);
					log.WriteLog(String.Format("[INF] Main::SaveAndExit - Save Image: {0}", savePath + extension));
					saveCount++;
				}
			}

			log.WriteLog("[INF] Main::SaveAndExit - StopDevice start...");
			// The form only closes when StopDevice does not return -1; otherwise it stays open
			// with the images kept.
			if (_xray.StopDevice() != -1)
			{
				this.Close();
				// Application.Exit ends the message loop as well, so the program quits rather than
				// only this window closing.
				Application.Exit();
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Leaves without saving; after confirmation the form closes only if StopDevice does not
		/// return -1.
		/// </summary>
		private void btnExit_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(Program.GetLanguageText("STRING_DEFINE", "IDS_MSG_APP_EXIT", "Shut down program.\nAre you sure to exit?", true), "Exit", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				Program.logging.WriteLog("[INF] Main::Exit - StopDevice start...");
				if (_xray.StopDevice() != -1)
				{
					this.Close();
				}
			}
		}

		private void btnRotateLeft_Click(object sender, EventArgs e)
		{
			if (_ctlImage.SourceImage == null)
				return;

			CtrlThumb thumb = GetSelectedThumb();
			if (thumb == null)
				return;

			_ctlImage.Invalidate();
			thumb.Invalidate();
		}

		private void btnRotateRight_Click(object sender, EventArgs e)
		{
			if (_ctlImage.SourceImage == null)
				return;

			CtrlThumb thumb = GetSelectedThumb();
			if (thumb == null)
				return;

			_ctlImage.Invalidate();
			thumb.Invalidate();
		}

		private void btnFlipHorz_Click(object sender, EventArgs e)
		{
			if (_ctlImage.SourceImage == null)
				return;

			CtrlThumb thumb = GetSelectedThumb();
			if (thumb == null)
				return;

			_ctlImage.Invalidate();
			thumb.Invalidate();
		}

		private void btnFlipVert_Click(object sender, EventArgs e)
		{
			if (_ctlImage.SourceImage == null)
				return;

			CtrlThumb thumb = GetSelectedThumb();
			if (thumb == null)
				return;

			_ctlImage.Invalidate();
			thumb.Invalidate();
		}

		/// <summary>
		/// Called directly and by each thumbnail's ThumbSelected event; selection is decided by
		/// imageNo alone, so a number that matches no thumbnail clears every selection and leaves
		/// the preview as it was.
		/// </summary>
		public void SelectedImage(int imageNo, bool selected)
		{
			Control[] controls = this.flpanelImages.Controls.Find(typeof(CtrlThumb).Name, false);
			if (controls.Length == 0)
				return;

			CtrlThumb thumb;

			foreach (Control control in controls)
			{
				thumb = (CtrlThumb)control;
				// Selecting one number clears all others, so at most one thumbnail stays selected
				// and the preview shows that one.
				thumb.Selected = (imageNo == thumb.ImageNo);

				// Set Image.
				if (thumb.Selected)
				{
					_ctlImage.SetImage(thumb.DispImage);
				}
			}
		}

		/// <summary>
		/// Returns the first thumbnail marked selected, or null when the panel is empty or none is
		/// selected; SelectedImage keeps at most one selected.
		/// </summary>
		public CtrlThumb GetSelectedThumb()
		{
			Control[] controls = this.flpanelImages.Controls.Find(typeof(CtrlThumb).Name, false);
			if (controls.Length == 0)
				return null;

			foreach (Control control in controls)
			{
				CtrlThumb thumb = (CtrlThumb)control;
				if (thumb.Selected)
				{
					return thumb;
				}
			}
			return null;
		}

		/// <summary>
		/// Save and Remove follow whether the preview holds an image, not how many thumbnails
		/// exist.
		/// </summary>
		public void UpdateUi()
		{
			bool imageExist = _ctlImage.ImageExist;
			this.btnSaveAndExit.Enabled = imageExist;
			this.btnRemove.Enabled = imageExist;
			// Setup is locked while any image is shown, since changing the device may require a
			// restart that would lose unsaved images.
			this.btnDeviceSetup.Enabled = !_ctlImage.ImageExist;
			// Scan is enabled only while the device is open but not yet ready, which keeps a
			// second scan from starting during one in progress.
			this.btnScan.Enabled = (_xray.IsOpen && !_xray.IsReady);

			// Focus goes to Save when an image exists and to Exit otherwise, so pressing Enter
			// acts on that button.
			if (imageExist)
			{
				this.btnSaveAndExit.Select();
			}
			else
			{
				this.btnExit.Select();
			}
		}

		protected override void WndProc(ref Message m)
		{
			// The device object sees every window message first, because the sensor driver reports
			// through messages posted to this form's handle.
			_xray.HandleWindowMessage(ref m);
			// After the device object has seen a message, the base form still handles every
			// message as usual.
			base.WndProc(ref m);
		}

		/// <summary>
		/// Whether a thumbnail is added depends on ExistScanImage, not on bSuccess; without an
		/// image only the buttons are updated.
		/// </summary>
		public void OnXrayScanComplete(bool bSuccess)
		{
			// Device events can arrive on a driver thread, so each handler re-enters itself on the
			// UI thread through Invoke before touching controls.
			if (this.InvokeRequired)
			{
				// Invoke blocks the calling thread until the UI thread has run the handler.
				this.Invoke(new ScanCompleteEvent(OnXrayScanComplete), new object[] { bSuccess });
				return;
			}

			Log log = Program.logging;
			if (_xray.ExistScanImage)
			{
				CtrlThumb thumb = new CtrlThumb();
				thumb.ProcImage = _xray.ScanImage;

				// Rotation needs the image moved into the Ipl form and back again; the Ipl buffer
				// is destroyed afterwards. Index 0 or any value above 3 leaves the image
				// unrotated.
				if (_xray.IsAutoRotate)
				{
					thumb.ProcImage.IplTransformFromCxImage();
					switch (_rotateIndex)
					{
						case 1: thumb.ProcImage.IplGeometryRotateRight(); break;
						case 2: thumb.ProcImage.IplGeometryRotate180(); break;
						case 3: thumb.ProcImage.IplGeometryRotateLeft(); break;
					}
					thumb.ProcImage.IplTransformToCxImage();
					thumb.ProcImage.IplDestroy();
				}

				thumb.ImageNo = this._imageIndex++;
				thumb.DispDateTime = DateTime.Now;
				thumb.DispText = thumb.DispDateTime.ToString();
				thumb.TextVisible = true;
				thumb.ThumbSelected += new CtrlThumb.ThumbSelectDelegate(SelectedImage);
				// The same 28 pixel margin as in the file-load path keeps all thumbnails the same
				// size.
				int width = flpanelImages.Size.Width - 28;
				thumb.Size = new Size(width, width);
				this.flpanelImages.Controls.Add(thumb);
				flpanelImages.ScrollControlIntoView(thumb);
				SelectedImage(thumb.ImageNo, true);
				log.WriteLog(string.Format("[INF] Event::XrayScanComplete - Add {0}:{1}", thumb.ImageNo, thumb.DispDateTime.ToString()));

				// The scanned image now belongs to the thumbnail; the driver's copy is cleared
				// before any rescan so the next scan starts empty.
				_xray.ClearAll();
				// The sleep runs on the UI thread, so the form does not repaint or take input for
				// this half second before the next step.
				Thread.Sleep(500); //0.5sec
				// ScanMode 2 rescans at once after each image, 1 saves all and exits after the
				// first image, and any other value just waits for the user.
				if (_scanMode == (int)ScanMode.Continuous)
				{
					_xray.ScanDevice();
				} 
				else if (_scanMode == (int)ScanMode.AutoClose)
				{
					// The save handler is called directly with null arguments; it does not read
					// them.
					btnSaveAndExit_Click(null, null);
				}
			}
			UpdateUi();
		}

		/// <summary>
		/// Called with false when an abort begins and with true when it has finished.
		/// </summary>
		public void OnXrayScanAborted(bool bAborted)
		{
			Log log = Program.logging;
			if (this.InvokeRequired)
			{
				log.WriteLog("[DBG] Event::XrayScanAborted - Invoke Event.");
				this.Invoke(new ScanAbortedEvent(OnXrayScanAborted), new object[] { bAborted });
				return;
			}

			// False means the abort has started: the form is disabled with a blinking notice until
			// a later true call closes it.
			if (!bAborted)
			{
				log.WriteLog("[INF] Event:XrayScanAborted - Aborting capture...");
				_msg.CloseMessage();
				_msg.MessageText = "Aborting capture... please wait...\n\nDo not disconnect the device.";
				_msg.MessageTextColor = Color.Red;
				_msg.BlinkingMode = true;
				_msg.ShowMessage();
				// The whole form stays disabled until the true call closes the notice and the
				// form.
				this.Enabled = false;
			}
			else
			{
				_msg.CloseMessage();
				this.Close();
			}
		}

		/// <summary>
		/// Shows the device's status text in the status control; a blinking flag makes that control
		/// blink the text.
		/// </summary>
		public void OnXrayUpdateStatus(string statusText, Color textColor, bool blinking = false, bool bWait = false)
		{
			if (this.InvokeRequired)
			{
				Program.logging.WriteLog("[DBG] Event::XrayUpdateStatus - Invoke Event.");
				this.Invoke(new UpdateStatusEvent(OnXrayUpdateStatus), new object[] { statusText, textColor, blinking, bWait });
				return;
			}
			this.ctlStatus.StatusText = statusText;
			this.ctlStatus.StatusTextColor = textColor;
			this.ctlStatus.BlinkingMode = blinking;
			this.Cursor = bWait ? Cursors.WaitCursor : Cursors.Default;
			// A waiting status disables the whole form so no button can start another device call
			// meanwhile.
			this.Enabled = !bWait;
		}

		public void OnXrayUpdateProgress(int curValue, int maxValue)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new UpdateProgressEvent(OnXrayUpdateProgress), new object[] { curValue, maxValue });
				return;
			}
		}

		protected override void Dispose(Boolean disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the fixed 1004 by 717 layout; Load later changes parts of it, such as hiding two
		/// buttons and clearing the sample patient text, and the constructor replaces its
		/// FixedSingle border.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormXray));
			this.btnScan = new System.Windows.Forms.Button();
			this.btnAutoScan = new System.Windows.Forms.Button();
			this.btnSelectDevice = new System.Windows.Forms.Button();
			this.btnDeviceSetup = new System.Windows.Forms.Button();
			this.picLogo = new System.Windows.Forms.PictureBox();
			this.btnSaveAndExit = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.flpanelImages = new System.Windows.Forms.FlowLayoutPanel();
			this.panelPreview = new System.Windows.Forms.Panel();
			this.lblTitle = new System.Windows.Forms.Label();
			this.panelTitle = new System.Windows.Forms.Panel();
			this.lblPatientInfo = new System.Windows.Forms.Label();
			this.ctlStatus = new GalriTra.Controls.CtrlStatus();
			((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
			this.panelTitle.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnScan
			// 
			this.btnScan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnScan.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnScan.BackgroundImage")));
			this.btnScan.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnScan.Location = new System.Drawing.Point(699, 651);
			this.btnScan.Name = "btnScan";
			this.btnScan.Size = new System.Drawing.Size(70, 60);
			this.btnScan.TabIndex = 3;
			this.btnScan.Text = "Scan";
			this.btnScan.UseVisualStyleBackColor = true;
			this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
			// 
			// btnAutoScan
			// 
			this.btnAutoScan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAutoScan.Location = new System.Drawing.Point(547, 651);
			this.btnAutoScan.Name = "btnAutoScan";
			this.btnAutoScan.Size = new System.Drawing.Size(70, 24);
			this.btnAutoScan.TabIndex = 1;
			this.btnAutoScan.Text = "Cont. Scan";
			this.btnAutoScan.UseVisualStyleBackColor = true;
			this.btnAutoScan.Click += new System.EventHandler(this.btnAutoScan_Click);
			// 
			// btnSelectDevice
			// 
			this.btnSelectDevice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnSelectDevice.Location = new System.Drawing.Point(547, 686);
			this.btnSelectDevice.Name = "btnSelectDevice";
			this.btnSelectDevice.Size = new System.Drawing.Size(70, 25);
			this.btnSelectDevice.TabIndex = 2;
			this.btnSelectDevice.Text = "Select Device";
			this.btnSelectDevice.UseVisualStyleBackColor = true;
			this.btnSelectDevice.Click += new System.EventHandler(this.btnSelectDevice_Click);
			// 
			// btnDeviceSetup
			// 
			this.btnDeviceSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDeviceSetup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDeviceSetup.BackgroundImage")));
			this.btnDeviceSetup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnDeviceSetup.Location = new System.Drawing.Point(623, 651);
			this.btnDeviceSetup.Name = "btnDeviceSetup";
			this.btnDeviceSetup.Size = new System.Drawing.Size(70, 60);
			this.btnDeviceSetup.TabIndex = 4;
			this.btnDeviceSetup.Text = "Setup";
			this.btnDeviceSetup.UseVisualStyleBackColor = true;
			this.btnDeviceSetup.Click += new System.EventHandler(this.btnDeviceSetup_Click);
			// 
			// picLogo
			// 
			this.picLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.picLogo.BackColor = System.Drawing.SystemColors.Window;
			this.picLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.picLogo.Image = ((System.Drawing.Image)(resources.GetObject("picLogo.Image")));
			this.picLogo.Location = new System.Drawing.Point(292, 660);
			this.picLogo.Name = "picLogo";
			this.picLogo.Size = new System.Drawing.Size(220, 51);
			this.picLogo.TabIndex = 5;
			this.picLogo.TabStop = false;
			// 
			// btnSaveAndExit
			// 
			this.btnSaveAndExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSaveAndExit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSaveAndExit.BackgroundImage")));
			this.btnSaveAndExit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnSaveAndExit.Location = new System.Drawing.Point(851, 651);
			this.btnSaveAndExit.Name = "btnSaveAndExit";
			this.btnSaveAndExit.Size = new System.Drawing.Size(70, 60);
			this.btnSaveAndExit.TabIndex = 0;
			this.btnSaveAndExit.Text = "Save && Exit";
			this.btnSaveAndExit.UseVisualStyleBackColor = true;
			this.btnSaveAndExit.Click += new System.EventHandler(this.btnSaveAndExit_Click);
			// 
			// btnExit
			// 
			this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnExit.BackgroundImage")));
			this.btnExit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnExit.Location = new System.Drawing.Point(927, 651);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(70, 60);
			this.btnExit.TabIndex = 1;
			this.btnExit.Text = "Exit";
			this.btnExit.UseVisualStyleBackColor = true;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRemove.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRemove.BackgroundImage")));
			this.btnRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnRemove.Location = new System.Drawing.Point(775, 651);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(70, 60);
			this.btnRemove.TabIndex = 2;
			this.btnRemove.Text = "Remove Image";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// flpanelImages
			// 
			this.flpanelImages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.flpanelImages.BackColor = System.Drawing.SystemColors.Window;
			this.flpanelImages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.flpanelImages.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flpanelImages.Location = new System.Drawing.Point(12, 41);
			this.flpanelImages.Name = "flpanelImages";
			this.flpanelImages.Size = new System.Drawing.Size(274, 670);
			this.flpanelImages.TabIndex = 12;
			// 
			// panelPreview
			// 
			this.panelPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelPreview.BackColor = System.Drawing.SystemColors.Control;
			this.panelPreview.Location = new System.Drawing.Point(292, 70);
			this.panelPreview.Name = "panelPreview";
			this.panelPreview.Size = new System.Drawing.Size(705, 575);
			this.panelPreview.TabIndex = 13;
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(14, 4);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(96, 25);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "LanveZa";
			// 
			// panelTitle
			// 
			this.panelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelTitle.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panelTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelTitle.BackgroundImage")));
			this.panelTitle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.panelTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelTitle.Controls.Add(this.lblPatientInfo);
			this.panelTitle.Controls.Add(this.lblTitle);
			this.panelTitle.Location = new System.Drawing.Point(0, 0);
			this.panelTitle.Name = "panelTitle";
			this.panelTitle.Size = new System.Drawing.Size(1004, 34);
			this.panelTitle.TabIndex = 16;
			// 
			// lblPatientInfo
			// 
			this.lblPatientInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblPatientInfo.BackColor = System.Drawing.Color.Transparent;
			this.lblPatientInfo.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPatientInfo.Location = new System.Drawing.Point(401, 4);
			this.lblPatientInfo.Name = "lblPatientInfo";
			this.lblPatientInfo.Size = new System.Drawing.Size(598, 25);
			this.lblPatientInfo.TabIndex = 1;
			this.lblPatientInfo.Text = "00000000 - nobody (20, F)";
			this.lblPatientInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ctlStatus
			// 
			this.ctlStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ctlStatus.AutoSize = true;
			this.ctlStatus.BackColor = System.Drawing.Color.Transparent;
			this.ctlStatus.BlinkingDelay = 500;
			this.ctlStatus.BlinkingMode = false;
			this.ctlStatus.Location = new System.Drawing.Point(292, 39);
			this.ctlStatus.Name = "ctlStatus";
			this.ctlStatus.Size = new System.Drawing.Size(705, 25);
			this.ctlStatus.StatusBackColor = System.Drawing.Color.Transparent;
			this.ctlStatus.StatusText = "status message...";
			this.ctlStatus.StatusTextColor = System.Drawing.SystemColors.ControlText;
			this.ctlStatus.TabIndex = 17;
			// 
			// FormXray
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(1004, 717);
			this.ControlBox = false;
			this.Controls.Add(this.btnSaveAndExit);
			this.Controls.Add(this.ctlStatus);
			this.Controls.Add(this.panelTitle);
			this.Controls.Add(this.panelPreview);
			this.Controls.Add(this.flpanelImages);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnSelectDevice);
			this.Controls.Add(this.btnDeviceSetup);
			this.Controls.Add(this.picLogo);
			this.Controls.Add(this.btnAutoScan);
			this.Controls.Add(this.btnScan);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormXray";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "LanveZa";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormXray_FormClosing);
			this.Load += new System.EventHandler(this.FormXray_Load);
			this.Shown += new System.EventHandler(this.FormXray_Shown);
			((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
			this.panelTitle.ResumeLayout(false);
			this.panelTitle.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
