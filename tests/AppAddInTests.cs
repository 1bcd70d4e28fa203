using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using CadHost;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using RCAddInMouseWheelCS;
using Xunit;

public class AppAddInTests : IDisposable
{
  private const int WM_SETCURSOR = 0x20, WM_MOUSEWHEEL = 0x20A, MK_LBUTTON = 1, MK_MBUTTON = 0x10;
  private readonly AppAddIn addIn = new AppAddIn();
  private readonly MainWindow window;

  public AppAddInTests()
  {
    window = new MainWindow(addIn);
    window.Show();
    // Shown is raised through a queued message, so this pump lets its handler run before a test
    // starts: the handler gives the add-in the window, page 0's view and FinishInitialization.
    Application.DoEvents();
  }

  public void Dispose()
  {
    window.Dispose();
  }

  // Delivers a message through every NativeWindow on the handle, as Mono's event loop does.
  private static void Send(IntPtr handle, int msg, int wParam)
  {
    Type xplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
    object message = Enum.ToObject(typeof(Control).Assembly.GetType("System.Windows.Forms.Msg"), msg);
    // Msg is an internal enum, so the int becomes that enum through Enum.ToObject, and the
    // overload is picked by its parameter types.
    xplatUI.GetMethod("SendMessage", BindingFlags.NonPublic | BindingFlags.Static, null,
      new[] { typeof(IntPtr), message.GetType(), typeof(IntPtr), typeof(IntPtr) }, null)
      .Invoke(null, new object[] { handle, message, new IntPtr(wParam), IntPtr.Zero });
  }

  // Returns the wheel events that reach the page when a wheel is sent to its view.
  private List<MouseEventArgs> Wheel(int page, int delta, int keys)
  {
    DrawingPage drawing = (DrawingPage)window.Tabs.TabPages[page];
    List<MouseEventArgs> wheels = new List<MouseEventArgs>();
    drawing.MouseWheel += (sender, e) => wheels.Add(e);
    // The shift runs before the OR, so the delta goes in the high word and the key flags in the
    // low word. For example, 120 with MK_LBUTTON gives 0x780001.
    Send(drawing.View.Handle, WM_MOUSEWHEEL, delta << 16 | keys);
    return wheels;
  }

  [Fact]
  public void WheelIsReversedAndKeepsItsButtons()
  {
    MouseEventArgs up = Assert.Single(Wheel(0, 120, MK_LBUTTON));
    MouseEventArgs down = Assert.Single(Wheel(0, -120, MK_MBUTTON));

    // A delta of 120 sent in must come out as -120, and -120 must come out as 120.
    Assert.Equal(new[] { -120, 120 }, new[] { up.Delta, down.Delta });
    Assert.Equal(new[] { MouseButtons.Left, MouseButtons.Middle }, new[] { up.Button, down.Button });
  }

  [Fact]
  public void DrawingChangeMovesTheHookToTheNewView()
  {
    window.Tabs.SelectedIndex = 1;

    // Page 1 shares document1 with page 0, so this selection raises CurrentDrawingChanged. Only
    // the new view still reaches its page.
    Assert.Equal(-120, Assert.Single(Wheel(1, 120, 0)).Delta);
    Assert.Empty(Wheel(0, 120, 0));
  }

  [Fact]
  public void DocumentActivationHooksTheViewAtTheNextMainWindowMessage()
  {
    window.Tabs.SelectedIndex = 2;
    Send(window.Handle, WM_SETCURSOR, 0);

    Assert.Equal(-120, Assert.Single(Wheel(2, 120, 0)).Delta);
  }

  [Fact]
  public void ShutdownStopsFollowingTheDrawings()
  {
    ((IEntryPoint)addIn).OnShutdown();
    window.Tabs.SelectedIndex = 1;

    // The selection still calls ActivateTabView, but after shutdown nothing reaches the page.
    Assert.Empty(Wheel(1, 120, 0));
  }
}
