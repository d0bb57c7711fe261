using System;
using log4net;
using Privevex.Noah.CommonControls;
using Privevex.Noah.NoahObjects4DataStandards;
using Privevex.Noah.SharedInterfaces.Objects.Account;

namespace Privevex.Noah.AudiogramModule.Access
{
    /// <summary>
    /// Hands out the module's one access controller.
    /// </summary>
    public static class AccessControllerFactory
    {
        public static AccessController AccessController { get; } = new AccessController();
    }

    /// <summary>
    /// The access layer of the module: the account data and the transducer access that reads and stores its
    /// default measurement conditions.
    /// </summary>
    public class AccessController
    {
        public AccessController()
        {
            Trans = new TransAccess(this);
        }

        public TAccount ActualAccountData { get; } = new TAccount();

        public TransAccess Trans { get; }
    }

    public class TransAccess
    {
        private readonly AccessController controller;

        internal TransAccess(AccessController controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// A copy of the account's default conditions of that type, so changes to it stay out of the default.
        /// </summary>
        public TMeasCond GetCurTMeasCondFromDefault(ECondType type)
        {
            TMeasCond current = new TMeasCond();
            current.Assign(controller.ActualAccountData.Trans.CondDefs.GetCond(type));
            return current;
        }

        public void SetTMeasCondAsDefault(TMeasCond condition, ECondType type)
        {
            controller.ActualAccountData.Trans.CondDefs.GetCond(type).Assign(condition);
        }
    }

    /// <summary>
    /// Whether a complex test type is a tone or a speech test.
    /// </summary>
    public enum EComplexTestType
    {
        NONE,
        TONE,
        SPEECH
    }

    public static class ComplexTestTypeExtensions
    {
        public static EComplexTestType ToEnum(this ComplexTestType self)
        {
            if (self == ComplexTestType.None)
                return EComplexTestType.NONE;
            return self.ToString().StartsWith("Speech_") ? EComplexTestType.SPEECH : EComplexTestType.TONE;
        }

        public static string GetDisplayTranslation(this ComplexTestType self)
        {
            switch (self.ToEnum())
            {
                case EComplexTestType.TONE:
                    return "Tone Test";
                case EComplexTestType.SPEECH:
                    return "Speech Test";
                default:
                    return string.Empty;
            }
        }
    }

    public static class ExceptionExtensions
    {
        /// <summary>
        /// Type, message and stack of the exception and of its inner exceptions.
        /// </summary>
        public static string ToFormattedString(this Exception exception)
        {
            return exception.ToString();
        }
    }

    /// <summary>
    /// The log the access layer's callers write to.
    /// </summary>
    public static class MostRecentLogger
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(MostRecentLogger));

        public static void Error(string message)
        {
            log.Error(message);
        }
    }
}
