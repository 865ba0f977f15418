/*
 * Two recursive helpers walk a control tree. One sets every control's font to Meiryo UI at its
 * current size. The other moves gray-backed leaf controls so they end just left of a sibling whose
 * name is theirs plus "_Suffix".
 */
using System.Windows.Forms;
using System.Drawing;

namespace Selnodor.MainClasses
{
    public class SelnodorLib
    {
        public SelnodorLib()
        {
        }

        public static void ResetControlFont(Control c)
        {
            Font f = c.Font;
            if( f.Name != "Meiryo UI" )
            {
                // Only the family and size carry over, so any bold or italic style is dropped.
                c.Font = new Font( "Meiryo UI", f.Size );
            }

            foreach( Control sub in c.Controls )
            {
                ResetControlFont( sub );
            }
        }

        public static void ResetControlPosition(Control c_frame)
        {
            Control c;
            foreach (Control c_child in c_frame.Controls)
            {
                c = c_child;
                // Containers are recursed into and are never moved themselves.
                if( c.Controls.Count > 0 )
                {
                    ResetControlPosition( c );
                }
                else if( c.BackColor == Color.FromArgb( 240, 240, 240 ) )
                {
                    string suffixname;
                    suffixname = c.Name + "_Suffix";
                    foreach (Control c_x in c_frame.Controls)
                    {
                        if( c_x.Name == suffixname )
                        {
                            // For example, a suffix at X 200 with a width of 50 and the text "abc"
                            // gives X 146. With no break, the last matching sibling wins.
                            c.Location = new Point(c_x.Location.X - c.Width -( c.Text.Length < 5 ? 4 : 0), c.Location.Y );
                        }
                    }
                }
            }
        }
    }
}
