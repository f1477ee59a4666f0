/*
 * Plain data holder for a publication record: an integer id, a timestamp, an integer file id and a
 * Guid, with no validation or change notification.
 */
using System;

namespace Wellatix.Klex.Entities.Exhibitions
{
    public class Publication
    {
        private int id;
        /// <summary>
        /// Nothing here enforces DateTimeKind.Utc; callers must supply UTC values.
        /// </summary>
        private DateTime publicationUtc;
        private int webCatalogFileId;
        private Guid webPublicationId;

        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public DateTime PublicationUtc
        {
            get { return this.publicationUtc; }
            set { this.publicationUtc = value; }
        }

        public int WebCatalogFileId
        {
            get { return this.webCatalogFileId; }
            set { this.webCatalogFileId = value; }
        }

        public Guid WebPublicationId
        {
            get { return this.webPublicationId; }
            set { this.webPublicationId = value; }
        }
    }
}
