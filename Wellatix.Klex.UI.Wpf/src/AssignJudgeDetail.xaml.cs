using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Wellatix.Klex.Client.ExhibitionManagement.BoxManagement;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.UI.Wpf
{
    /// <summary>
    /// Lists the judges the caller adds to Judges and lets the user pick several of them.
    /// </summary>
    public partial class AssignJudgeDetail : Window, IAssignJudgesView
    {
        private readonly ObservableCollection<Judge> judges = new ObservableCollection<Judge>();

        public AssignJudgeDetail()
        {
            InitializeComponent();

            this.judgeListBox.ItemsSource = this.judges;
        }

        public event EventHandler OkClicked;

        public IList<Judge> Judges
        {
            get { return this.judges; }
        }

        /// <summary>
        /// The picked judges in the order of the list, not in the order they were clicked.
        /// </summary>
        public IEnumerable<Judge> SelectedJudges
        {
            get { return this.judges.Where(j => this.judgeListBox.SelectedItems.Contains(j)).ToList(); }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            this.OkClicked?.Invoke(this, EventArgs.Empty);
            Close();
        }
    }
}
