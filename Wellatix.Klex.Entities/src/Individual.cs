using System;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Entities
{
    /// <summary>
    /// A person, member of one or more organizations, whose organizations are loaded lazily.
    /// </summary>
    public class Individual : EntityWithKey<Guid>
    {
        /// <summary>
        /// Age up to which, counted by year of birth, a breeder is a young breeder.
        /// </summary>
        private const int YoungBreederMaxAge = 25;

        private ObservableReferenceCollection<Organization> organizations;

        public event EventHandler<ReferenceRequestEventArgs> ReferenceRequest;

        protected void OnReferenceRequest(ReferenceRequestEventArgs e)
        {
            ReferenceRequest?.Invoke(this, e);
        }

        public string LanguageId { get; set; }

        public int? MemberNumber { get; set; }

        public string RingNumber { get; set; }

        public string Salutation { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string ZipCode { get; set; }

        public string City { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }

        public int? YearOfBirth { get; set; }

        public IReferenceCollection<Organization> Organizations
        {
            get
            {
                if (this.organizations == null)
                {
                    this.organizations = new ObservableReferenceCollection<Organization>();
                    this.OnReferenceRequest(new CollectionReferenceRequestEventArgs<Organization>("Organizations", this.organizations));
                    this.organizations.AcceptChanges();
                }
                return this.organizations;
            }
        }

        public string FullName
        {
            get { return new[] { this.FirstName, this.LastName }.JoinNonNullOrEmpty(" "); }
        }

        /// <summary>
        /// Last name first, as lists sort by it.
        /// </summary>
        public string FullNameReversed
        {
            get { return new[] { this.LastName, this.FirstName }.JoinNonNullOrEmpty(" "); }
        }

        public string ZipCodeCity
        {
            get { return new[] { this.ZipCode, this.City }.JoinNonNullOrEmpty(" "); }
        }

        /// <summary>
        /// The postal address, a line each: salutation, name, address lines, zip code and city.
        /// </summary>
        public string FullAddress
        {
            get { return new[] { this.Salutation, this.FullName, this.Address1, this.Address2, this.ZipCodeCity }.JoinNonNullOrEmpty(Environment.NewLine); }
        }

        public bool IsYoungBreeder
        {
            get { return this.WasYoungBreaderAt(DateTime.Today); }
        }

        /// <summary>
        /// Without a year of birth nobody is a young breeder.
        /// </summary>
        public bool WasYoungBreaderAt(DateTime date)
        {
            return this.YearOfBirth.HasValue && date.Year - this.YearOfBirth.Value <= YoungBreederMaxAge;
        }
    }
}
