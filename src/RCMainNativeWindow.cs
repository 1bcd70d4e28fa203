/*
 * Checks messages on the attached window and, when the active tab view's handle changes, has the
 * add-in reattach its hook to that view.
 */
using System;
using System.Windows.Forms;

namespace RCAddInMouseWheelCS
{
  internal class RCMainNativeWindow : System.Windows.Forms.NativeWindow
  {
    private const int WM_SETCURSOR = 32;
    private AppAddIn app = null;
    /// <summary>
    /// Starts at -1 so the first real tab view handle seen counts as a change.
    /// </summary>
    private System.IntPtr prevTabViewWindowHandle = new System.IntPtr(-1);

    public RCMainNativeWindow(AppAddIn app)
    {
      this.app = app;
    }

    protected override void WndProc(ref Message m)
    {
      // Any message id of 32 or above runs the check; base handling follows either way.
      if (m.Msg >= WM_SETCURSOR)
      {
        if (app.ActiveTabView != null && app.ActiveTabView.WindowHandle != prevTabViewWindowHandle)
        {
          prevTabViewWindowHandle = app.ActiveTabView.WindowHandle;
          app.SetWindowHandle();
        }
      }

      base.WndProc(ref m);
    }
  }
}
