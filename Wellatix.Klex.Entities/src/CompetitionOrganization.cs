using System;

namespace Wellatix.Klex.Entities
{
    public class CompetitionOrganization : EntityWithKey<Guid>
    {
        public Competition Competition { get; set; }

        public Organization Organization { get; set; }

        private ObservableReferenceCollection<Node> breeds;
        public IReferenceCollection<Node> Breeds
        {
            // Breeds are only loaded for an OrganizationCompetition; for any other competition
            // this returns null.
            get
            {
                if (Competition is OrganizationCompetition && breeds == null)
                {
                    // Note: a CompetitionOrganization instance will only be constructed once per Organization and Competition relation, so we can lazily load the breeds that are linked to this relation.
                    breeds = new ObservableReferenceCollection<Node>();
                    // Passing Breeds re-enters this getter, which now returns the newly created
                    // field, so the handler fills that collection. AcceptChanges then marks the
                    // loaded breeds as unchanged.
                    CollectionReferenceRequestEventArgs<Node> args = new CollectionReferenceRequestEventArgs<Node>("Breeds", Breeds);
                    OnReferenceRequest(args);
                    breeds.AcceptChanges();
                }

                return breeds;
            }
        }

        public event EventHandler<ReferenceRequestEventArgs> ReferenceRequest;
        protected virtual void OnReferenceRequest(ReferenceRequestEventArgs e)
        {
            ReferenceRequest?.Invoke(this, e);
        }
    }
}
