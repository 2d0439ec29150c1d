namespace Bralerio.Shared.VisualBasic
{
	/// <summary>
	/// Routines shared by the Bralerio libraries.
	/// </summary>
	internal class CommonLib
	{
		/// <summary>
		/// plays the system sound
		/// </summary>
		internal static void Beep()
		{
			Microsoft.VisualBasic.Interaction.Beep();
		}
	}
}
