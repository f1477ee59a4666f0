using System;

namespace Wellatix.Klex.Entities
{
    /// <summary>
    /// Marks the properties whose state Entity.Backup saves and Entity.Restore puts back.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class EditableAttribute : Attribute
    {
    }
}
