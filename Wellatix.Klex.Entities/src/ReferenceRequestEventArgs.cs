/*
 * Event data naming the property whose referenced data is being requested.
 */
using System;

namespace Wellatix.Klex.Entities
{
  public class ReferenceRequestEventArgs : EventArgs
  {
    private string propertyName;
    public ReferenceRequestEventArgs(string propertyName)
    {
      this.propertyName = propertyName;
    }

    public string PropertyName
    {
      get { return this.propertyName; }
    }
  }
}
