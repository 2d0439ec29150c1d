namespace Bralerio.Windows.Forms.InfragisticsExtended.Example
{
	/// <summary>
	/// Shows one message box from the command line and prints the button that closed it, e.g.
	/// Example.exe "Save changes?" "" YesNoCancel Question
	/// </summary>
	class Program
	{
		[System.STAThread]
		static void Main(string[] args)
		{
			System.Windows.Forms.MessageBoxButtons buttons = (System.Windows.Forms.MessageBoxButtons)System.Enum.Parse(typeof(System.Windows.Forms.MessageBoxButtons), args[2]);
			System.Windows.Forms.MessageBoxIcon icon = (System.Windows.Forms.MessageBoxIcon)System.Enum.Parse(typeof(System.Windows.Forms.MessageBoxIcon), args[3]);

			System.Console.WriteLine(UltraMessageBox.Show(args[0], args[1], buttons, icon, System.Windows.Forms.MessageBoxDefaultButton.Button1, 0));
		}
	}
}
