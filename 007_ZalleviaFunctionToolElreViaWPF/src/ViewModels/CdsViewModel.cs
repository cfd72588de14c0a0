/*
 * Presents one programming environment view to WPF. Its caption and description become Title and
 * ToolTip, its inner view is hosted in a Windows Forms host exposed as Content, and Visibility
 * follows the inner view's visibility. Visibility is only re-read when UpdateVisibility is called,
 * so the owner must call it after the view shows or hides. Dispose tears the hosted window down.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaService.View;
using Zallevia.FunctionTool.ElreViaWPF.Annotations;
using Zallevia.ToolSuite.SDK.Drawing;
using _3S.ElreVia.Core.Views;
using Log = Zallevia.FunctionTool.ElreViaService.Log;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels
{
  public class CdsViewModel : INotifyPropertyChanged, IDisposable
  {
    private readonly WindowsFormsHost _content;
    private Visibility _visibility;
    private string _title;
    private string _toolTip;
    private Image _icon;
    private static readonly Log _logger = new Log( MethodBase.GetCurrentMethod().DeclaringType );

    public CdsViewModel( CdsView view )
    {
      View = view;
      Title = view.Caption;
      ToolTip = view.Description;
      _content = new ElreviaViewHost( view.InnerView );
      UpdateVisibility();
    }

    public FrameworkElement Content => _content;

    /// <summary>
    /// Built on first access and cached, even when the view has no icon and Source stays null.
    /// </summary>
    public Image Icon => _icon ?? ( _icon = new Image { Source = View.GetIcon(false)?.ToImageSource() } );

    public string Title
    {
      get { return _title; }
      protected set
      {
        if ( value == _title )
          return;

        _title = value;
        OnPropertyChanged();
      }
    }

    public string ToolTip
    {
      get { return _toolTip; }
      protected set
      {
        if ( value == _toolTip )
          return;

        _toolTip = value;
        OnPropertyChanged();
      }
    }

    public Visibility Visibility
    {
      get { return _visibility; }
      private set
      {
        if ( value == _visibility )
          return;

        _visibility = value;
        OnPropertyChanged();
      }
    }

    public void UpdateVisibility()
    {
      // Only views implementing IOccasionalView can be hidden; Hidden keeps the layout space,
      // unlike Collapsed.
      if ( View.InnerView is IOccasionalView occasionalView && !occasionalView.IsVisible )
        Visibility = Visibility.Hidden;
      else
        Visibility = Visibility.Visible;
    }

    public CdsView View { get; }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged( [CallerMemberName] string propertyName = null )
    {
      PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
    }

    public void Dispose()
    {
      // The child window is destroyed before the host is disposed, then Child is cleared so the
      // host no longer holds it.
      _content.Child.DestroyWindow();
      _content.Dispose();
      _content.Child = null;
    }
  }
}
