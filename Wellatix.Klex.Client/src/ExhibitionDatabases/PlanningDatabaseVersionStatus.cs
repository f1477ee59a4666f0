namespace Wellatix.Klex.Client.ExhibitionDatabases
{
    /**
     * States of a planning database file
     */ 
    internal enum PlanningDatabaseVersionStatus
    {
        /**
         * The database version does match.
         */
        Matching,

        /**
         * Database version is too old, database file must be replaced by 
         * a downloaded one.
         */
        DatabaseTooOld,

        /**
         * Database version is too new, user needs to update the application to open the exhibition.
         */
        DatabaseTooNew
    }
}
