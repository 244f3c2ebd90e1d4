/*
 * Flag values that describe in what way a marked entity is used implicitly; being [Flags], they
 * combine bitwise.
 */
using System;

namespace QuaveRel.Mobile.Core.Annotations
{
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default is 1 | 2 | 4 = 7, so it leaves out InstantiatedNoFixedConstructorSignature (8);
        /// C# allows these members to be named before they are declared.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>
        ///     Only entity marked with attribute considered used.
        /// </summary>
        Access = 1,

        /// <summary>
        ///     Indicates implicit assignment to a member.
        /// </summary>
        Assign = 2,

        /// <summary>
        ///     Indicates implicit instantiation of a type with fixed constructor signature.
        ///     That means any unused constructor parameters won't be reported as such.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>
        ///     Indicates implicit instantiation of a type.
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8
    }
}
