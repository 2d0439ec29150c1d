// Stand-in for the Infragistics controls, a commercial suite that no registry here serves. It holds
// only the members that MessageForm uses, built on the plain Windows Forms controls.
namespace Infragistics.Win
{
	/// <summary>
	/// Stand-in for the Infragistics appearance: the look that a control takes from it.
	/// </summary>
	public class Appearance
	{
		public System.Drawing.Color BackColor { get; set; }
	}
}

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Stand-in for the Infragistics button: a plain button.
	/// </summary>
	public class UltraButton : System.Windows.Forms.Button
	{
	}

	/// <summary>
	/// Stand-in for the Infragistics label: a plain label that takes its back colour from its
	/// appearance.
	/// </summary>
	public class UltraLabel : System.Windows.Forms.Label
	{
		public Infragistics.Win.Appearance Appearance
		{
			set { this.BackColor = value.BackColor; }
		}

		public bool UseAppStyling { get; set; }
	}
}
