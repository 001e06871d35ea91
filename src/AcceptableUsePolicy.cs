/*
 * Shows a fixed-size policy text with Accept and Decline buttons. Because each button carries a
 * DialogResult, a modal ShowDialog call ends as soon as either is pressed, and the caller reads OK
 * or Cancel from the result.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Invelos.DVDProfilerPlugin;

namespace Cyretix.CSVExport
{
	#region Acceptable Use Policy

	/// <summary>
	/// Acceptable use policy dialog: accept gives DialogResult.OK, decline DialogResult.Cancel
	/// </summary>
	[ComVisibleAttribute(false)]
	internal class AcceptableUsePolicy : Form
	{
		/// <summary>
		/// Policy text for the exported data
		/// </summary>
		private const string PolicyText =
			"The exported file holds the profile data of your collection, which comes in part from the online profile database of the host program's maker.\r\n\r\n" +
			"You may use the exported file for your own, personal and non-commercial purposes only. " +
			"Do not publish, sell or hand on the exported data, in whole or in part, and do not use it to build another profile database.\r\n\r\n" +
			"Choose Accept to agree to this policy and go on with the export, or Decline to stop.";

		/// <summary>
		/// Creates the dialog
		/// </summary>
		/// <param name="dvdProfilerAPI">DVDProfiler API</param>
		public AcceptableUsePolicy(IDVDProfilerAPI dvdProfilerAPI)
		{
			Text = "Acceptable Use Policy";
			// The fixed border and the missing maximize and minimize boxes keep the 420 by 250
			// layout below from being resized.
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(420, 250);

			// The text box is read-only and skipped by Tab, so keyboard focus lands on the buttons
			// while the text can still be scrolled.
			TextBox policy = new TextBox { Multiline = true, ReadOnly = true, TabStop = false, ScrollBars = ScrollBars.Vertical, Text = PolicyText, Bounds = new Rectangle(10, 10, 400, 190) };
			// A button with a DialogResult sets the form's DialogResult and closes a modal form
			// without any Click handler.
			Button accept = new Button { Text = "&Accept", DialogResult = DialogResult.OK, Bounds = new Rectangle(250, 212, 75, 26) };
			Button decline = new Button { Text = "&Decline", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(335, 212, 75, 26) };
			Controls.AddRange(new Control[] { policy, accept, decline });
			// Enter presses Accept and Escape presses Decline.
			AcceptButton = accept;
			CancelButton = decline;
		}
	}
	#endregion
}
