/*
 * Maps exhibitions to folders on disk. The layout is LocalApplicationData, then Klexpo, then
 * Exhibitions, then the exhibition id, then a four-digit copy number. Each copy folder holds the
 * planning database, the rating database and an image bundle zip. Static helpers build these paths
 * for any directory. The instance holds the directory of the current exhibition and derives the
 * current file paths from it.
 */
using Wellatix.Klex.Client.ExhibitionDatabases;
using Wellatix.Klex.Client.KlexWeb;
using System;
using System.IO;
using System.Linq;

namespace Wellatix.Klex.Client
{
    public class ExhibitionStorage
    {
        private const string PlanningDbFile = "planning.sqlite";
        private const string RatingDbFile = "rating.sqlite";
        private const string ImageBundleZipFile = "imageBundle.zip";

        public string ExhibitionDirectory { get; set; }

        /// <summary>
        /// Computed on each read from ExhibitionDirectory. Path.Combine throws if
        /// ExhibitionDirectory is still null.
        /// </summary>
        public string CurrentPlanningDbPath { get { return PlanningDbPath(this.ExhibitionDirectory); } }
        public string CurrentRatingDbPath { get { return RatingDbPath(this.ExhibitionDirectory); } }
        public string CurrentImageBundlePath { get { return ImageBundlePath(this.ExhibitionDirectory); } }

        private static string RootFolder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Klexpo", "Exhibitions");
            }
        }

        private static string ExhibitionRootFolder(Guid exhibitionId)
        {
            return Path.Combine(ExhibitionStorage.RootFolder, exhibitionId.ToString());
        }

        private static string NumberedExhibitionFolder(Guid exhibitionId, int index)
        {
            // The index is padded to four digits, so 7 becomes "0007"; longer numbers are left
            // unpadded.
            return Path.Combine(ExhibitionStorage.RootFolder, exhibitionId.ToString(), index.ToString().PadLeft(4,'0'));
        }

        public static string NewExhibitionDirectory(Guid exhibitionId)
        {
            int num;
            try
            {
                var existingDirectories = Directory.GetDirectories(ExhibitionRootFolder(exhibitionId));
                // Folder names are parsed as integers after trimming leading zeros. With "0001"
                // and "0003" present the maximum is 3, so the new folder is "0004".
                num = existingDirectories.Length != 0 ? existingDirectories.Select(d => int.Parse(Path.GetFileName(d).TrimStart('0'))).Max() : 0;
            }
            catch (DirectoryNotFoundException)
            {
                // No folder for this id yet, so the first copy is numbered 1.
                num = 0;
            }

            num++;

            var path = NumberedExhibitionFolder(exhibitionId, num);
            // CreateDirectory also creates the root and id folders when they are missing.
            Directory.CreateDirectory(path);
            return path;
        }

        public static string FindPlanningDatabasePath(string containingDirectory)
        {
            // Builds the same path as PlanningDbPath and does not check that the file exists.
            return Path.Combine(containingDirectory, PlanningDbFile);
        }

        public static string PlanningDbPath(string exhibitionDirectory)
        {
            return Path.Combine(exhibitionDirectory, PlanningDbFile);
        }

        public static string RatingDbPath(string exhibitionDirectory)
        {
            return Path.Combine(exhibitionDirectory, RatingDbFile);
        }

        public static string ImageBundlePath(string exhibitionDirectory)
        {
            return Path.Combine(exhibitionDirectory, ImageBundleZipFile);
        }
    }
}
