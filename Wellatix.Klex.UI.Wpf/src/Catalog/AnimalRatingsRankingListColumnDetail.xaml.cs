/*
 * Edit window for one AnimalRatingsRankingListColumn, which is held as the window's DataContext
 * and exposed through Entity. The save command raises SaveClicked so the owner can persist the
 * entity, then closes, while cancel only closes. The help command opens a fixed help context.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Wellatix.Klex.Client;
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.UI.Wpf.Catalog;

internal partial class AnimalRatingsRankingListColumnDetail : EditWindow ,IEditView<AnimalRatingsRankingListColumn> {

   public AnimalRatingsRankingListColumnDetail() {
      InitializeComponent() ;
   }

   public AnimalRatingsRankingListColumn Entity {
      get => (AnimalRatingsRankingListColumn)DataContext ;
      set => DataContext = value ;
   }


   public event EventHandler SaveClicked ;

   private void OnSaveClicked() {
      if (SaveClicked != null) {
         SaveClicked(this, EventArgs.Empty) ;
      }
   }

   private void CancelButton_Click(object sender, RoutedEventArgs e) {
      Close();
   }

   /// <summary>
   /// Closes unconditionally after notifying, so a handler cannot keep the window open.
   /// </summary>
   private void SaveCommand_Executed(object sender, ExecutedRoutedEventArgs e) {
      OnSaveClicked();
      Close();
   }

   private void HelpCommand_Executed(object sender, ExecutedRoutedEventArgs e) {
      Shell.Current.ShowHelp("8888");
   }
}
