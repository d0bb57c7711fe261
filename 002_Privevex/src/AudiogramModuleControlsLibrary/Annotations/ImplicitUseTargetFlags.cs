using System;


namespace AudiogramModuleControlsLibrary.Annotations {
    /// <summary>
    ///   <para>
    ///     Specify what is considered to be used implicitly when a symbol is marked as implicitly used.
    ///   </para>
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags {
        /// <summary>
        /// Default covers only the marked symbol itself; use WithMembers (1 | 2 = 3) to also cover
        /// its members.
        /// </summary>
        Default = Itself,
        /// <summary>Only entity marked with attribute considered used.</summary>
        Itself = 1,
        /// <summary>Members of entity marked with attribute are considered used.</summary>
        Members = 2,
        /// <summary>Entity marked with attribute and all its members considered used.</summary>
        WithMembers = Itself | Members
    }
}
