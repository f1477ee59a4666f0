/*
 * Label entity holding an editable, change-notified format and a rows collection that is created
 * once.
 */
namespace Wellatix.Klex.Entities
{
	public class Label : Entity
	{
		private readonly ObservableReferenceCollection<LabelRow> rows;
		private LabelFormat format;
		private bool isNew;

		public Label()
		{
			this.rows = new ObservableReferenceCollection<LabelRow>();
		}

		[Editable]
		public LabelFormat Format
		{
			get
			{
				return this.format;
			}

			set
			{
				this.SetAndNotify(value, ref this.format, "Format");
			}
		}

		public IReferenceCollection<LabelRow> Rows
		{
			get
			{
				return this.rows;
			}
		}

		/// <summary>
		/// IsNew reflects only what SetIsNew last stored and is false until SetIsNew(true) is
		/// called.
		/// </summary>
		public override bool IsNew
		{
			get
			{
				return this.isNew;
			}
		}

		public void SetIsNew(bool value)
		{
			this.isNew = value;
		}
	}

}
