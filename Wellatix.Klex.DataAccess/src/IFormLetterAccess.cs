/*
 * Declares form letter persistence: filling a caller-supplied list for an exhibition, saving one
 * letter, and deleting one letter.
 */
using System.Collections.Generic;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.DataAccess
{
    public interface IFormLetterAccess
    {
        void FillFormLettersByExhibition(IList<FormLetter> list, Exhibition exhibition);
        void Save(FormLetter formLetter);
        void Delete(FormLetter formLetter);
    }
}
