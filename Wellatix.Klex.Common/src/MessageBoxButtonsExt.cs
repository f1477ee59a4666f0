/*
 * Lists the button sets an extended message box can show, combining Yes, No, their for-all
 * variants and Cancel.
 */
namespace Wellatix.Klex.Common
{
      public enum MessageBoxButtonsExt
    {
        Yes = 1,
        YesNo = 2,
        YesNoCancel = 3,
        YesYesForAllNo = 4,
        YesYesForAllNoCancel = 5,
        YesNoNoForAll = 6,
        YesNoNoForAllCancel = 7,
        YesYesForAllNoNoForAll = 8,
        YesYesForAllNoNoForAllCancel = 9
    }
}
