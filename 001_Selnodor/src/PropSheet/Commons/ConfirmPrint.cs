/*
 * A Windows Forms dialog that holds unit labels in two languages, a set of zoom steps and the
 * screen resolution.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selnodor.PropSheet.Commons {
	public class ConfirmPrint : Form {
		private bool DisplaySystemPixelUnit { get { return true; } }
		internal static string[] UNIT_TEXT_JAPAN = { "ミリメートル",
                                            "インチ",
                                            "ポイント", 
                                            "センチメートル", 
                                            "ピクセル"};

		/// <summary>
		/// Same order as UNIT_TEXT_JAPAN, so one index selects the same unit in either language.
		/// </summary>
		internal static string[] UNIT_TEXT_ENGLISH = { "mm", "Inch", "pt", "cm", "px" };
		/// <summary>
		/// Zoom percentages in ascending order, from 5 to 200.
		/// </summary>
		private int[] zoom_list = new int[] { 5, 12, 25, 50, 100, 150, 200 };

		internal static PointF ScreenResolution {
			get {
				return Program.ScreenResolution;
			}
		}
	}
}
