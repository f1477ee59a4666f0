using System;
using System.IO;
using System.IO.Compression;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Client.KlexWeb
{
    /// <summary>
    /// Breed pictures from the open exhibition's image bundle, a zip with one entry per breed
    /// named "{breedId}.png".
    /// </summary>
    public class BreedImageSource : IImageSource
    {
        private readonly ExhibitionStorage exhibitionStorage;

        public BreedImageSource(ExhibitionStorage exhibitionStorage)
        {
            this.exhibitionStorage = exhibitionStorage;
        }

        /// <summary>
        /// Null when the bundle or the breed's picture is missing.
        /// </summary>
        public byte[] GetBreedImage(Guid exhibitionId, Guid breedId)
        {
            var path = exhibitionStorage.CurrentImageBundlePath;
            if (!File.Exists(path))
            {
                return null;
            }

            using (var bundle = ZipFile.OpenRead(path))
            {
                var entry = bundle.GetEntry(breedId + ".png");
                if (entry == null)
                {
                    return null;
                }

                using (var picture = entry.Open())
                using (var bytes = new MemoryStream())
                {
                    picture.CopyTo(bytes);
                    return bytes.ToArray();
                }
            }
        }
    }
}
