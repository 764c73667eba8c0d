/*
 * Checks an update list when the control is built, downloads the offered installer package in the
 * background and launches it. The constructor fetches scannerupdates.xml synchronously from
 * ScannerService.Current.HostBaseUpdateUrl and picks the entry to offer. The single button has two
 * roles: it first runs StartDownload, and once AllDone has set DownloadComplete it runs
 * StartInstallerThenExit. The download chains asynchronous reads: ResponseReceived creates the
 * file and starts the first read, and each OnDataRead writes one block and requests the next.
 * These callbacks share Request, Response, m_fs, dataBuffer and the counters, and send every UI
 * change back through Invoke. Only one download runs at a time, because the button stays disabled
 * until the download ends.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Reflection;
using System.Net;
using System.Xml;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.Cryptography;

namespace MiveTo
{
	public class CheckForUpdatesControl : System.Windows.Forms.UserControl,IScreen
	{
		
		/// <summary>
		/// Size of each read, 65536 bytes (64 KiB); the one buffer of this size is reused for every
		/// block.
		/// </summary>
		private const int DataBlockSize = 1024*64;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button updateButton;
		private System.Windows.Forms.ProgressBar pbProgress;
		private System.Windows.Forms.Label ResultCtrl;

		/// <summary>
		/// updates holds the parsed list. href stays null when no entry qualifies, and the
		/// constructor tests that to report that nothing is available.
		/// </summary>
		private XmlDocument updates = new XmlDocument();
		private string href;
		/// <summary>
		/// Hex digest from the list, compared case-insensitively with the downloaded file. It is
		/// null when the entry has no sha256 attribute, and then no file can match it.
		/// </summary>
		private string sha256;
		private Version version;
 
		/// <summary>
		/// Fixed target of every download, MiveToSetup.cab under My Documents; each new download
		/// overwrites it.
		/// </summary>
		private string downloadPathName;

		#region properties for asynchronous stream download
		private HttpWebRequest Request;
		private HttpWebResponse Response;
		private FileStream m_fs;
		private byte[] dataBuffer;
		/// <summary>
		/// expectedLength is the response's Content-Length cast to int, which is -1 when the server
		/// sends none. totalBytesReceived counts the bytes written so far and is reset by each
		/// StartDownload.
		/// </summary>
		private int expectedLength;
		private int totalBytesReceived;
		/// <summary>
		/// DownloadComplete turns true only in AllDone, and back to false when the hash check
		/// fails. Cancel is set by OnUnload and read by OnDataRead between blocks.
		/// </summary>
		private bool DownloadComplete = false;
		private bool Cancel = false;
		
		#endregion

		/// <summary>
		/// Layout handed to the native ShellExecuteEx as a pointer. The fields must keep this
		/// order, and StartInstallerThenExit sets cbSize to match their count.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private class SHELLEXECUTEEX
		{
			public uint cbSize;
			public uint fMask;
			public IntPtr hwnd;
			public IntPtr lpVerb;
			public IntPtr lpFile;
			public IntPtr lpParameters;
			public IntPtr lpDirectory;
			public int nShow;
			public IntPtr hInstApp;
			public IntPtr lpIDList;
			public IntPtr lpClass;
			public IntPtr hkeyClass;
			public uint dwHotKey;
			public IntPtr hIcon;
			public IntPtr hProcess;
		}
		[DllImport("coredll")]
		private static extern int ShellExecuteEx(SHELLEXECUTEEX ex);

		[DllImport("coredll")]
		private static extern IntPtr LocalAlloc(int flags, int size);

		[DllImport("coredll")]
		private static extern void LocalFree(IntPtr ptr);

		/// <summary>
		/// Any failure in creating the folder or in fetching or parsing the list reaches the outer
		/// catch and shows the 'Unable to check' text. The request is synchronous, so the control
		/// only exists once the list has arrived or failed.
		/// </summary>
		public CheckForUpdatesControl()
		{
			InitializeComponent();

			try
			{
				string updateDir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),"Soltetia\\BELVERIX");
                Directory.CreateDirectory(updateDir);
				downloadPathName = System.IO.Path.Combine(updateDir,"MiveToSetup.cab");

				// The running assembly's version is the baseline for comparison. The button and
				// progress bar stay hidden unless an entry qualifies.
				Version current = Assembly.GetExecutingAssembly().GetName().Version;
				updateButton.Visible = false;
				pbProgress.Visible = false;

				Uri updateUri = new Uri(ScannerService.Current.HostBaseUpdateUrl + "scannerupdates.xml");
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(updateUri);
                
                using(WebResponse wResponse = req.GetResponse() )
                {
                    using (Stream respStream = wResponse.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(respStream))
                        {
                            string xmlFromResponse = reader.ReadToEnd();
                            updates.LoadXml(xmlFromResponse);
                        }
                    }
                }
					
					XmlNodeList updateList = updates.GetElementsByTagName("updateinfo");
					foreach(XmlNode info in updateList)
					{
						foreach(XmlNode node in info.ChildNodes)
						{
							// A child that lacks version, force or href, or has a value that
							// cannot be parsed, throws here and is skipped without affecting the
							// others. Non-element children such as comments have no attributes, so
							// they are skipped the same way.
							try
							{
								version = new Version(node.Attributes["version"].Value);
								bool force = bool.Parse(node.Attributes["force"].Value);
								if(version > current || force) 
								{
									this.href = node.Attributes["href"].Value;
									this.sha256 = node.Attributes["sha256"] == null ? null : node.Attributes["sha256"].Value;
									updateButton.Text = string.Format("Download version {0}",version);
									updateButton.Visible = true;
									ResultCtrl.Text = "Update available!";
								}
							}
							catch (Exception)
							{}
						}
					}
					if(string.IsNullOrEmpty(href))
					{
						ResultCtrl.Text = "No updates available.";
					}
			}
			catch(Exception)
			{
				ResultCtrl.Text = "Unable to check for updates.";
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.updateButton = new System.Windows.Forms.Button();
			this.pbProgress = new System.Windows.Forms.ProgressBar();
			this.ResultCtrl = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// updateButton
			// 
			this.updateButton.Location = new System.Drawing.Point(16, 157);
			this.updateButton.Name = "updateButton";
			this.updateButton.Size = new System.Drawing.Size(209, 20);
			this.updateButton.TabIndex = 1;
			this.updateButton.Text = "Update";
			this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
			// 
			// pbProgress
			// 
			this.pbProgress.Location = new System.Drawing.Point(0, 193);
			this.pbProgress.Name = "pbProgress";
			this.pbProgress.Size = new System.Drawing.Size(240, 20);
			// 
			// ResultCtrl
			// 
			this.ResultCtrl.Location = new System.Drawing.Point(16, 19);
			this.ResultCtrl.Name = "ResultCtrl";
			this.ResultCtrl.Size = new System.Drawing.Size(209, 127);
			// 
			// CheckForUpdatesControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.ResultCtrl);
			this.Controls.Add(this.pbProgress);
			this.Controls.Add(this.updateButton);
			this.Name = "CheckForUpdatesControl";
			this.Size = new System.Drawing.Size(240, 254);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// DownloadComplete decides which role the button plays. An exception from either role,
		/// such as a malformed href or a hash mismatch, is shown as the result text.
		/// </summary>
		private void updateButton_Click(object sender, EventArgs e)
		{
			try
			{
				if(!DownloadComplete)
				{
					StartDownload();
				}
				else
				{
					StartInstallerThenExit();
				}
			}
			catch(Exception ex)
			{
				ResultCtrl.Text = ex.Message;
			}
		}

		private void StartDownload()
		{
			Cancel = false;
			totalBytesReceived = 0;
			// An href that starts with http: or https: is used as it is; any other href is
			// appended to HostBaseUpdateUrl by plain concatenation. BeginGetResponse returns at
			// once and ResponseReceived continues on another thread, which is why the UI switches
			// to the busy state right afterwards.
			Request = (HttpWebRequest)WebRequest.Create(new Uri((href.StartsWith("http:") || href.StartsWith("https:"))?href:ScannerService.Current.HostBaseUpdateUrl + href));
			Request.BeginGetResponse(new AsyncCallback(ResponseReceived), null);
			updateButton.Enabled = false;
			Cursor.Current = Cursors.WaitCursor;
			pbProgress.Visible = true;
			ResultCtrl.Text = "Downloading...";
		}

		/// <summary>
		/// Runs on the callback thread, so it reaches controls only through Invoke. It sizes the
		/// progress bar before creating the file, then starts the first read into dataBuffer. Any
		/// failure here goes to DownloadError on the UI thread.
		/// </summary>
		private void ResponseReceived(IAsyncResult res) 
    
		{
			try 
			{
				Response = (HttpWebResponse)Request.EndGetResponse(res);
                dataBuffer = new byte[DataBlockSize];
                // ContentLength is -1 when the length is unknown, and SetProgressMax turns that
                // into a maximum of 0.
                expectedLength = (int)Response.ContentLength;
				pbProgress.Invoke(new EventHandler(SetProgressMax));
				m_fs = 	new FileStream(downloadPathName,FileMode.Create);
				//Start Copy
				Response.GetResponseStream().
					BeginRead(dataBuffer,0,DataBlockSize,
					new AsyncCallback(OnDataRead),
					this);
			} 
			catch (Exception) 
			{
				this.Invoke(new EventHandler(DownloadError));
			}
		}

		/// <summary>
		/// Each completion writes its block, reports progress, and then either chains the next read
		/// or finishes. A read of 0 bytes marks the end of the stream. With Cancel set, the file is
		/// closed after the current block and Canceled runs instead of AllDone, so DownloadComplete
		/// stays false and the button starts a new download. Example: a 150000-byte file could
		/// arrive as reads of 65536, 65536 and 18928 bytes, then 0.
		/// </summary>
		private void OnDataRead(IAsyncResult res) 
		{
			try 
			{
				int read = Response.GetResponseStream().EndRead(res);
				m_fs.Write(dataBuffer,0,read);
				totalBytesReceived += read;
				pbProgress.Invoke(new EventHandler(UpdateProgressValue));

				if ( (read > 0) && (!Cancel) ) 
				{
					Response.GetResponseStream()
						.BeginRead(dataBuffer,0,DataBlockSize,
						new AsyncCallback(OnDataRead),
						this);
				} 
				else 
				{
					m_fs.Close();
					m_fs = null;
					Response.Close();

					if(!Cancel)
					this.Invoke(new EventHandler(AllDone));
					else
					this.Invoke(new EventHandler(Canceled));

				}
			}
			catch (Exception) 
			{
				this.Invoke(new EventHandler(DownloadError));
			}
		}
		/// <summary>
		/// Clamped to Maximum, so a missing or wrong Content-Length never sets Value out of range;
		/// with Maximum 0 the bar stays at 0.
		/// </summary>
		public void UpdateProgressValue(object sender,EventArgs e)
		{
			pbProgress.Value = Math.Min(totalBytesReceived, pbProgress.Maximum);
			Application.DoEvents();
		}

		public void SetProgressMax(object sender,EventArgs e)
		{
			pbProgress.Maximum = Math.Max(expectedLength, 0);
			Application.DoEvents();
		}

		/// <summary>
		/// The only place DownloadComplete becomes true; from then on the button launches the
		/// installer.
		/// </summary>
		private void AllDone(object sender,EventArgs e)
		{
			DownloadComplete = true;
			Cursor.Current = Cursors.Default;
			updateButton.Enabled = true;
			updateButton.Text = "Install now";
			pbProgress.Visible = false;
			ResultCtrl.Text = "Download completed, press the 'Install now' button to start the installation.\r\nAccept all the defaults in the installation dialogs.\r\nReboot the device after the installation is completed.";
		}

		private void Canceled(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.Default;
			updateButton.Enabled = true;
			pbProgress.Visible=false;
			ResultCtrl.Text = "Download canceled.";
		}
		
		/// <summary>
		/// Closes whatever the failed step had opened. m_fs is null when the failure came before
		/// the file was created or after OnDataRead had closed it. DownloadComplete is left
		/// unchanged.
		/// </summary>
		private void DownloadError(object sender,EventArgs e)
		{
			if(m_fs != null)
			{
				m_fs.Close();
				m_fs = null;
			}
			if(Response != null)
			{
				Response.Close();
			}
			ResultCtrl.Text = "Error downloading.";
			updateButton.Enabled = true;
			pbProgress.Visible = false;
			Cursor.Current = Cursors.Default;
		}


		/// <summary>
		/// Hashes the whole downloaded file with SHA-256 and compares the hex digest, with dashes
		/// removed, against sha256 ignoring case. On a mismatch it puts the button back into
		/// download mode and throws, and updateButton_Click shows the message. On a match it opens
		/// the file through the shell and then exits the application through MainForm.Current.
		/// </summary>
		private void StartInstallerThenExit()
		{
			using(FileStream package = File.OpenRead(downloadPathName))
			{
				if(string.Compare(BitConverter.ToString(SHA256.Create().ComputeHash(package)).Replace("-",""), sha256, true) != 0)
				{
					DownloadComplete = false;
					updateButton.Text = string.Format("Download version {0}",version);
					throw new IOException("The downloaded file does not match the SHA-256 in the update list, press the button to download it again.");
				}
			}
			const uint SEE_MASK_DEFAULT = 0;
			SHELLEXECUTEEX ex = new SHELLEXECUTEEX();
			// 15 fields of 4 bytes each, which is the structure's size when pointers are 4 bytes.
			ex.cbSize = 60;
			ex.dwHotKey = 0;
			ex.fMask = SEE_MASK_DEFAULT; 
			ex.hwnd = IntPtr.Zero;
			ex.hkeyClass = IntPtr.Zero;
			ex.hIcon = IntPtr.Zero;
			ex.hInstApp = IntPtr.Zero;
			ex.hProcess = IntPtr.Zero;
			ex.lpClass = IntPtr.Zero;
			ex.lpDirectory = IntPtr.Zero;
			ex.lpIDList = IntPtr.Zero;
			ex.lpParameters = IntPtr.Zero;
			ex.lpVerb = IntPtr.Zero;
			ex.nShow = 1; // SW_SHOWNORMAL;	
			// The file name lives in native memory from MarshalString and is freed as soon as
			// ShellExecuteEx returns.
			ex.lpFile = MarshalString(downloadPathName);
			ShellExecuteEx(ex);
			LocalFree(ex.lpFile);

			MainForm.Current.ExitApp();
		}

		/// <summary>
		/// Copies str into a zero-filled native block as UTF-16 text followed by a null terminator:
		/// Length*2 bytes of text plus 2 bytes left at zero. Example: "ab" gets a 6-byte block with
		/// 4 bytes copied. The caller owns the block and must release it with LocalFree.
		/// </summary>
		private IntPtr MarshalString(string str)
		{
			const int LMEM_FIXED = 0x0000;
			const int LMEM_ZEROINIT = 0x0040;
			IntPtr ptr = LocalAlloc(LMEM_FIXED+LMEM_ZEROINIT, str.Length*2+2);

			System.Runtime.InteropServices.Marshal.Copy(System.Text.Encoding.Unicode.GetBytes(str),0,ptr,str.Length*2);
			return ptr;
		}

		#region IScreen Members

		public void OnLoad()
		{
		}

		/// <summary>
		/// While a download runs (button disabled), this holds up the screen change. It sets Cancel
		/// and pumps messages until Canceled, AllDone or DownloadError re-enables the button, which
		/// each of them does through Invoke on this thread.
		/// </summary>
		public void OnUnload()
		{
			while(!updateButton.Enabled)
			{
				Cancel = true;
				Application.DoEvents();
			}
		}

		#endregion IScreen Members
	}
}
