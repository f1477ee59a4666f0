/*
 * Plain record linking a catalog id to an uploaded file id and its UTC upload time.
 */
using System;

namespace Wellatix.Klex.Entities.Exhibitions
{
  public class WebCatalogFile
  {
    public int Id { get; set; }
    public int CatalogId { get; set; }
    public Guid LinkedFileId { get; set; }
    public DateTime FileUploadedUtc { get; set; }
  }
}
