// Stand-in for the CAD host's add-in API and the VSTA runtime's IEntryPoint: only what the add-in uses.
using System;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
  public interface IEntryPoint
  {
    void FinishInitialization();
    void OnShutdown();
  }
}

namespace RootPro.RootProCAD
{
  public class Document
  {
  }

  public class TabView
  {
    public TabView(IntPtr windowHandle, Document document)
    {
      WindowHandle = windowHandle;
      Document = document;
    }

    public IntPtr WindowHandle { get; private set; }
    public Document Document { get; private set; }
  }

  public class DocumentEventArgs : EventArgs
  {
    public DocumentEventArgs(Document document)
    {
      Document = document;
    }

    public Document Document { get; private set; }
  }

  public class CurrentDrawingChangedEventArgs : EventArgs
  {
  }

  public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);
  public delegate void CurrentDrawingChangedEventHandler(object sender, CurrentDrawingChangedEventArgs e);

  public abstract class ApplicationEntryPoint : IEntryPoint
  {
    public event DocumentEventHandler DocumentActivated;
    public event CurrentDrawingChangedEventHandler CurrentDrawingChanged;

    public IntPtr WindowHandle { get; set; }
    public TabView ActiveTabView { get; set; }
    protected abstract string PrimaryCookie { get; }

    protected virtual void FinishInitialization()
    {
    }

    protected virtual void OnShutdown()
    {
    }

    void IEntryPoint.FinishInitialization()
    {
      FinishInitialization();
    }

    void IEntryPoint.OnShutdown()
    {
      OnShutdown();
    }

    /// <summary>
    /// The host makes a tab view active: a view of another document activates that document,
    /// else the current drawing changes.
    /// </summary>
    public void ActivateTabView(TabView tabView)
    {
      TabView previous = ActiveTabView;
      ActiveTabView = tabView;
      if (previous == null || previous.Document != tabView.Document)
      {
        DocumentActivated?.Invoke(this, new DocumentEventArgs(tabView.Document));
      }
      else
      {
        CurrentDrawingChanged?.Invoke(this, new CurrentDrawingChangedEventArgs());
      }
    }
  }
}
