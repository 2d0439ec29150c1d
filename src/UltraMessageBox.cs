namespace Bralerio.Windows.Forms.InfragisticsExtended
{
	/// <summary>
	/// Shows a message box built on Infragistics controls, the way
	/// System.Windows.Forms.MessageBox.Show does.
	/// </summary>
	public class UltraMessageBox
	{
		/// <summary>
		/// shows the message box and returns the result of the button that closed it
		/// </summary>
		public static System.Windows.Forms.DialogResult Show(string text, string caption, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon, System.Windows.Forms.MessageBoxDefaultButton defaultButton, System.Windows.Forms.MessageBoxOptions options)
		{
			MessageForm messageForm = new MessageForm();
			messageForm.MessageText = text;
			messageForm.MessageCaption = caption;
			messageForm.MessageButtons = buttons;
			messageForm.MessageIcon = icon;
			messageForm.MessageDefaultButton = defaultButton;
			messageForm.MessageOptions = options;

			messageForm.ShowDialog();
			System.Windows.Forms.DialogResult result = messageForm.MessageResult;
			messageForm.Dispose();
			return result;
		}
	}
}
