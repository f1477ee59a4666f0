/*
 * Saves an animal from its edit view through the animal data access whenever the view raises
 * SaveClicked, and raises EntityAdded with that animal only when it was new before the save.
 */
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using System;
using Wellatix.Klex.DataAccess;

namespace Wellatix.Klex.Client.ExhibitionManagement.AnimalManagement
{
    class AnimalEditViewController : IEditViewController
    {
        IAnimalEditView editView;
        private readonly IDataAccessFactory dataAccessFactory;

        public AnimalEditViewController(IAnimalEditView editView, IDataAccessFactory dataAccessFactory)
        {
            this.editView = editView;
            this.dataAccessFactory = dataAccessFactory;
            editView.SaveClicked += new EventHandler(EditView_SaveClicked);
        }

        void EditView_SaveClicked(object sender, EventArgs e)
        {
            // The flag is read before Save, so the choice to raise EntityAdded does not depend on
            // what saving does to the entity.
            bool isNew = editView.Entity.IsNew;
            dataAccessFactory.GetAnimalAccess().Save(editView.Entity);
            if (isNew)
            {
                OnEntityAdded();
            }
        }

        #region EntityAdded
        public event EventHandler<DataEventArgs> EntityAdded;

        void OnEntityAdded()
        {
            if (EntityAdded != null)
            {
                EntityAdded(this, new DataEventArgs(editView.Entity));
            }
        }
        #endregion
    }
}
