// Stand-in for the CAD host's main window and start: three drawings in tabs, each shown by a view
// whose zoom follows the wheel, and the add-in that the host loads and runs inside it.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using RootPro.RootProCAD;

namespace CadHost
{
  public class DrawingView : Control
  {
    private const int WM_MOUSEWHEEL = 0x20A;

    // The wheel is left to the add-in's hook: Mono's default procedure would hand it to the page.
    protected override void DefWndProc(ref Message m)
    {
      if (m.Msg != WM_MOUSEWHEEL)
      {
        base.DefWndProc(ref m);
      }
    }
  }

  public class DrawingPage : TabPage
  {
    public readonly DrawingView View = new DrawingView { Dock = DockStyle.Fill };
    public readonly TabView TabView;
    private int zoom = 100;

    public DrawingPage(string name, Document document) : base(name + " 100%")
    {
      Controls.Add(View);
      TabView = new TabView(View.Handle, document);
      MouseWheel += (sender, e) => Text = name + " " + (zoom += e.Delta / 12) + "%";
    }
  }

  public class MainWindow : Form
  {
    public readonly TabControl Tabs = new TabControl { Dock = DockStyle.Fill };

    public MainWindow(ApplicationEntryPoint addIn)
    {
      Document document1 = new Document();
      Tabs.TabPages.Add(new DrawingPage("Document1 Drawing1", document1));
      Tabs.TabPages.Add(new DrawingPage("Document1 Drawing2", document1));
      Tabs.TabPages.Add(new DrawingPage("Document2 Drawing1", new Document()));
      Controls.Add(Tabs);
      Shown += (sender, e) =>
      {
        addIn.WindowHandle = Handle;
        addIn.ActiveTabView = ((DrawingPage)Tabs.TabPages[0]).TabView;
        ((IEntryPoint)addIn).FinishInitialization();
        ((DrawingPage)Tabs.TabPages[0]).View.Focus();
      };
      Tabs.SelectedIndexChanged += (sender, e) =>
      {
        DrawingPage page = (DrawingPage)Tabs.SelectedTab;
        addIn.ActivateTabView(page.TabView);
        page.View.Focus();
      };
      FormClosed += (sender, e) => ((IEntryPoint)addIn).OnShutdown();
    }

    [STAThread]
    public static void Main(string[] args)
    {
      Type addInType = Assembly.LoadFrom(args[0]).GetExportedTypes().Single(type => typeof(IEntryPoint).IsAssignableFrom(type));
      Application.Run(new MainWindow((ApplicationEntryPoint)Activator.CreateInstance(addInType)));
    }
  }
}
