/*
 * A startup panel that appears by adding itself to an owner Grid and fades in when loaded. It asks
 * for a site location. OK checks that the location exists in the repository: if it does not, a
 * message is shown and focus returns to the field; if it does, a bubbling OKButtonClick routed
 * event is raised and the panel removes itself. Exit raises ExitButtonClick and removes itself
 * without checking anything. The location itself lives in the inner startup panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Seagull.Repository;
using PrintStation.Library.Graphics;
using PrintStation.Properties;

namespace PrintStation.UI.Windows
{
   public partial class StartupWindow : UserControl
   {
      /// <summary>
      /// Both routed events bubble, so an ancestor of the owner Grid can handle them without a
      /// reference to this control.
      /// </summary>
      public static readonly RoutedEvent ExitButtonClickEvent = EventManager.RegisterRoutedEvent(
          "ExitButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StartupWindow));

      public static readonly RoutedEvent OKButtonClickEvent = EventManager.RegisterRoutedEvent(
          "OKButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StartupWindow));

      private Grid _owner;

      public event RoutedEventHandler ExitButtonClick
      {
         add
         {
            AddHandler(ExitButtonClickEvent, value);
         }
         remove
         {
            RemoveHandler(ExitButtonClickEvent, value);
         }
      }

      public event RoutedEventHandler OKButtonClick
      {
         add
         {
            AddHandler(OKButtonClickEvent, value);
         }

         remove
         {
            RemoveHandler(OKButtonClickEvent, value);
         }
      }

      /// <summary>
      /// Reads and writes the location held by the inner startup panel; this control stores no
      /// copy.
      /// </summary>
      public string SiteLocation
      {
         get
         {
            return _startupPanel.SiteLocation;
         }
         set
         {
            _startupPanel.SiteLocation = value;
         }
      }

      public StartupWindow(Grid owner)
      {
         InitializeComponent();
         _owner = owner;
      }

      private void ButtonOK_Click(object sender, RoutedEventArgs e)
      {
         if (!Seagull.Repository.Repository.Exists(SiteLocation))
         {
            string message = Properties.Resources.Message_InvalidFolder;
            string text = String.Format(message, SiteLocation);
            string caption = Properties.Resources.Control_MainWindowTitle;

            System.Windows.MessageBox.Show(text, caption);
            _startupPanel.SetLocationFocus();
            return;
         }

         // Raised before hiding, while the control is still in the owner, so the event bubbles
         // to its ancestors.
         RaiseEvent(new RoutedEventArgs(OKButtonClickEvent));
         Hide();
      }

      /// <summary>
      /// Like OK, Exit raises its event while still attached to the owner, so the event can bubble
      /// up before Hide detaches the control.
      /// </summary>
      private void ButtonExit_Click(object sender, RoutedEventArgs e)
      {
         RaiseEvent(new RoutedEventArgs(ExitButtonClickEvent));
         Hide();
      }

      /// <summary>
      /// Loaded fires again each time Show re-adds the control. Resetting Opacity and Visibility
      /// here undoes the Collapsed state set by Hide, so the panel becomes visible again.
      /// </summary>
      private void StartupWindow_Loaded(object sender, RoutedEventArgs e)
      {
         Opacity = 1;
         Visibility = Visibility.Visible;

         FadeInEffect effect = new FadeInEffect(1);
         effect.Start(this);
      }

      public void Show()
      {
         _owner.Children.Add(this);
      }

      /// <summary>
      /// Removing the control from the owner's children detaches it from the visual tree; the
      /// Collapsed state is reset by the next Loaded.
      /// </summary>
      public void Hide()
      {
         _owner.Children.Remove(this);
         Visibility = Visibility.Collapsed;
      }
   }
}
