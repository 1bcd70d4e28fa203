using System.AddIn;
using RootPro.RootProCAD;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using System.Windows.Forms;

namespace RCAddInMouseWheelCS
{
  [AddIn("AppAddIn",Version="1.0",Publisher="",Description="")]
  [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Applications.ProgrammingModel.dll", "9.0.0.0")]
  public sealed class AppAddIn : RootPro.RootProCAD.ApplicationEntryPoint, IEntryPoint
  {
    private RCTabViewNativeWindow pnwTabView;
    private RCMainNativeWindow pnwRPMain;

    private void AppAddIn_Startup(object sender, System.EventArgs e)
    {
      this.pnwTabView = new RCTabViewNativeWindow();
      this.pnwRPMain = new RCMainNativeWindow(this);

      this.DocumentActivated += new RootPro.RootProCAD.DocumentEventHandler(this.app_DocumentActivated);
      this.CurrentDrawingChanged += new RootPro.RootProCAD.CurrentDrawingChangedEventHandler(this.app_CurrentDrawingChanged);

      if (this.ActiveTabView != null)
      {
        this.pnwTabView.AssignHandle(this.ActiveTabView.WindowHandle);
      }
      else
      {
        this.pnwRPMain.AssignHandle(this.WindowHandle);
      }
    }

    private void AppAddIn_Shutdown(object sender, System.EventArgs e)
    {
      this.CurrentDrawingChanged -= new RootPro.RootProCAD.CurrentDrawingChangedEventHandler(this.app_CurrentDrawingChanged);
      this.DocumentActivated -= new RootPro.RootProCAD.DocumentEventHandler(this.app_DocumentActivated);

      if (this.pnwTabView.Handle != System.IntPtr.Zero)
      {
        this.pnwTabView.ReleaseHandle();
      }
      if (this.pnwRPMain.Handle != System.IntPtr.Zero)
      {
        this.pnwRPMain.ReleaseHandle();
      }
    }

    private void app_CurrentDrawingChanged(object sender, RootPro.RootProCAD.CurrentDrawingChangedEventArgs e)
    {
      if (this.pnwRPMain.Handle != System.IntPtr.Zero)
      {//pnwRPMainインスタンス生成時にAssignHandleでpnwRPMainにWndProcが割り当てられる
        this.pnwRPMain.ReleaseHandle();
      }
      
      if (this.ActiveTabView != null)
      {//アクティブ図の場合
        
        if (this.pnwTabView.Handle != System.IntPtr.Zero)
        {//pnwTabViewウインドウにWndProcが割り当てられている可能性があるか判定
          this.pnwTabView.ReleaseHandle();
        }
        //ReleaseHandle処理の後にpnwTabViewにWndProcを割り当てる条件判定
        this.pnwTabView.AssignHandle(this.ActiveTabView.WindowHandle);
      }
      else
      {//非アクティブ図の場合
        this.pnwRPMain.AssignHandle(this.WindowHandle);
      }

    }

    private void app_DocumentActivated(object sender, RootPro.RootProCAD.DocumentEventArgs e)
    {

      if (this.pnwRPMain.Handle != System.IntPtr.Zero)
      {//pnwRPMainインスタンス生成時にAssignHandleでpnwRPMainにWndProcが割り当てられている
        this.pnwRPMain.ReleaseHandle();
      }

      if (e.Document != null)
      {//ドキュメントのアクティブ化判定
        this.pnwRPMain.AssignHandle(this.WindowHandle);
      }
    }

    /// <summary>
    /// Publicメゾットを追加　pnwTabViewのウインドウハンドルをアクティブなタブビューに再取得する
    /// </summary>
    public void SetWindowHandle()
    {
      //RPタブビューの処理 pnwTabViewインスタンス生成時にWndProcが割り当てられている
      if (this.pnwTabView.Handle != System.IntPtr.Zero)
      {
        this.pnwTabView.ReleaseHandle();
      }
      //ReleaseHandle処理後にpnwTabViewにWndProcを割り当てる
      this.pnwTabView.AssignHandle(this.ActiveTabView.WindowHandle);
    }

    #region VSTA generated code

    private System.EventHandler startupHandler;
    private System.EventHandler shutdownHandler;

    /// <summary>
    /// Required method for Visual Studio Tools for Applications Support - 
    /// do not modify the contents of this method with the code editor.
    /// </summary>
    private void InternalStartup()
    {
      this.Startup += new System.EventHandler(AppAddIn_Startup);
      this.Shutdown += new System.EventHandler(AppAddIn_Shutdown);
    }

    public event System.EventHandler Startup
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
      {
        this.startupHandler += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
      {
        this.startupHandler -= value;
      }
    }

    public event System.EventHandler Shutdown
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
      {
        this.shutdownHandler += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
      {
        this.shutdownHandler -= value;
      }
    }

    [System.Diagnostics.DebuggerNonUserCode]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    private void OnStartup()
    {
    }

    [System.Diagnostics.DebuggerNonUserCode]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    protected override void FinishInitialization()
    {
      base.FinishInitialization();
      this.OnStartup();
      this.InternalStartup();
      if (this.startupHandler != null)
      {
        this.startupHandler(this, System.EventArgs.Empty);
      }
    }

    [System.Diagnostics.DebuggerNonUserCode]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    protected override void OnShutdown()
    {
      if (this.shutdownHandler != null)
      {
        this.shutdownHandler(this, System.EventArgs.Empty);
      }
      base.OnShutdown();
    }

    [System.Diagnostics.DebuggerNonUserCode]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    protected override string PrimaryCookie
    {
      get
      {
        return "AppAddIn";
      }
    }

    #endregion VSTA generated code


  }
}
