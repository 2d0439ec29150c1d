namespace Bralerio.Windows.Forms.InfragisticsExtended
{
	/// <summary>
	/// A message box built on Infragistics controls. The caller sets the write-only properties
	/// before showing it and reads MessageResult afterwards. All layout is applied in the Load
	/// event.
	/// </summary>
	internal class MessageForm : System.Windows.Forms.Form
	{
		const string BUTTON_TEXT_OK = "&OK";
		const string BUTTON_TEXT_CANCEL = "&Cancel";
		const string BUTTON_TEXT_YES = "&Yes";
		const string BUTTON_TEXT_NO = "&No";
		const string BUTTON_TEXT_RETRY = "&Retry";
		const string BUTTON_TEXT_ABORT = "&Abort";
		const string BUTTON_TEXT_IGNORE = "&Ignore";

		Infragistics.Win.Misc.UltraButton focusButton;

		//these variables hold the text for the message box to be presented
		string messageText;
		string messageCaption;
		System.Windows.Forms.MessageBoxButtons messageButtons;
		System.Windows.Forms.MessageBoxDefaultButton messageDefaultButton;
		/// <summary>
		/// Starts as None and is given a per-layout default in SetMessageButtonFormat. A button
		/// click then overwrites it.
		/// </summary>
		System.Windows.Forms.DialogResult messageDialogResult;
		System.Windows.Forms.MessageBoxIcon messageIcon;
		System.Windows.Forms.MessageBoxOptions messageOptions;

		private Infragistics.Win.Misc.UltraButton Button3;
		private Infragistics.Win.Misc.UltraButton Button2;
		private Infragistics.Win.Misc.UltraButton Button1;
		private Infragistics.Win.Misc.UltraLabel lblMessage;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.Panel pnlIcon;
		private System.Windows.Forms.Panel pnlMessage;
		private System.Windows.Forms.ImageList imgListIcon;
		private System.Windows.Forms.PictureBox picIcon;
		private System.ComponentModel.IContainer components;


		internal MessageForm()
		{
			//ctr
			InitializeComponent();

			messageText = "";
			messageCaption = "";
			messageButtons = System.Windows.Forms.MessageBoxButtons.OK;
			messageDefaultButton = System.Windows.Forms.MessageBoxDefaultButton.Button1;
			messageDialogResult = System.Windows.Forms.DialogResult.None;
			messageIcon = System.Windows.Forms.MessageBoxIcon.None;
			messageOptions = System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly;

			//create the button click event handlers
			this.Button1.Click += new System.EventHandler(this.Button_Click);
			this.Button2.Click += new System.EventHandler(this.Button_Click);
			this.Button3.Click += new System.EventHandler(this.Button_Click);

			//create a key down event handler to get key presses manually
			this.KeyPreview = true;
			// KeyPreview lets the form see Escape before the focused button does.
			this.KeyDown +=	new System.Windows.Forms.KeyEventHandler(this.MessageForm_KeyDown);
		}


		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(this.components != null)
				{
					this.components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Properties
		internal string MessageText 
		{
			set { this.messageText = value; }
		}

		internal string MessageCaption 
		{
			set { this.messageCaption = value; }
		}

		internal System.Windows.Forms.MessageBoxButtons MessageButtons 
		{
			set { this.messageButtons = value; }
		}

		internal System.Windows.Forms.MessageBoxDefaultButton MessageDefaultButton 
		{
			set { this.messageDefaultButton = value; }
		}

		internal System.Windows.Forms.MessageBoxIcon MessageIcon 
		{
			set { this.messageIcon = value; }
		}

		internal System.Windows.Forms.MessageBoxOptions MessageOptions 
		{
			set { this.messageOptions = value; }
		}

		internal System.Windows.Forms.DialogResult MessageResult 
		{
			get { return this.messageDialogResult; }
		}
		#endregion


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Bralerio.Windows.Forms.InfragisticsExtended.MessageForm));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.Button3 = new Infragistics.Win.Misc.UltraButton();
			this.Button2 = new Infragistics.Win.Misc.UltraButton();
			this.Button1 = new Infragistics.Win.Misc.UltraButton();
			this.pnlIcon = new System.Windows.Forms.Panel();
			this.picIcon = new System.Windows.Forms.PictureBox();
			this.imgListIcon = new System.Windows.Forms.ImageList(this.components);
			this.pnlMessage = new System.Windows.Forms.Panel();
			this.lblMessage = new Infragistics.Win.Misc.UltraLabel();
			this.pnlButtons.SuspendLayout();
			this.pnlIcon.SuspendLayout();
			this.pnlMessage.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlButtons
			// 
			this.pnlButtons.BackColor = System.Drawing.Color.Transparent;
			this.pnlButtons.Controls.Add(this.Button3);
			this.pnlButtons.Controls.Add(this.Button2);
			this.pnlButtons.Controls.Add(this.Button1);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 48);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(514, 35);
			this.pnlButtons.TabIndex = 8;
			// 
			// Button3
			// 
			this.Button3.Location = new System.Drawing.Point(315, 1);
			this.Button3.Name = "Button3";
			this.Button3.Size = new System.Drawing.Size(87, 24);
			this.Button3.TabIndex = 9;
			this.Button3.Text = MessageForm.BUTTON_TEXT_CANCEL; // "&Cancel";
			// 
			// Button2
			// 
			this.Button2.Location = new System.Drawing.Point(221, 1);
			this.Button2.Name = "Button2";
			this.Button2.Size = new System.Drawing.Size(86, 24);
			this.Button2.TabIndex = 8;
			this.Button2.Text = MessageForm.BUTTON_TEXT_NO; // "&No";
			// 
			// Button1
			// 
			this.Button1.Location = new System.Drawing.Point(127, 1);
			this.Button1.Name = "Button1";
			this.Button1.Size = new System.Drawing.Size(86, 24);
			this.Button1.TabIndex = 7;
			this.Button1.Text = MessageForm.BUTTON_TEXT_YES; // "&Yes";
			// 
			// pnlIcon
			// 
			this.pnlIcon.Controls.Add(this.picIcon);
			this.pnlIcon.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlIcon.Location = new System.Drawing.Point(0, 0);
			this.pnlIcon.Name = "pnlIcon";
			this.pnlIcon.Size = new System.Drawing.Size(56, 48);
			this.pnlIcon.TabIndex = 9;
			// 
			// picIcon
			// 
			this.picIcon.Location = new System.Drawing.Point(13, 8);
			this.picIcon.Name = "picIcon";
			this.picIcon.Size = new System.Drawing.Size(37, 35);
			this.picIcon.TabIndex = 0;
			this.picIcon.TabStop = false;
			// 
			// imgListIcon
			// 
			this.imgListIcon.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imgListIcon.ImageSize = new System.Drawing.Size(35, 35);
			this.imgListIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListIcon.ImageStream")));
			this.imgListIcon.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// pnlMessage
			// 
			this.pnlMessage.Controls.Add(this.lblMessage);
			this.pnlMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMessage.Location = new System.Drawing.Point(56, 0);
			this.pnlMessage.Name = "pnlMessage";
			this.pnlMessage.Size = new System.Drawing.Size(458, 48);
			this.pnlMessage.TabIndex = 10;
			// 
			// lblMessage
			// 
			appearance1.BackColor = System.Drawing.Color.Transparent;
			this.lblMessage.Appearance = appearance1;
			this.lblMessage.Location = new System.Drawing.Point(13, 16);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(420, 18);
			this.lblMessage.TabIndex = 8;
			this.lblMessage.UseAppStyling = false;
			// 
			// MessageForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(514, 83);
			this.Controls.Add(this.pnlMessage);
			this.Controls.Add(this.pnlIcon);
			this.Controls.Add(this.pnlButtons);
			this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MessageForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.MessageForm_Load);
			this.pnlButtons.ResumeLayout(false);
			this.pnlIcon.ResumeLayout(false);
			this.pnlMessage.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// formats the message box based on the values passed to it.
		/// this needs to happen in the load event of this form because everything
		/// is initialized in the message box form's InitializeComponent method.
		/// to do this formatting in the method that creates an instance of this
		/// form (UltraMessageBox) means that we have to move all the initialization
		/// code found in InitializeComponent to that method as well.
		/// </summary>
		void MessageForm_Load(object sender, System.EventArgs e)
		{
			//format the button layout
			FormatMessageBox();
		}

		#region Support Routines
		/// <summary>
		/// main routine that formats the message box from the
		/// incoming parameters
		/// </summary>
		private void FormatMessageBox()
		{
			//set the button states and their text
			SetMessageButtonFormat();

			//set the form's caption
			this.Text = this.messageCaption;

			// A blank or whitespace-only caption falls back to the "AppName" application setting.
			if(this.Text.Trim().Length == 0) 
			{
				//get the app name from the config file
				System.Configuration.AppSettingsReader appSettingsReader = null;
				object appName = null;
				try 
				{
					appSettingsReader = new System.Configuration.AppSettingsReader();
					// AppSettingsReader.GetValue throws when the key is missing or the config
					// cannot be read. The catch below handles that by leaving the caption blank.
					appName = appSettingsReader.GetValue("AppName", typeof(string));

					//place the application name in the caption if it's available
					if(appName != null) 
					{
						this.Text = appName.ToString();
					}
				}
				catch(System.Exception)
				{
					//ignore the error and do not put the app name in the caption
				}
			}

			//set the text and form properties
			SetMessageTextFormSize();
            // The size is adjusted before the text is assigned, so the label already has its final
            // height when the text appears.
            this.lblMessage.Text = this.messageText;

			//set the icon type for the message
			SetMessageIconFormat();

			//give the focus to the correct button
			this.focusButton.Select();

			//play the system sound
			Bralerio.Shared.VisualBasic.CommonLib.Beep();
		}


		/// <summary>
		/// set the icon type of the message
		/// </summary>
		private void SetMessageIconFormat()
		{
			// MessageBoxIcon.Information, Warning, Error and Stop share values with Asterisk,
			// Exclamation and Hand, so they land in these cases too. The image indexes depend on
			// the order of the images stored in the resource stream.
			switch(this.messageIcon) 
			{
				case System.Windows.Forms.MessageBoxIcon.None:
					pnlIcon.Visible = false;
					break;
				
				case System.Windows.Forms.MessageBoxIcon.Asterisk:
					this.picIcon.Image = imgListIcon.Images[0];
					break;

				case System.Windows.Forms.MessageBoxIcon.Question:
					this.picIcon.Image = imgListIcon.Images[1];
					break;

				case System.Windows.Forms.MessageBoxIcon.Exclamation:
					this.picIcon.Image = imgListIcon.Images[2];
					break;

				case System.Windows.Forms.MessageBoxIcon.Hand:
					this.picIcon.Image = imgListIcon.Images[3];
					break;

			}//end switch

			if(this.messageIcon == System.Windows.Forms.MessageBoxIcon.None)
				pnlIcon.Visible = false;
		}


		/// <summary>
		/// set the button types, their location, and their text
		/// </summary>
		private void SetMessageButtonFormat()
		{
			//default
			byte numButtons = 2;
			// Two buttons focused on Button2 is the starting layout, and each case below overrides
			// it as needed. In AbortRetryIgnore nothing overrides the focus, so Retry gets it.
			focusButton = this.Button2;

			switch(this.messageButtons) 
			{
				case System.Windows.Forms.MessageBoxButtons.OK:
					this.Button1.Text = MessageForm.BUTTON_TEXT_OK; // "&OK";
					focusButton = this.Button1;
					numButtons = 1;
					break;

				case System.Windows.Forms.MessageBoxButtons.OKCancel:
					this.Button1.Text = MessageForm.BUTTON_TEXT_OK; // "&OK";
					this.Button2.Text = MessageForm.BUTTON_TEXT_CANCEL; // "&Cancel";
					// This preset is what MessageResult reports when the box is closed without a
					// button click, for example with Escape or the title bar close box.
					this.messageDialogResult = System.Windows.Forms.DialogResult.Cancel;
					break;

				case System.Windows.Forms.MessageBoxButtons.YesNo:
					this.Button1.Text = MessageForm.BUTTON_TEXT_YES; // "&Yes";
					this.Button2.Text = MessageForm.BUTTON_TEXT_NO; // "&No";
					this.messageDialogResult = System.Windows.Forms.DialogResult.No;
					break;

				case System.Windows.Forms.MessageBoxButtons.RetryCancel:
					this.Button1.Text = MessageForm.BUTTON_TEXT_RETRY; // "&Retry";
					this.focusButton = this.Button1;
					this.Button2.Text = MessageForm.BUTTON_TEXT_CANCEL; // "&Cancel";
					this.messageDialogResult = System.Windows.Forms.DialogResult.Cancel;
					break;

				case System.Windows.Forms.MessageBoxButtons.YesNoCancel:
					this.Button1.Text = MessageForm.BUTTON_TEXT_YES; // "&Yes";
					this.Button2.Text = MessageForm.BUTTON_TEXT_NO; // "&No";
					this.Button3.Text = MessageForm.BUTTON_TEXT_CANCEL; // "&Cancel";
					this.focusButton = this.Button3;
					numButtons = 3;
					this.messageDialogResult = System.Windows.Forms.DialogResult.Cancel;
					break;

				case System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore:
					this.Button1.Text = MessageForm.BUTTON_TEXT_ABORT; // "&Abort";
					this.Button2.Text = MessageForm.BUTTON_TEXT_RETRY; // "&Retry";
					this.Button3.Text = MessageForm.BUTTON_TEXT_IGNORE; // "&Ignore";
					numButtons = 3;
					this.messageDialogResult = System.Windows.Forms.DialogResult.Retry;
					break;

			}//end switch

			// Must run after the captions are set. With one or two buttons it hides the unused
			// ones and moves the rest toward the middle.
			this.SetButtonStateLocation(numButtons);
		}


		/// <summary>
		/// set the text and add to the size of the form if need be
		/// </summary>
		private void SetMessageTextFormSize()
		{
			//assign text of label + '\n's entered
			// Splitting on '\n' alone means "\r\n" line breaks also count once per line. A null
			// message text throws here, so callers pass at least an empty string.
			string[] arrLines = this.messageText.Split('\n');
			int length = arrLines.Length;

			//format the size of the message
			if(length > 1) 
			{
				//subtract 1 because we already included the height of the first line
				length = (length - 1) * 13;

				//increase the label height based on the amount of returns in the label caption
				this.lblMessage.Height = this.lblMessage.Height + length;
			
				//increase the height of the form based on the amount of returns in the label
				this.Height += length;			
			}
		}


		/// <summary>
		/// set the state and location of the buttons
		/// </summary>
		/// <param name="buttons"></param>
		private void SetButtonStateLocation(byte buttons)
		{
			switch(buttons) 
			{
				case 1:  //ok

                    this.Button2.Visible = false;
					this.Button3.Visible = false;
					// A single button takes Button2's position, which sits in the middle of the
					// three slots.
					this.Button1.Location = this.Button2.Location;
					break;

				case 2:  // ok cancel

                    this.Button3.Visible = false;
					// These two positions centre the pair in the 514-pixel-wide button panel.
					this.Button1.Location = new System.Drawing.Point(167, 1);
					this.Button2.Location = new System.Drawing.Point(261, 1);
					break;

				case 3:  // ok cancel ignore

					break;
			}
		}
		#endregion
		#region Events
		/// <summary>
		/// control event for each button click
		/// </summary>
		void Button_Click(object sender, System.EventArgs e)
		{
			Infragistics.Win.Misc.UltraButton button = (Infragistics.Win.Misc.UltraButton)sender;
			// The pressed button is identified by its caption. Every caption set in
			// SetMessageButtonFormat must match one of these constants exactly, including the '&'
			// mnemonic, or the result stays at its preset value.
			switch(button.Text) 
			{
				case MessageForm.BUTTON_TEXT_OK: // "&OK":
					this.messageDialogResult = System.Windows.Forms.DialogResult.OK;
					break;
				
				case MessageForm.BUTTON_TEXT_CANCEL: // "&Cancel":
					this.messageDialogResult = System.Windows.Forms.DialogResult.Cancel;
					break;

				case MessageForm.BUTTON_TEXT_YES: // "&Yes":
					this.messageDialogResult = System.Windows.Forms.DialogResult.Yes;
					break;

				case MessageForm.BUTTON_TEXT_NO: // "&No":
					this.messageDialogResult = System.Windows.Forms.DialogResult.No;
					break;

				case MessageForm.BUTTON_TEXT_ABORT: // "&Abort":
					this.messageDialogResult = System.Windows.Forms.DialogResult.Abort;
					break;

				case MessageForm.BUTTON_TEXT_RETRY: // "&Retry":
					this.messageDialogResult = System.Windows.Forms.DialogResult.Retry;
					break;

				case MessageForm.BUTTON_TEXT_IGNORE: // "&Ignore":
					this.messageDialogResult = System.Windows.Forms.DialogResult.Ignore;
					break;

			}

            //close the message box
			Close();
		}

		/// <summary>
		/// control the key down events for this form
		/// </summary>
		void MessageForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.Escape) 
			{
				// Closing here leaves messageDialogResult at the preset chosen in
				// SetMessageButtonFormat, or at None for the OK-only box.
				e.Handled = true;
				Close();
			}
		}
		#endregion

	}
}
