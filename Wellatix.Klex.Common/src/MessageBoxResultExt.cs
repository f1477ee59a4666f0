/*
 * Names which of the five extended message box buttons was chosen.
 */
namespace Wellatix.Klex.Common
{
    public enum MessageBoxResultExt
    {
        Yes = 1,        
        YesForAll = 2,
        No = 3,        
        NoForAll = 4,        
        Cancel = 5
    }
}
