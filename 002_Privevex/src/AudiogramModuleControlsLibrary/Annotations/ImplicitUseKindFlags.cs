using System;


namespace AudiogramModuleControlsLibrary.Annotations {
    /// <summary>
    ///   Specifies in which way a symbol that is marked as implicitly used is considered to be used.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags {
        /// <summary>
        /// Default combines access, assignment and parameterless instantiation, so a symbol marked
        /// with no explicit kind counts as used in all three ways (1 | 2 | 4 = 7).
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        /// <summary>Indicates implicit access.</summary>
        Access = 1,
        /// <summary>Indicates implicit assignment.</summary>
        Assign = 2,

        /// <summary>
        ///   Indicates implicit instantiation.
        ///   Use fixed constructor signature (no parameters).
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>
        ///   Indicates implicit instantiation.
        ///   Use this flag when DI container will resolve constructor dependencies.
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8
    }
}
