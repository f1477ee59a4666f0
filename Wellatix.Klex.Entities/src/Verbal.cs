/*
 * Models a verbal rating of a standard, holding localized name captions and a numeric Value.
 * Verbals order by Value and convert implicitly to double. The name is chosen from the current
 * translator language, then from the first caption.
 */
using System;
using Wellatix.Klex.Common;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using System.Collections.Generic;
using System.Linq;

namespace Wellatix.Klex.Entities
{
	public class Verbal : EntityWithKey<Guid>, IRating, IComparable
	{
	  public Verbal()
	  {
		NameCaptions = new List<Caption>();
	  }
	  
	  #region IRating Members

	  public AnimalStandard Standard { get; set; }

	public List<Caption> NameCaptions { get; }
	  
	  public int Sort { get; set; }

	  public string Name
	  {
		get
		{
		  Caption caption =
			NameCaptions?.FirstOrDefault(c => c.LanguageId == Translator.Instance.Language.TwoLetterISOLanguageName) ??
			NameCaptions?.FirstOrDefault();

		  return caption?.Text;
		}
	  }

      #endregion

      #region IComparable Members

      /// <summary>
      /// The argument must be a Verbal: any other type throws InvalidCastException, and null fails
      /// when its Value is read.
      /// </summary>
      public int CompareTo(object obj)
      {
        Verbal v = (Verbal)obj;
        if (this.Value > v.Value)
        {
          return 1;
        }
        else if (this.Value < v.Value)
        {
          return -1;
        }
        return 0;
      }
      #endregion

      public override string ToString()
      {
        return this.Name;
      }

      #region IRating Members


      public double Value { get; set; }

      /// <summary>
      /// Lets a verbal be used directly in numeric rating arithmetic; converting a null verbal
      /// throws NullReferenceException.
      /// </summary>
      public static implicit operator double(Verbal verbal)
      {
        return verbal.Value;
      }

      #endregion
    }
}
