/*
 * Flips mouse-wheel direction on the attached tab view by negating the wheel delta before normal
 * handling.
 */
using System;
using System.Windows.Forms;

namespace RCAddInMouseWheelCS
{
  internal class RCTabViewNativeWindow : System.Windows.Forms.NativeWindow
  {
    private const int WM_MOUSEWHEEL = 522;

    protected override void WndProc(ref Message m)
    {

      if (m.Msg == WM_MOUSEWHEEL)
      {
        System.Int16 delta = (System.Int16)((int)(long)m.WParam >> 16);

        System.Int16 reversedDelta;
        if (delta < 0)
        {
          reversedDelta = System.Math.Abs(delta);
        }
        else
        {
          reversedDelta = (System.Int16)(-1 * delta);
        }

        // The low word of key flags is kept; the high word takes the negated delta, so 120 becomes
        // -120.
        m.WParam = (System.IntPtr)((int)(long)m.WParam & 0xffff | (reversedDelta << 16));
      }

      base.WndProc(ref m);
    }
  }
}
