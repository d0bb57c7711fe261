using System;

namespace Privevex.Noah.NoahObjects4DataStandards
{
    // The coded values of the data standard. Stored as Int16 in the blob, so the underlying type
    // is short (Utils.TryParseEnum hands Enum.IsDefined a short). Zero is Unknown (Constants.UnKnown)
    // where the enum has it.
    // Members are the ones the parts name (002's test lists name the outputs and aided/unaided).

    public enum TSignalType : short { Unknown, NoSignalApplied }

    public enum TPointStatus : short { Unknown, Normal, psRegular, psNotReachable, psUnmeasurable }

    public enum TPresentType : short { NoPresentationType, NotPresentationRelated }

    public enum TAUXParm : short { Unknown, NoAuxiliaryParameter }

    public enum TSignalOutput : short
    {
        Unknown, NoSignalOutput, LeftPhone, RightPhone, LeftInsertPhone, RightInsertPhone, LeftBone, RightBone, SoundField
    }

    public enum TTransType : short { Unknown, NoTransducerType, TTRight }

    public enum TTransCalStand : short { Unknown, NoTransducerCalibrationStandard }

    public enum TdBWeighting : short { Unknown, NodBWeighting }

    public enum THICondition : short { Unknown, NoCondition, Unaided, Aided }

    public enum TSpeechThresholdType : short { Unknown, NotspeechApplicable }

    /// <summary>
    /// Flags per ear; Unknown (no flag) writes nothing.
    /// </summary>
    [Flags]
    public enum TToneAvg : short { Unknown = 0 }
}
