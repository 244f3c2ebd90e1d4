/*
 * Flag values that say whether the implicit-use mark covers the entity, its members or both.
 */
using System;

namespace QuaveRel.Mobile.Core.Annotations
{
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default equals Itself (1); WithMembers below is 1 | 2 = 3.
        /// </summary>
        Default = Itself,
        Itself = 1,

        /// <summary>
        ///     Members of entity marked with attribute are considered used.
        /// </summary>
        Members = 2,

        /// <summary>
        ///     Entity marked with attribute and all its members considered used.
        /// </summary>
        WithMembers = Itself | Members
    }
}
