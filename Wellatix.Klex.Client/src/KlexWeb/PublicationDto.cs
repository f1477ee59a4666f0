using System;

namespace Wellatix.Klex.Client.KlexWeb
{
    /// <summary>
    /// A publication of an uploaded catalog file to its recipients.
    /// </summary>
    public class PublicationDto
    {
        public Guid FileId { get; set; }

        public Recipient[] Recipients { get; set; }

        public string ExhibitionName { get; set; }

        public Guid ExhibitionId { get; set; }
    }
}
