/*
 * Pairs male and female counts; ToString joins them with a dot, so 2 and 3 give "2.3".
 */
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Wellatix.Klex.Entities
{
  public class UnitCode
  {
    public int MaleCount { get; set; }
    public int FemaleCount { get; set; }

    public override string ToString()
    {
      return string.Format("{0}.{1}", this.MaleCount, this.FemaleCount);
    }

  }
}
