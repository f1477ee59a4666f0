/*
 * Rating value that compares by Value and converts implicitly to and from double.
 */
using System;

namespace Wellatix.Klex.Entities
{
	public struct NumericRating : IRating
	{
		/// <summary>
		/// Uses format "F1", so 8.46 prints as "8.5". Implicit conversion from double goes through
		/// this constructor.
		/// </summary>
		public NumericRating(double value)
			: this(value, "F1")
		{
		}

		public NumericRating(double value, string outputFormat)
		{
			this.outputFormat = outputFormat;
			this.Value = value;
		}

		private readonly string outputFormat;

		public double Value { get; private set; }

		/// <summary>
		/// A null argument ranks this rating higher, returning 1. An argument that is not an
		/// IRating throws InvalidCastException.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj == null)
			{
				return 1;
			}

			var other = (IRating)obj;
			return this.Value.CompareTo(other.Value);
		}

		public static implicit operator double(NumericRating rating)
		{
			return rating.Value;
		}

		public static implicit operator NumericRating(double value)
		{
			return new NumericRating(value);
		}

		/// <summary>
		/// default(NumericRating) has a null format, which formats Value with the general "G"
		/// format.
		/// </summary>
		public override string ToString()
		{
			return this.Value.ToString(this.outputFormat);
		}
	}
}
