/*
 * Holds a catalog's items, its exhibition and its selected languages, raising property changes
 * through SetAndNotify. Validate runs Enterprise Library validation on the whole object. That
 * check combines the attribute rule requiring at least one item with the self-validation method
 * requiring at least one language.
 */
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Entities.Exhibitions
{
  [HasSelfValidation]
  public class Catalog : EntityWithKey<int>
  {
    private ObservableReferenceCollection<CatalogItem> items;

    private Exhibition exhibition;
    private string[] languages;

    public Catalog()
    {
      this.items = new ObservableReferenceCollection<CatalogItem>();
    }

    /// <summary>
    /// Minimum = 1 makes an empty item collection a validation error, with the message read from
    /// the caption resources.
    /// </summary>
    [CollectionCountValidator(MessageTemplateResourceName = "catalogItemsNullError", ResourceProviderType = typeof(CaptionResourceProvider), Minimum = 1)]
    [Editable]
    public IReferenceCollection<CatalogItem> Items
    {
      get { return this.items; }
    }

    public Exhibition Exhibition
    {
      get { return this.exhibition; }
      set { this.SetAndNotify<Exhibition>(value, ref this.exhibition, "Exhibition"); }
    }

    public string[] Languages
    {
      get { return this.languages; }
      set { this.SetAndNotify<string[]>(value, ref this.languages, "Languages"); }
    }

    public ValidationResults Validate()
    {
      return Validation.Validate(this);
    }

    [SelfValidation]
    public void ValidateAtLeastOneLanguageSelected(ValidationResults results)
    {
      if (this.languages == null || this.languages.Length == 0)
      {
        results.AddResult(new ValidationResult(Translator.Instance.Captions["listProductionLanguageError"], null, null, null, null));
      }
    }
  }
}
