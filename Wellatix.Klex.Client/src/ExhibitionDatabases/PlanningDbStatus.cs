namespace Wellatix.Klex.Client.ExhibitionDatabases
{
    /**
     * States of replacing an existing or downloading a new planning database file 
     */ 
    public enum PlanningDbStatus
    {
        /**
         * A planning database file was downloaded or refreshed with a new one
         * and replaced the old one.
         */
        Usable,

        /**
         * An update of the application must be performed.
         */
        NotUsable,

        /**
         * Operation was cancelled.
         */
        Cancelled
    }   
}
