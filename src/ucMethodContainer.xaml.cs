/*
 * Wraps one rename method in a panel with a header, inside a shared UI collection. The up, down
 * and remove buttons change the method's position in that collection. Each then renumbers every
 * panel's header by its step, so the header numbers follow the order of the children.
 */
using WelvaTix.RenameMethods;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace WelvaTix
{
  /// <summary>
  /// Interaction logic for UCMethodContainer.xaml
  /// </summary>
  public partial class ucMethodContainer : UserControl
  {
    public UIElementCollection parent = null;
    public BaseRenameMethod method = null;

    public ucMethodContainer(UIElementCollection _parent, BaseRenameMethod _method)
    {
      InitializeComponent();

      parent = _parent;
      method = _method;

      lblHeader.Content = method.methodVM.MethodName;
      exMethodContainer.Children.Add(method);
    }

    public void ChangeOrder()
    {
      // Every child of parent is cast to this control, so the collection must hold only method
      // containers.
      for (int i = 0; i < parent.Count; i++)
      {
        ucMethodContainer mc = (ucMethodContainer)parent[i];
        mc.lblHeader.Content = string.Format("Step - {0} : {1}", i + 1, mc.method.methodVM.MethodName);
      }
    }

    private async void btnClose_Click(object sender, RoutedEventArgs e)
    {
      if (parent != null)
      {
        var result = await DialogManager.ShowMessageAsync(App.mainWindow, "Confirmation", string.Format("Remove the method : {0}", method.methodVM.MethodName), MessageDialogStyle.AffirmativeAndNegative);
        // The step is removed only on an explicit confirmation; cancelling the dialog leaves the
        // list unchanged.
        if (result != MessageDialogResult.Affirmative)
        {
          return;
        }

        parent.Remove(this);
        ChangeOrder();
      }
    }

    private void btnUp_Click(object sender, RoutedEventArgs e)
    {
      if (parent != null)
      {
        int idx = parent.IndexOf(this);
        if (idx > 0)
        {
          parent.Remove(this);
          parent.Insert(idx - 1, this);
          ChangeOrder();
        }
      }
    }

    private void btnDown_Click(object sender, RoutedEventArgs e)
    {
      if (parent != null)
      {
        int idx = parent.IndexOf(this);
        if (idx < parent.Count - 1)
        {
          // After removal the collection is one item shorter, so idx + 1 is at most its count.
          // With three steps and idx 1, the control goes back in at index 2, the end.
          parent.Remove(this);
          parent.Insert(idx + 1, this);
          ChangeOrder();
        }
      }
    }

    private void cbUseMethod_Click(object sender, RoutedEventArgs e)
    {
      // An indeterminate checkbox counts as unchecked.
      method.IsMethodSelected = cbUseMethod.IsChecked == true;
    }
  }
}
