/*
 * List controller for the form letters of one exhibition. The base ListViewController drives the
 * list. This class supplies new-entity defaults taken from the exhibition and the current
 * translator language, a confirmed single delete, and the edit view and its
 * FormLetterEditViewController, which shares the same data access factory.
 */
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Autofac;
using System;
using System.Collections.Generic;

namespace Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement
{
    internal class FormLetterListViewController : ListViewController<Wellatix.Klex.Entities.Exhibitions.FormLetter>
    {
        private IFormLetterListView listView;
        private readonly IShell shell;
        private readonly DataAccess.IDataAccessFactory dataAccessFactory;
        private IExhibitionViewFactory viewFactory;
        private Exhibition exhibition;

        public FormLetterListViewController(IFormLetterListView listView, IShell shell, DataAccess.IDataAccessFactory dataAccessFactory, IExhibitionViewFactory viewFactory, Exhibition exhibition)
            : base(listView, shell)
        {
            this.listView = listView;
            this.shell = shell;
            this.dataAccessFactory = dataAccessFactory;
            this.viewFactory = viewFactory;
            this.exhibition = exhibition;
        }

        protected override Entities.Exhibitions.FormLetter CreateEntity()
        {
            // A new letter starts with the exhibition name as header, the UI language's two-letter
            // ISO code, and the translated default voucher template.
            return new Entities.Exhibitions.FormLetter()
            {
                Exhibition = this.exhibition,
                HeaderTitle = this.exhibition.Name,
                LanguageId = Translator.Instance.Language.TwoLetterISOLanguageName,
                VoucherTemplate = Translator.Instance.Captions["voucherTemplate"]
            };
        }

        public override void DeleteEntity(Entities.Exhibitions.FormLetter entityToDelete)
        {
            // The comparison with true is needed because ShowConfirmation may return a nullable
            // result. Only an explicit yes deletes.
            if (this.shell.ShowConfirmation(Translator.Instance.Captions["confirmDeleteFormLetter"]) == true)
            {
                // The letter is removed from storage first and only then from the visible list. If
                // Delete throws, the list is left unchanged.
                this.dataAccessFactory.GetFormLetterAccess().Delete(entityToDelete);
                this.listView.RemoveFromList(entityToDelete);
            }
        }

        protected override IEditView<Entities.Exhibitions.FormLetter> GetEditView()
        {
            return this.viewFactory.GetFormLetterEditView();
        }

        protected override IEditViewController GetEditViewController(IEditView<Entities.Exhibitions.FormLetter> editView)
        {
            // The base class hands back the view from GetEditView, so this cast relies on
            // GetFormLetterEditView returning an IFormLetterEditView.
            return new FormLetterEditViewController((IFormLetterEditView)editView, this.dataAccessFactory);
        }

        public override void DeleteEntities(IEnumerable<FormLetter> entitiesToDelete)
        {
            throw new NotImplementedException();
        }
    }
}
