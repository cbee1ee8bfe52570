using System;

namespace PRIROVEL.ValriLix.Domain
{
    /// <summary>
    /// To identify the ChangeLog Type
    /// </summary>
    public enum ChangeLogType
    {
        /// <summary>
        /// Members take implicit values Warning 0, Information 1, Critical 2; reordering them
        /// renumbers them.
        /// </summary>
        Warning,
        Information,
        Critical
    };
}
