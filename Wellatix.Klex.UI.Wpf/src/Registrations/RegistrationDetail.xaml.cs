/*
 * Edit window for a Registration bound as DataContext through Entity. Assigning Entity takes a
 * backup, and closing without a committed save restores it for registrations that are not new.
 * Saving validates first, then raises SaveClicked with CancelEventArgs so handlers can veto
 * closing. The box grid selects a requested box or the first one, and help depends on the active
 * tab.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Wellatix.Klex.Client;
using Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Telerik.Windows.Controls.GridView;

namespace Wellatix.Klex.UI.Wpf.Registrations;
internal partial class RegistrationDetail : EditWindow ,IRegistrationEditView {
   /// <summary>
   /// Snapshot from Backup(), passed back to Restore in OnClosing when no save was committed.
   /// </summary>
   private Object registrationBackup ;
   /// <summary>
   /// Set only after validation passed and no handler cancelled; OnClosing then skips the restore.
   /// </summary>
   private Boolean wasOkClicked ;
   private Box? boxToSelect ;

   public RegistrationDetail() {
      InitializeComponent() ;
   }

   private void Window_Loaded(object sender, RoutedEventArgs e) {
      SetPossibleJudgeComboBoxContent();
      if (Entity != null) {
         Title = $"{Translator.Instance.Captions["registration"]} {Entity.Number}";
      }
   }

   public Registration Entity {
      get => (Registration)DataContext ;
      set {
         // Skipping a same-instance assignment keeps the earlier backup from being replaced by
         // already edited state.
         if (DataContext != value) {
            DataContext = value ;
            if (value != null) {
               registrationBackup = value.Backup();
            }
         }
      }
   }

   private void SetPossibleJudgeComboBoxContent() {
      // Needs Entity and its Exhibition at load time; ToArray copies the judges, so later changes
      // to Judges do not show.
      judgeCollectionContainer.Collection = Entity.Exhibition.Judges.ToArray() ;
   }
   public event EventHandler SaveClicked ;

   public void SetSelectedBox(Box box) => 
      boxToSelect = box ;

   public Int32 SelectedTabIndex {
      get => registrationTabControl.SelectedIndex ;
      set => registrationTabControl.SelectedIndex = value ;
   }

   private void OnSaveClicked(CancelEventArgs ce) {
      SaveClicked?.Invoke(this, ce) ;
   }

   private void CancelButton_Click(object sender, RoutedEventArgs e) {
      Close() ;
   }


   private void SaveCommand_Executed(object sender, ExecutedRoutedEventArgs e) {
      // Taking focus lets bindings that update on lost focus write pending input into Entity
      // before Validate.
      okButton.Focus() ;
      var validationResult = Entity.Validate() ;
      if (validationResult.IsValid) {
         var cancelEventArgs = new CancelEventArgs() ;
         // A handler may set Cancel to keep the window open; wasOkClicked then stays false.
         OnSaveClicked(cancelEventArgs) ;
         if (!cancelEventArgs.Cancel) {
            wasOkClicked = true ;
            Close() ;
         }
      }
      else {
         DisplayValidationErrorMessages(validationResult) ;
      }
   }

   protected override void OnClosing(CancelEventArgs e) {
      base.OnClosing(e) ;
      // Runs on every close, including the cancel button, so edits made to an existing
      // registration are reverted.
      if (!wasOkClicked && Entity != null && !Entity.IsNew) {
         Entity.Restore(registrationBackup) ;
      }
   }

   private void boxGrid_DataLoaded(Object sender, EventArgs e) {
      // With no boxes nothing is selected.
      if (Entity?.Boxes?.Any() == true) {
         if (boxToSelect != null) {
            boxGrid.SelectedItem = boxToSelect;
         }
         else {
            boxGrid.SelectedItem = Entity.Boxes[0] ;
         }
      }
   }


   private void Help_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
      e.CanExecute = true ;
   }

   private void Help_Executed(object sender, ExecutedRoutedEventArgs e) {
      String? helpContextId = null ;
      // Any index other than 0 to 3 leaves the id null, and null is passed on to ShowHelp.
      switch (registrationTabControl.SelectedIndex) {
         case 0 :
            helpContextId = "590" ;
            break ;
         case 1 :
            helpContextId = "1450" ;
            break ;
         case 2 :
            helpContextId = "600" ;
            break ;
         case 3 :
            helpContextId = "610" ;
            break ;
      }
      Shell.Current.ShowHelp(helpContextId) ;
   }

   /// <summary>
   /// The template gets the exhibition id as argument 0 and the registration id as argument 1.
   /// </summary>
   private void OpenRegistrationInBrowserButton_Click(object sender, RoutedEventArgs e) => Process.Start(new ProcessStartInfo(String.Format(AppSettings.RegistrationUrlTemplate, Entity.Exhibition.Id, Entity.Id))) ;
}
