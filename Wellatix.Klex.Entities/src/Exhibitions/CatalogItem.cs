using System;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Wellatix.Klex.Entities.Exhibitions
{
  /// <summary>
  /// Printable catalog element. Its settings raise change notifications through SetAndNotify.
  /// </summary>
  public abstract class CatalogItem : EntityWithKey<int>, IMovable
  {
    private int sort;
    private string description;
    private string footer;
    private Catalog catalog;

    private bool isInCatalog;
    private bool isTitleOnReport;

	private string paperSize;
	private bool isPageNrOnReport;

	public CatalogItem()
    {
      // The default is set here rather than through the property, so no change notification is
      // raised during construction.
      this.paperSize = "A4";
    }

    [Editable]
    public int Sort
    {
      get { return this.sort; }
      set { this.SetAndNotify<int>(value, ref this.sort, "Sort"); }
    }

    [Editable]
    [NotNullValidator(MessageTemplateResourceName = "catalogItemDescriptionError", ResourceProviderType = typeof(CaptionResourceProvider))]
    public string Description
    {
      get { return this.description; }
      set { this.SetAndNotify<string>(value, ref this.description, "Description"); }
    }

    public string Footer
    {
      get { return this.footer; }
      set { this.SetAndNotify<string>(value, ref this.footer, "Footer"); }
    }

    public Catalog Catalog
    {
      get { return this.catalog; }
      set { this.SetAndNotify<Catalog>(value, ref this.catalog, "Catalog"); }
    }

    public virtual ValidationResults Validate()
    {  
      return Validation.Validate(this);
    }

    public abstract CatalogItemType CatalogItemType { get; }

    public abstract void Accept(ICatalogItemVisitor visitor);
    

    //Print settings

    [Editable]
    public bool IsInCatalog
    {
      get { return this.isInCatalog; }
      set { this.SetAndNotify<bool>(value, ref this.isInCatalog, "IsInCatalog"); }
    }

    [Editable]
    public bool IsTitleOnReport
    {
      get { return this.isTitleOnReport; }
      set { this.SetAndNotify<bool>(value, ref this.isTitleOnReport, "IsTitleOnReport"); }
    }

    //The standard value is not set in the declaration, because if an item is just loaded
    //the PaperSizes shouldnt be raised causing the lists to be filled in.
    [Editable]
    public string PaperSize 
    {
      get { return this.paperSize; }
      set 
      {
        // The derived A4/A5 flags are notified too, so bound radio buttons stay in sync.
        this.SetAndNotify<string>(value, ref this.paperSize, "PaperSize");
        this.OnPropertyChanged("IsPaperSizeA4");
        this.OnPropertyChanged("IsPaperSizeA5");
      }
    }

    //These values are derived values for a radiobutton
    public bool IsPaperSizeA4
    {
      // The comparison ignores case. A null PaperSize throws here.
      get { return this.PaperSize.ToUpper() == "A4"; }
      // Only true selects A4; the radio group assigns false when A5 is chosen.
      set { if (value) this.PaperSize = "A4"; }
    }

    public bool IsPaperSizeA5
    {
      get { return this.PaperSize.ToUpper() == "A5"; }
      // As with A4, only true selects A5.
      set { if (value) this.PaperSize = "A5"; }
    }


    [Editable]
    public bool IsPageNrOnReport
    {
      get { return this.isPageNrOnReport; }
      set { this.SetAndNotify<bool>(value, ref this.isPageNrOnReport, "IsPageNrOnReport"); }
    }
  }
}
