using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Wellatix.Klex.Client.ExhibitionManagement.BoxManagement;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.UI.Wpf
{
    /// <summary>
    /// Rating entry for one box at a time: the box is chosen by its number or stepped through with
    /// previous and next, and each animal gets its status and its rating, as points or as a verbal
    /// rating depending on the standard.
    /// </summary>
    public partial class BoxOrientedRatingControl : UserControl, IBoxOrientedRatingView
    {
        private Box box;

        public BoxOrientedRatingControl()
        {
            InitializeComponent();
        }

        public event EventHandler NextBoxClicked;

        public event EventHandler PreviousBoxClicked;

        public event EventHandler JumpToBox;

        public event EventHandler SaveClicked;

        /// <summary>
        /// The number typed in the box number field, or null when it is not a whole number.
        /// </summary>
        public int? BoxNumber
        {
            get
            {
                int number;
                return int.TryParse(boxNumberTextBox.Text, out number) ? number : (int?)null;
            }
        }

        public Box Box
        {
            get { return box; }
            set
            {
                box = value;
                DataContext = value;
                animalItemsControl.ItemsSource = value?.Animals.Select(a => new AnimalRatingRow(a)).ToList();
                boxNumberTextBox.Text = value?.Number?.ToString();
                saveButton.IsEnabled = value != null;
            }
        }

        public bool CanMoveUp
        {
            set { previousBoxButton.IsEnabled = value; }
        }

        public bool CanMoveDown
        {
            set { nextBoxButton.IsEnabled = value; }
        }

        public void FocusAndSelectBoxNumberTextBox()
        {
            boxNumberTextBox.Focus();
            boxNumberTextBox.SelectAll();
        }

        private void BoxNumberTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                JumpToBox?.Invoke(this, EventArgs.Empty);
                e.Handled = true;
            }
        }

        private void JumpToBoxButton_Click(object sender, RoutedEventArgs e)
        {
            JumpToBox?.Invoke(this, EventArgs.Empty);
        }

        private void PreviousBoxButton_Click(object sender, RoutedEventArgs e)
        {
            PreviousBoxClicked?.Invoke(this, EventArgs.Empty);
        }

        private void NextBoxButton_Click(object sender, RoutedEventArgs e)
        {
            NextBoxClicked?.Invoke(this, EventArgs.Empty);
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // An invalid box is not saved; the messages say what to correct.
            var results = box.Validate();
            if (results.IsValid)
            {
                SaveClicked?.Invoke(this, EventArgs.Empty);
                // Ready for the number of the next box.
                FocusAndSelectBoxNumberTextBox();
            }
            else
            {
                Shell.DisplayValidationErrorMessages(results);
            }
        }

        /// <summary>
        /// One animal of the box as edited in the list. Points are typed as text and kept in the
        /// animal as a numeric rating; a blank or unreadable text removes the rating.
        /// </summary>
        private class AnimalRatingRow
        {
            private readonly AnimalStandard standard;

            private string points;

            public AnimalRatingRow(Animal animal)
            {
                Animal = animal;
                standard = animal.Box.Registration.Unit.Standard;
                points = IsNumeric && animal.Judgement != null ? animal.Judgement.Value.ToString(CultureInfo.CurrentCulture) : null;
            }

            public Animal Animal { get; }

            /// <summary>
            /// The breeders' notation: 1.0 for a male, 0.1 for a female.
            /// </summary>
            public string Gender
            {
                get { return Animal.Gender == Animal.Female ? "0.1" : Animal.Gender == Animal.Male ? "1.0" : null; }
            }

            public bool IsMixed
            {
                get { return Animal.Box.Registration.IsMixed; }
            }

            public bool IsNotMixed
            {
                get { return !IsMixed; }
            }

            /// <summary>
            /// The colours of the breed, to choose from in a mixed registration.
            /// </summary>
            public IEnumerable<Node> Colors
            {
                get { return IsMixed ? Animal.Box.Registration.Node.Children : null; }
            }

            public Node Color
            {
                get { return Animal.Color; }
                set
                {
                    if (IsMixed)
                    {
                        Animal.Color = value;
                    }
                }
            }

            public bool IsNumeric
            {
                get { return standard.RatingMode == RatingMode.Numeric; }
            }

            public bool IsVerbal
            {
                get { return !IsNumeric; }
            }

            public IEnumerable<Verbal> Verbals
            {
                get { return IsVerbal ? standard.Verbals.OrderBy(v => v.Sort).ToList() : null; }
            }

            public Verbal Verbal
            {
                get { return Animal.Judgement as Verbal; }
                set
                {
                    // Only a verbal standard takes its rating from the list.
                    if (IsVerbal)
                    {
                        Animal.Judgement = value;
                    }
                }
            }

            public string Points
            {
                get { return points; }
                set
                {
                    points = value;
                    if (IsNumeric)
                    {
                        double number;
                        Animal.Judgement = double.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out number)
                            ? new NumericRating(number)
                            : (IRating)null;
                    }
                }
            }
        }
    }
}
