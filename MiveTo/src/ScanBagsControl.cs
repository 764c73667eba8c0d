/*
 * Shows a bag-scanning screen: a tag number arrives from the barcode reader or is typed and ended
 * with Enter, and ProcessTag sends it to ScannerService.Current and shows the result as text, an
 * image, a background colour and a fault sound. ProcessTag may ask the user to confirm through
 * ConfirmScanDialog and then calls the service again with the second-call flag set. A typed value
 * that no tag matches can instead pick a load location by its ULDNr. ClearResultTimer hides each
 * result after four seconds; OnLoad must hook its Tick handler before any scan, and OnUnload
 * unhooks it, disposes it and sets it to null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using MiveTo.PlatformInterface;

namespace MiveTo
{
	public class ScanBagsControl : UserControl,IBarcodeHandler,IScreen
	{
		private IContainer components;
        private TextBox TagNrCtrl;
		private Label label1;
		private Label label2;
		private Label BagsLoadedLabel;
		private Label ResultCtrl;
		private Label label3;
		private Label BagsLoadedOnLocation;
		private ListBox LastLoadedListCtrl;
		private Label label4;
		private PictureBox ResultImage;
		private TextBox LocationHeader;
        /// <summary>
        /// Hides the last scan result; ProcessTag starts it after every scan and its Tick handler
        /// stops it again.
        /// </summary>
        private Timer ClearResultTimer = new Timer();

		public ScanBagsControl()
		{
            SysLog.Write("ScanBagsControl()");
			InitializeComponent();
		  
            // With no current load location the header shows the free-loading text; otherwise it
            // shows the location's ToString.
            LocationHeader.Text = ScannerService.Current.CurrentLoadLocation == null ? 
                Properties.Resources.strFreeLoading : ScannerService.Current.CurrentLoadLocation.ToString();
			
            // Without the delegate the new value will change, but the old value will 
		    // stick about until the CommitChanges is done.
		    Binding binding1 = new Binding("Text", ScannerService.Current, "");
		    // The empty data member binds the whole ScannerService object, so the Format handler
		    // gets the service itself and can read several of its properties.
		    binding1.Format += new ConvertEventHandler(BagsLoadedOnLocationBinding_Format);
		    this.BagsLoadedOnLocation.DataBindings.Add(binding1);

            Binding binding2 = new Binding("Text", ScannerService.Current, "BagsLoaded");
            // Adds the overall total to the bag count; e.g. BagsLoaded 5 and BagsTotal 12 show as
            // "5/12".
            binding2.Format += new ConvertEventHandler(BagsLoadedBinding_Format);
            this.BagsLoadedLabel.DataBindings.Add(binding2);

            // Starts with an empty result line, so nothing shows until the first scan.
            this.ResultCtrl.Text = "";
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the components container only if it was created.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ScanBagsControl));
			this.TagNrCtrl = new TextBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.BagsLoadedLabel = new Label();
			this.ResultCtrl = new Label();
			this.label3 = new Label();
			this.BagsLoadedOnLocation = new Label();
			this.LastLoadedListCtrl = new ListBox();
			this.label4 = new Label();
			this.ResultImage = new PictureBox();
			this.LocationHeader = new TextBox();
			this.SuspendLayout();
			// 
			// TagNrCtrl
			// 
			resources.ApplyResources(this.TagNrCtrl, "TagNrCtrl");
			this.TagNrCtrl.Name = "TagNrCtrl";
			this.TagNrCtrl.KeyDown += new KeyEventHandler(this.TagNrCtrl_KeyDown);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// BagsLoadedLabel
			// 
			resources.ApplyResources(this.BagsLoadedLabel, "BagsLoadedLabel");
			this.BagsLoadedLabel.Name = "BagsLoadedLabel";
			// 
			// ResultCtrl
			// 
			resources.ApplyResources(this.ResultCtrl, "ResultCtrl");
			this.ResultCtrl.ForeColor = Color.Black;
			this.ResultCtrl.Name = "ResultCtrl";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// BagsLoadedOnLocation
			// 
			resources.ApplyResources(this.BagsLoadedOnLocation, "BagsLoadedOnLocation");
			this.BagsLoadedOnLocation.Name = "BagsLoadedOnLocation";
			// 
			// LastLoadedListCtrl
			// 
			resources.ApplyResources(this.LastLoadedListCtrl, "LastLoadedListCtrl");
			this.LastLoadedListCtrl.Name = "LastLoadedListCtrl";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// ResultImage
			// 
			resources.ApplyResources(this.ResultImage, "ResultImage");
			this.ResultImage.Name = "ResultImage";
			// 
			// LocationHeader
			// 
			resources.ApplyResources(this.LocationHeader, "LocationHeader");
			this.LocationHeader.BackColor = Color.White;
			this.LocationHeader.BorderStyle = BorderStyle.None;
			this.LocationHeader.Name = "LocationHeader";
			this.LocationHeader.ReadOnly = true;
			// 
			// ScanBagsControl
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.BackColor = SystemColors.Window;
			this.Controls.Add(this.LocationHeader);
			this.Controls.Add(this.ResultImage);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.LastLoadedListCtrl);
			this.Controls.Add(this.BagsLoadedOnLocation);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.ResultCtrl);
			this.Controls.Add(this.BagsLoadedLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.TagNrCtrl);
			this.Controls.Add(this.label1);
			this.Name = "ScanBagsControl";
			this.ResumeLayout(false);
		}

        void BagsLoadedBinding_Format(object sender, ConvertEventArgs e)
        {
            // Changes only conversions to string; for any other target type the value passes
            // through unchanged.
            if (e.DesiredType == typeof(string))
            {
                e.Value = string.Format("{0}/{1}", e.Value, ScannerService.Current.BagsTotal);
            }
        }

        void ClearResultTimer_Tick(object sender, EventArgs e)
        {
            // Any exception while resetting the display is swallowed, so a timer tick never raises
            // an error.
            try
            {
                ResultImage.Visible = false;
                this.ResultCtrl.Text = "";
                this.BackColor = Color.White;
                // Stops the timer, so the display is cleared once per scan rather than on every
                // interval.
                ClearResultTimer.Enabled = false;                
            }
            catch (Exception)
            {
                ;
            }
        }
        
        /// <summary>
        /// Convert to with maxcount or without, depending on available data
        /// </summary>
        void BagsLoadedOnLocationBinding_Format(object sender, ConvertEventArgs e)
        {
			// Runs only for the whole-service binding. It shows the count against the location's
			// limit when there is one, e.g. 3 bags with MaxCount 10 gives "3/10", and just "3"
			// under free loading or when there is no limit.
			if (e.Value is ScannerService && e.DesiredType == typeof(string))
            {
				int bagsLoaded = ((ScannerService) e.Value).BagsLoadedInCurrentLocation;

				if ( (((ScannerService) e.Value).CurrentLoadLocation != null) &&
                     (((ScannerService) e.Value).CurrentLoadLocation.MaxCount.HasValue) )
				{
					e.Value = string.Format("{0}/{1}",bagsLoaded,((ScannerService) e.Value).CurrentLoadLocation.MaxCount.Value);
				}
				else
				{
					e.Value = bagsLoaded.ToString();
				}
            }
        }

		private void TagNrCtrl_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter ends a typed tag number. Any other key clears the previous result at once, so
			// it does not stay on screen while a new number is typed.
			if ( e.KeyCode == Keys.Enter )
			{
				ProcessTag();
			}
            else // EA must clear it 
            {
                ResultImage.Visible = false;
                this.ResultCtrl.Text = "";
                this.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Calls the service in a loop. A confirm result asks the user, and on OK the loop calls
        /// again with secondCall set to true. Every path leaves the loop on a final result, and the
        /// finally block starts the four-second clear timer.
        /// </summary>
        private void ProcessTag()
        {
            bool secondCall = false;
            try
            {
                Sound snd;
            
                ScannerService.ProcessTageResultEnum result;
                do
                {
                    result = ScannerService.Current.ProcessTag(TagNrCtrl.Text,secondCall);
					SysLog.Write(string.Format("ProcessTag({0},{1}) result:{2}", TagNrCtrl.Text, secondCall,result));
                    
                    // Success results show their text, formatted with the tag number, on green,
                    // add the tag at the top of the recent list, and empty the input for the next
                    // scan.
                    if (result == ScannerService.ProcessTageResultEnum.OkToLoad ||
                        result == ScannerService.ProcessTageResultEnum.OkMovedLocation ||
                        result == ScannerService.ProcessTageResultEnum.OkToUnload)
                    {
                        this.ResultCtrl.Text =
                            string.Format(Constants.ScanResultTexts[(int)result], TagNrCtrl.Text);
                        this.ResultCtrl.ForeColor = Color.Black;
                        this.BackColor = Color.Green;
                        ResultImage.Image = Properties.Resources.Yes_v3;
						ResultImage.Visible = true;
                        LastLoadedListCtrl.Items.Insert(0, TagNrCtrl.Text);
                        TagNrCtrl.Text = "";
                    }
                    else if (result == ScannerService.ProcessTageResultEnum.ConfirmMoveLocation
                        || result == ScannerService.ProcessTageResultEnum.ConfirmMoveUnloadLocation)
                    {
                        snd = new Sound(Assembly.GetExecutingAssembly().GetManifestResourceStream("MiveTo.FAULT.WAV"));
                        snd.Play();

                        // Ask the user to confirm move
                        if (ConfirmScanDialog.ShowDialog(Constants.ScanResultTexts[(int)result])
                            == DialogResult.OK)
                        {
                            // Do confirmed move
                            secondCall = true;
                            
                        }
                        else
                        {
                            result = ScannerService.ProcessTageResultEnum.BagAlreadyLoaded;
                        }
                    }
                    else
                    {
                        // A declined security check becomes TagNotAllowed and falls through to the
                        // red error display below.
                        if (result == ScannerService.ProcessTageResultEnum.ConfirmSecurityCheck)
                        {
                            snd = new Sound(Assembly.GetExecutingAssembly().GetManifestResourceStream("MiveTo.FAULT.WAV"));
                            snd.Play();

                            // Ask the user to confirm the security check
                            if (ConfirmScanDialog.ShowDialog(Constants.ScanResultTexts[(int)result])
                                == DialogResult.OK)
                            {
                                // Process again with the confirmation
                                secondCall = true;
                                // continue jumps to the loop condition, which still sees
                                // ConfirmSecurityCheck and so calls the service again.
                                continue;
                            }
                            result = ScannerService.ProcessTageResultEnum.TagNotAllowed;
                        }
                        // Is it a locationnr/ulrnr
                        else if ((TagNrCtrl.Text.Length > 2) &&
                            (result == ScannerService.ProcessTageResultEnum.TagNotFound
                             || result == ScannerService.ProcessTageResultEnum.InvalidTagNumber))
                        {
                            foreach (var tblLocation in ScannerService.Current.Locations)
                            {
                                if ((tblLocation != null) &&
                                    (!string.IsNullOrEmpty(tblLocation.ULDNr)) &&
                                    (tblLocation.ULDNr.Equals(TagNrCtrl.Text, StringComparison.InvariantCultureIgnoreCase)))
                                {
                                    // A matching ULDNr makes that location the current one and
                                    // updates the header. The early return skips the error
                                    // display, but the finally block still starts the clear timer.
                                    ScannerService.Current.CurrentLoadLocation = tblLocation;
                                    LocationHeader.Text = ScannerService.Current.CurrentLoadLocation == null
                                                                    ? Properties.Resources.strFreeLoading
                                                                    : ScannerService.Current.CurrentLoadLocation.ToString();
                                    ResultCtrl.ForeColor = Color.Black;
                                    BackColor = Color.White;
                                    ResultImage.Image = Properties.Resources.Yes_v3;
                                    ResultImage.Visible = true;
                                    this.ResultCtrl.Text = Properties.Resources.strNewLoadLocationSelected;
                                    return;
                                }
                            }
                        }
                        
                        // Any other result shows its text from Constants.ScanResultTexts, indexed
                        // by the enum's numeric value, in white on red with the stop image and the
                        // fault sound.
                        ResultImage.Image = Properties.Resources.Stop_v2;
                        this.ResultCtrl.Text = Constants.ScanResultTexts[(int) result];
                        this.ResultCtrl.ForeColor = Color.White;
                        this.BackColor = Color.Red;

                        snd = new Sound(Assembly.GetExecutingAssembly().GetManifestResourceStream("MiveTo.FAULT.WAV"));
                        snd.Play();
                        ResultImage.Visible = true;
                    }
                } while (result == ScannerService.ProcessTageResultEnum.ConfirmMoveLocation
                    || result == ScannerService.ProcessTageResultEnum.ConfirmMoveUnloadLocation
                    || result == ScannerService.ProcessTageResultEnum.ConfirmSecurityCheck);
            }
            catch (ObjectDisposedException)
            {
                // A disposed object is treated as fatal: the user is told and the application is
                // restarted.
                SysLog.Write("ProcessTag: Fatal error ObjectDisposedException");
                Sound snd = new Sound(Assembly.GetExecutingAssembly().GetManifestResourceStream("MiveTo.FAULT.WAV"));
                snd.Play();
                ConfirmScanDialog.ShowDialog(MiveTo.Properties.Resources.strFatalApplicationError, 
                    MessageBoxButtons.OK, Color.DarkOrange, Color.White);
                RestartApplication.Restart();                
            }
            catch (Exception ex)
            {
                // Other exceptions are logged and shown like a failed scan, with the exception
                // type and message on red.
                SysLog.Write(string.Format("ProcessTag({0},{1}) exception:{2} {3}", TagNrCtrl.Text, secondCall, ex.GetType(), ex.Message));

                ResultImage.Image = Properties.Resources.Stop_v2;
                this.ResultCtrl.Text = string.Format("Exception:{0} {1}", ex.GetType(), ex.Message);
                this.ResultCtrl.ForeColor = Color.White;
                this.BackColor = Color.Red;
                Sound snd = new Sound(Assembly.GetExecutingAssembly().GetManifestResourceStream("MiveTo.FAULT.WAV"));
                snd.Play();
                ResultImage.Visible = true;
            }
            finally
            {
                // Runs after every path, including the location-select return and both catch
                // blocks.
                ClearResultTimer.Interval = 4000;
                ClearResultTimer.Enabled = true;
            }
		}

		#region IBarcodeHandler Members

		public void BarcodeRead(object sender,BarcodeReadEventArgs bre)
		{
			try
			{
				// Copies the scanned data into the input box, so ProcessTag reads the same text
				// for a scanned tag as for a typed one.
				TagNrCtrl.Text = bre.strDataBuffer;
				ProcessTag();
			}
			catch (Exception ex)
			{
                // Shows any exception that escapes ProcessTag's own handling in a dialog instead
                // of letting it reach the caller.
                ConfirmScanDialog.ShowDialog(ex.Message, MessageBoxButtons.OK);
			}
		}

		#endregion IBarcodeHandler Members

		#region IScreen Members

		public void OnLoad()
		{
            SysLog.Write("ScanBagsControl - loaded");

			// Keeps the timer stopped until the first scan; OnLoad must run before a scan so that
			// its Tick handler is attached.
			ClearResultTimer.Interval = 4000;
            ClearResultTimer.Enabled = false;
            ClearResultTimer.Tick += new EventHandler(ClearResultTimer_Tick);
		}

		public void OnUnload()
		{
			ClearResultTimer.Enabled = false;
            ClearResultTimer.Tick -=new EventHandler(ClearResultTimer_Tick);
			// After disposal the field is null, so the screen must not take another scan once
			// OnUnload has run.
			ClearResultTimer.Dispose();
			ClearResultTimer = null;
            SysLog.Write("ScanBagsControl - unloaded");
		}

		#endregion IScreen Members
	}
}
