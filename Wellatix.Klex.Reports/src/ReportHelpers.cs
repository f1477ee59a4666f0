/*
 * Two read-only value types carry report data. TableRegistration wraps one Registration and passes
 * its properties through, adding a formatted box-number string. CrossTabVoucher pairs a voucher
 * text with a column and row position.
 */
using System;
using System.Linq;
using System.Text;
using Wellatix.Klex.Entities;
using Telerik.Reporting;

namespace Wellatix.Klex.Reports {
    /// <summary>
    /// Only the reference to the wrapped Registration is stored. A default instance holds null, so
    /// every property except the constructor's work would throw.
    /// </summary>
    internal struct TableRegistration {
        private Wellatix.Klex.Entities.Registration registration;

        public TableRegistration(Wellatix.Klex.Entities.Registration registration) {
            this.registration = registration;
        }

        public Wellatix.Klex.Entities.Node Breed { get { return registration.Breed; } }
        public Wellatix.Klex.Entities.Node BreedSize { get { return registration.BreedSize; } }
        public Wellatix.Klex.Entities.Node Node { get { return registration.Node; } }
        public Wellatix.Klex.Entities.Unit Unit { get { return registration.Unit; } }
        public string BoxNumbers {
            get {
                // A single-boxed unit shows only the first box number. Otherwise a range is shown,
                // such as "12 - 15". Any missing box or number becomes "?", as in "12 - ?".
                if (registration.Unit.IsSingleBoxed) {
                    return (registration.FirstBox != null && registration.FirstBox.Number != null) ? registration.FirstBox.Number.Value.ToString() : "?";
                } else {
                    var sb = new StringBuilder();
                    sb.Append((registration.FirstBox != null && registration.FirstBox.Number != null) ? registration.FirstBox.Number.Value.ToString() : "?");
                    sb.Append(" - ");
                    sb.Append((registration.LastBox != null && registration.LastBox.Number != null) ? registration.LastBox.Number.Value.ToString() : "?");
                    return sb.ToString();
                }
            }
        }
        public bool IsMixed { get { return registration.IsMixed; } }
        public Wellatix.Klex.Entities.AgeClass AgeClass { get { return registration.AgeClass; } }
        public string AnimalGenders { get { return registration.AnimalGenders; } }
        /// <summary>
        /// Gives null instead of throwing when no category is set.
        /// </summary>
        public String Category { get { return registration.Category?.CategoryName; } }
    }
    internal struct CrossTabVoucher {
        string voucherText;
        private int column;
        private int row;

        /// <summary>
        /// The arguments come column first, then row.
        /// </summary>
        public CrossTabVoucher(string voucherText, int column, int row){
            this.voucherText = voucherText;
            this.row = row;
            this.column = column;
        }
        
        public string VoucherText { get { return voucherText; } }
        public int Row { get { return row;} }
        public int Column { get { return column;} }
    }
}
