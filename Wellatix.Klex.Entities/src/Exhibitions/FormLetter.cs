/*
 * Holds the editable content of a form letter, with every setter except Exhibition's going through
 * SetAndNotify and the validator attributes run together by Validate. Changing LanguageId can also
 * replace VoucherTemplate with the translated voucherTemplate caption for the new language, so the
 * template follows the language as long as it still matches the old language's default. Vouchers
 * is created lazily on first read, and Exhibition is a plain auto-property.
 */
using Wellatix.Klex.Common;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Wellatix.Klex.Entities.Exhibitions
{
	public class FormLetter : EntityWithKey<int>
	{
	    private string languageId;

        /// <summary>
        /// Null fails with the formLetterLanguageIdNullError caption; the not-null check alone lets
        /// an empty string through.
        /// </summary>
        [Editable]
        [NotNullValidator(MessageTemplateResourceName = "formLetterLanguageIdNullError", ResourceProviderType = typeof(CaptionResourceProvider))]
        public string LanguageId
		{
			get
			{
				return this.languageId;
			}
			set
			{
			    // Skipped when the language is unchanged or none was set before, so the first
			    // assignment, such as from null to a code, leaves VoucherTemplate alone.
			    if (value != languageId && !string.IsNullOrEmpty(languageId))
			    {
			        // Only an empty template or one still equal to the old language's
			        // voucherTemplate caption is replaced; e.g. going from language A to B swaps
			        // A's caption for B's, while an edited template is kept.
			        if (string.IsNullOrEmpty(VoucherTemplate) 
                        || Translator.Instance.Captions["voucherTemplate", languageId] == VoucherTemplate)
			        {
                        VoucherTemplate = Translator.Instance.Captions["voucherTemplate", value];
			        }
			    }
			    // Stored after the template check, because that check reads the old value from
			    // languageId; storing first would compare against the new language's caption.
			    SetAndNotify(value, ref languageId, "LanguageId");
			}
		}

	    private string name;

        /// <summary>
        /// Requires 1 to 50 characters, so an empty name fails validation.
        /// </summary>
        [Editable]
        [StringLengthValidator(1, 50, MessageTemplateResourceName = "formLetterNameError", ResourceProviderType = typeof(CaptionResourceProvider))]
        public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.SetAndNotify<string>(value, ref this.name, "Name");
			}
		}

	    private string headerTitle;

        /// <summary>
        /// Negated NotNull plus the Or composition let null pass, but a non-null value must be at
        /// most 100 characters.
        /// </summary>
        [Editable]
        [ValidatorComposition(CompositionType.Or)]
        [NotNullValidator(Negated = true)]
        [StringLengthValidator(100)]
        public string HeaderTitle
		{
			get
			{
				return this.headerTitle;
			}
			set
			{
				this.SetAndNotify<string>(value, ref this.headerTitle, "HeaderTitle");
			}
		}

	    private string senderAddress;

        /// <summary>
        /// Same kind of rule as Name, but allowing up to 100 characters.
        /// </summary>
        [Editable]
        [StringLengthValidator(1, 100, MessageTemplateResourceName = "formLetterSenderAddressError", ResourceProviderType = typeof(CaptionResourceProvider))]
        public string SenderAddress
		{
			get
			{
				return this.senderAddress;
			}
			set
			{
				this.SetAndNotify<string>(value, ref this.senderAddress, "SenderAddress");
			}
		}

	    private string cityDate;

        /// <summary>
        /// Same null-or-at-most-100-characters rule as HeaderTitle; Subject below uses it too.
        /// </summary>
        [Editable]
        [ValidatorComposition(CompositionType.Or)]
        [NotNullValidator(Negated = true)]
        [StringLengthValidator(100)]
        public string CityDate
		{
			get
			{
				return this.cityDate;
			}
			set
			{
				this.SetAndNotify<string>(value, ref this.cityDate, "CityDate");
			}
		}

	    private string subject;

        [Editable]
        [ValidatorComposition(CompositionType.Or)]
        [NotNullValidator(Negated = true)]
        [StringLengthValidator(100)]
        public string Subject
		{
			get
			{
				return this.subject;
			}
			set
			{
				this.SetAndNotify<string>(value, ref this.subject, "Subject");
			}
		}

	    private string text;

        /// <summary>
        /// No validator is attached, so null or text of any length passes.
        /// </summary>
        [Editable]
        public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.SetAndNotify<string>(value, ref this.text, "Text");
			}
		}

	    private string voucherTemplate;

        /// <summary>
        /// Can be overwritten by the LanguageId setter while it still holds the previous language's
        /// default caption.
        /// </summary>
        [Editable]
        public string VoucherTemplate
		{
			get
			{
				return this.voucherTemplate;
			}
			set
			{
				this.SetAndNotify<string>(value, ref this.voucherTemplate, "VoucherTemplate");
			}
		}

	    /// <summary>
	    /// The three salutation parts are nullable, so null stays distinct from each enum's first
	    /// value.
	    /// </summary>
	    private FormLetterSalutation1? formLetterSalutation1;

        [Editable]
		public FormLetterSalutation1? FormLetterSalutation1
		{
			get
			{
				return this.formLetterSalutation1;
			}
			set
			{
				this.SetAndNotify<FormLetterSalutation1?>(value, ref this.formLetterSalutation1, "FormLetterSalutation1");
			}
		}

	    private FormLetterSalutation2? formLetterSalutation2;

        [Editable]
		public FormLetterSalutation2? FormLetterSalutation2
		{
			get
			{
				return this.formLetterSalutation2;
			}
			set
			{
				this.SetAndNotify<FormLetterSalutation2?>(value, ref this.formLetterSalutation2, "FormLetterSalutation2");
			}
		}

	    private FormLetterSalutation3? formLetterSalutation3;

        [Editable]
		public FormLetterSalutation3? FormLetterSalutation3
		{
			get
			{
				return this.formLetterSalutation3;
			}
			set
			{
				this.SetAndNotify<FormLetterSalutation3?>(value, ref this.formLetterSalutation3, "FormLetterSalutation3");
			}
		}

	    private bool containsBreedSize;

        [Editable]
		public bool ContainsBreedSize
		{
			get
			{
				return this.containsBreedSize;
			}
			set
			{
				this.SetAndNotify<bool>(value, ref this.containsBreedSize, "ContainsBreedSize");
			}
		}

	    private bool containsGender;

        [Editable]
		public bool ContainsGender
		{
			get
			{
				return this.containsGender;
			}
			set
			{
				this.SetAndNotify<bool>(value, ref this.containsGender, "ContainsGender");
			}
		}

	    private bool containsAgeClass;

        [Editable]
		public bool ContainsAgeClass
		{
			get
			{
				return this.containsAgeClass;
			}
			set
			{
				this.SetAndNotify<bool>(value, ref this.containsAgeClass, "ContainsAgeClass");
			}
		}

	    private bool containsCategory;

        [Editable]
		public bool ContainsCategory
		{
			get
			{
				return this.containsCategory;
			}
			set
			{
				this.SetAndNotify<bool>(value, ref this.containsCategory, "ContainsCategory");
			}
		}

	    private ObservableReferenceCollection<Voucher> vouchers;

        /// <summary>
        /// Getter only: the collection is built on first read and then kept, so callers change its
        /// contents in place.
        /// </summary>
        [Editable]
        public IReferenceCollection<Voucher> Vouchers
		{
			get
			{
				if (this.vouchers == null)
				{
					this.vouchers = new ObservableReferenceCollection<Voucher>();
				}
				return this.vouchers;
			}
		}

        public Exhibition Exhibition { get; set; }

	    /// <summary>
	    /// Runs every validator attribute declared on this instance and returns the collected
	    /// results.
	    /// </summary>
	    public ValidationResults Validate()
        {
            return Validation.Validate(this);
        }
	}
}
