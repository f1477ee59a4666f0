/*
 * Saves an edited registration and explains save failures. On a save click the view's registration
 * is updated through the registration access. On any exception the click is cancelled when the
 * event args allow it, and the user sees either a duplicate-box-number error or a generic error.
 * Which one is decided by reloading the exhibition's registrations and checking for repeated box
 * numbers.
 */
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Autofac;
using System;
using System.ComponentModel;
using System.Linq;

namespace Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement
{
    internal class RegistrationEditViewController : IEditViewController
    {
        private readonly IRegistrationEditView editView;
        private readonly IShell shell;
        private readonly DataAccess.IDataAccessFactory dataAccessFactory;
        private readonly Exhibition exhibition;

        public RegistrationEditViewController(IRegistrationEditView editView, IShell shell, DataAccess.IDataAccessFactory dataAccessFactory, Exhibition exhibition)
        {
            this.editView = editView;
            this.shell = shell;
            this.dataAccessFactory = dataAccessFactory;
            this.exhibition = exhibition;

            editView.SaveClicked += EditView_SaveClicked;
        }

        /// <summary>
        /// EntityAdded is declared for the interface but is never raised here.
        /// </summary>
        public event EventHandler<DataEventArgs> EntityAdded;

        private void EditView_SaveClicked(object sender, EventArgs e)
        {
            var entityToEdit = this.editView.Entity;
            var registrationAccess = this.dataAccessFactory.GetRegistrationAccess();
            try
            {
                registrationAccess.Update(new[] { entityToEdit });
            }
            catch (Exception)
            {
                // Setting Cancel tells the view that raised the click that the save did not
                // succeed.
                if (e is CancelEventArgs cancelEventArgs)
                {
                    cancelEventArgs.Cancel = true;
                }

                // The duplicate check only chooses the error text; the failed update is not
                // retried.
                if (this.HasDuplicateBoxNumbers(entityToEdit))
                {
                    this.shell.ShowError(Translator.Instance.Captions["doubleBoxNumberDifferentRegistrationError"]);
                }
                else
                {
                    this.shell.ShowError(Translator.Instance.Captions["unexpectedErrorMessage"]);
                }
            }
        }

        private bool HasDuplicateBoxNumbers(Registration registrationBeingSaved)
        {
            var registrations = new System.Collections.Generic.List<Registration>();
            this.dataAccessFactory.GetRegistrationAccess().FillRegistrationsByExhibition(registrations, this.exhibition);
            // Stored copies of the registration being saved are replaced by its in-memory version,
            // and then all non-null box numbers are pooled. Example: stored A has boxes 1 and 2,
            // edited B has box 2, so number 2 occurs twice and the result is true.
            return registrations.Where(r => r.Id != registrationBeingSaved.Id).Concat(new[] { registrationBeingSaved })
                                .SelectMany(r => r.Boxes).Select(b => b.Number)
                                .Where(n => n.HasValue)
                                .Select(n => n)
                                .GroupBy(g => g)
                                .Any(g => g.Count() > 1);
        }
    }
}
