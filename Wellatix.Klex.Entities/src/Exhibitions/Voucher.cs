/*
 * Voucher entity with a back reference to its FormLetter, a count, a validated object name and an
 * order type. The FormLetter setter assigns plainly, while the other setters go through
 * SetAndNotify.
 */
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Wellatix.Klex.Entities.Exhibitions
{
	public class Voucher : EntityWithKey<int>
	{
        private FormLetter formLetter;
        public FormLetter FormLetter
        {
            get { return formLetter; }
            set { formLetter = value; }
        }

	    private int count;

        /// <summary>
        /// No validator limits Count, so zero or negative values pass.
        /// </summary>
        [Editable]
        public int Count
		{
			get
			{
				return this.count;
			}
			set
			{
				this.SetAndNotify<int>(value, ref this.count, "Count");
			}
		}

	    private string objectName;

        /// <summary>
        /// Validation rejects null and names longer than 50 characters; an empty string passes both
        /// checks.
        /// </summary>
        [Editable]
        [NotNullValidator]
        [StringLengthValidator(50)]
        public string ObjectName
		{
			get
			{
				return this.objectName;
			}
			set
			{
				this.SetAndNotify<string>(value, ref this.objectName, "ObjectName");
			}
		}

	    private VoucherOrderType voucherOrderType;

        [Editable]
		public VoucherOrderType VoucherOrderType
		{
			get
			{
				return this.voucherOrderType;
			}
			set
			{
				this.SetAndNotify<VoucherOrderType>(value, ref this.voucherOrderType, "VoucherOrderType");
			}
		}
	}
}
