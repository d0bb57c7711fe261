using System.Collections.Generic;
using Privevex.Noah.NoahObjects4DataStandards;

namespace Privevex.Noah.SharedInterfaces.Objects.Account
{
    /// <summary>
    /// The kinds of measurement conditions an account keeps a default for.
    /// </summary>
    public enum ECondType
    {
        TONE,
        SPEECH
    }

    /// <summary>
    /// The data of the signed-on account: its transducer settings hold the default measurement conditions.
    /// </summary>
    public class TAccount
    {
        public TAccountTrans Trans { get; } = new TAccountTrans();
    }

    public class TAccountTrans
    {
        public TCondDefs CondDefs { get; } = new TCondDefs();
    }

    /// <summary>
    /// One stored TMeasCond per condition type, created with the "not set" defaults when first asked for.
    /// </summary>
    public class TCondDefs
    {
        private readonly Dictionary<ECondType, TMeasCond> conditions = new Dictionary<ECondType, TMeasCond>();

        public TMeasCond GetCond(ECondType type)
        {
            TMeasCond condition;
            if (!conditions.TryGetValue(type, out condition))
            {
                condition = new TMeasCond();
                conditions.Add(type, condition);
            }
            return condition;
        }
    }
}
