/*
 * Supplies a breed's image bytes for a given exhibition.
 */
using System;

namespace Wellatix.Klex.Common
{
  public interface IImageSource
  {
    byte[] GetBreedImage(Guid exhibitionId, Guid breedId);
  }
}
