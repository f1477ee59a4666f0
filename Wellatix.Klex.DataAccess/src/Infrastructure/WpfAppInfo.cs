/*
 * Settable holder for a minimum required WPF app Version and a version date kept as a string.
 */
using System;

namespace Wellatix.Klex.DataAccess.Infrastructure
{
    public class WpfAppInfo
    {
        public Version MinRequiredWpfAppVersion { get; set; }
        public string VersionDate { get; set; }
    }
}
