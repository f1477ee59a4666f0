/*
 * Simple keyed entity holding an organization's optional number, code and name.
 */
using System;

namespace Wellatix.Klex.Entities
{
  public class Organization : EntityWithKey<Guid>
  {
	  public int? Number { get; set; }

	  public string Code { get; set; }

	  public string Name { get; set; }
  }
}
