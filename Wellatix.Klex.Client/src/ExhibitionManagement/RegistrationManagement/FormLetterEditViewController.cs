/*
 * Edit controller for one form letter. The constructor hooks the view's save, add-voucher and
 * remove-voucher buttons. The voucher handlers change the Vouchers collection of the view's entity
 * in memory. Save writes the letter through the form letter access and raises EntityAdded only
 * when the letter was new before saving.
 */
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Autofac;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement
{
    internal class FormLetterEditViewController : IEditViewController
    {
        private IFormLetterEditView editView;
        private readonly DataAccess.IDataAccessFactory dataAccessFactory;

        public FormLetterEditViewController(IFormLetterEditView editView, DataAccess.IDataAccessFactory dataAccessFactory)
        {
            this.editView = editView;
            this.dataAccessFactory = dataAccessFactory;

            // These subscriptions are made once per controller and never removed, so each handler
            // acts on whatever entity the view holds at click time.
            editView.SaveClicked += editView_SaveClicked;
            editView.AddVoucherObjectClicked += editView_AddObjectClicked;
                    editView.RemoveVoucherObjectClicked += editView_RemoveObjectClicked;
                }

        private void editView_RemoveObjectClicked(object sender, EventArgs e)
        {
            if (editView.Entity != null)
            {
                // This removes the view's currently selected voucher. Nothing happens while the
                // view has no entity.
                editView.Entity.Vouchers.Remove(editView.SelectedVoucher);
            }
        }

        private void editView_AddObjectClicked(object sender, EventArgs e)
        {
            if (editView.Entity != null)
            {
                var voucher = new Voucher();
                voucher.ObjectName = editView.VoucherObjectName;
                voucher.VoucherOrderType = editView.VoucherObjectOrderType;
                // A count is only kept for plain vouchers (no order type); every other order type is
                // stored with a count of 0.
                if (voucher.VoucherOrderType == VoucherOrderType.VoucherOrderTypeNone)
                {
                    voucher.Count = editView.VoucherObjectCount;
                }
                else
                {
                    voucher.Count = 0;
                }
                // The back-reference ties the new voucher to the letter it is added to.
                voucher.FormLetter = editView.Entity;
                editView.Entity.Vouchers.Add(voucher);
            }
        }
             
        private void editView_SaveClicked(object sender, EventArgs e)
        {
           Save(editView.Entity);
        }

        public void Save(object entity)
        {
            // The cast throws InvalidCastException for anything that is not a FormLetter.
            var entityToEdit = (FormLetter)entity;
            var formLetterAccess = this.dataAccessFactory.GetFormLetterAccess();
            // IsNew is read before Save, so the check reflects the state before the letter is
            // stored, whatever Save does to that flag.
            var isNewEntity = entityToEdit.IsNew;
            formLetterAccess.Save(entityToEdit);
            if (isNewEntity)
            {
                this.OnEntityAdded();
            }
        }


        

        public event EventHandler<DataEventArgs> EntityAdded;

        private void OnEntityAdded()
        {
            // The event carries the view's current entity, not the object passed to Save.
            this.EntityAdded?.Invoke(this, new DataEventArgs(this.editView.Entity));
        }
    }
}
