/*
 * Registers the data type and format pairs this converter handles, and routes each conversion
 * request to the converter class for its data type. The install attributes declare the pairs.
 * ConvertData dispatches on data type alone and passes the format pair and payload through
 * unchanged, so the target class must pick a direction or reject it.
 */
using System;
using NoahDataInterfaces;

namespace Privevex.Noah.ActionConverters
{
    // Each attribute registers one data type with a source and a target format. Type 1 appears
    // only as 500 to 502 and 502 to 500, the two directions Audiogram.ConvertData implements.
    // Types 129 to 133 only pair 100 with 500, 3 and 4 also use 200 and 501, 5 and 6 also use 200,
    // and 15 and 16 also use 501. Every data type listed here has a matching case in ConvertData.
    [NoahActionConverterInstall(new short[] { 16 }, 100, 500, false)]
    [NoahActionConverterInstall(new short[] { 15 }, 501, 500, false)]
    [NoahActionConverterInstall(new short[] { 6 }, 200, 100, false)]
    [NoahActionConverterInstall(new short[] { 15 }, 500, 501, false)]
    [NoahActionConverterInstall(new short[] { 15 }, 500, 100, false)]
    [NoahActionConverterInstall(new short[] { 6 }, 500, 200, false)]
    [NoahActionConverterInstall(new short[] { 6 }, 200, 500, false)]
    [NoahActionConverterInstall(new short[] { 6 }, 100, 500, false)]
    [NoahActionConverterInstall(new short[] { 6 }, 100, 200, false)]
    [NoahActionConverterInstall(new short[] { 5 }, 500, 200, false)]
    [NoahActionConverterInstall(new short[] { 6 }, 500, 100, false)]
    [NoahActionConverterInstall(new short[] { 5 }, 200, 100, false)]
    [NoahActionConverterInstall(new short[] { 5 }, 200, 500, false)]
    [NoahActionConverterInstall(new short[] { 131 }, 500, 100, false)]
    [NoahActionConverterInstall(new short[] { 131 }, 100, 500, false)]
    [NoahActionConverterInstall(new short[] { 133 }, 500, 100, false)]
    [NoahActionConverterInstall(new short[] { 133 }, 100, 500, false)]
    [NoahActionConverterInstall(new short[] { 132 }, 500, 100, false)]
    [NoahActionConverterInstall(new short[] { 132 }, 100, 500, false)]
    [NoahActionConverterInstall(new short[] { 130 }, 500, 100, false)]
    [NoahActionConverterInstall(new short[] { 16 }, 500, 501, false)]
    [NoahActionConverterInstall(new short[] { 16 }, 501, 500, false)]
    [NoahActionConverterInstall(new short[] { 16 }, 500, 100, false)]
    [NoahActionConverterInstall(new short[] { 130 }, 100, 500, false)]
    [NoahActionConverterInstall(new short[] { 129 }, 500, 100, false)]
    [NoahActionConverterInstall(new short[] { 129 }, 100, 500, false)]
    [NoahActionConverterInstall(new short[] { 5 }, 500, 100, false)]
    [NoahActionConverterInstall(new short[] { 3 }, 200, 100, false)]
    [NoahActionConverterInstall(new short[] { 3 }, 200, 500, false)]
    [NoahActionConverterInstall(new short[] { 3 }, 500, 200, false)]
    [NoahActionConverterInstall(new short[] { 3 }, 501, 500, false)]
    [NoahActionConverterInstall(new short[] { 3 }, 500, 501, false)]
    [NoahActionConverterInstall(new short[] { 3 }, 500, 100, false)]
    [NoahActionConverterInstall(new short[] { 1 }, 500, 502, false)]
    [NoahActionConverterInstall(new short[] { 15 }, 100, 500, false)]
    [NoahActionConverterInstall(new short[] { 1 }, 502, 500, false)]
    [NoahActionConverterInstall(new short[] { 3 }, 100, 500, false)]
    [NoahActionConverterInstall(new short[] { 3 }, 100, 200, false)]
    [NoahActionConverterInstall(new short[] { 4 }, 500, 501, false)]
    [NoahActionConverterInstall(new short[] { 4 }, 500, 200, false)]
    [NoahActionConverterInstall(new short[] { 4 }, 501, 500, false)]
    [NoahActionConverterInstall(new short[] { 5 }, 100, 500, false)]
    [NoahActionConverterInstall(new short[] { 5 }, 100, 200, false)]
    [NoahActionConverterInstall(new short[] { 4 }, 200, 100, false)]
    [NoahActionConverterInstall(new short[] { 4 }, 100, 500, false)]
    [NoahActionConverterInstall(new short[] { 4 }, 100, 200, false)]
    [NoahActionConverterInstall(new short[] { 4 }, 200, 500, false)]
    [NoahActionConverterInstall(new short[] { 4 }, 500, 100, false)]
    public class ConvertAction : IConvert
    {
        // The same dataType is forwarded, so each target can check it again, as Audiogram does by
        // throwing for anything but 1.
        public byte[] ConvertData(short dataType, short fromFormat, short toFormat, byte[] publicData)
        {
            // Paired cases share one converter class, for example 3 and 4 both go to RemHit.Rem;
            // that class decides whether a format pair is supported.
            switch (dataType)
            {
                case 1:
                    return Audiogram.ConvertData(dataType, fromFormat, toFormat, publicData);
                case 3:
                case 4:
                    return RemHit.Rem.ConvertData(dataType, fromFormat, toFormat, publicData);
                case 5:
                case 6:
                    return RemHit.Hit.ConvertData(dataType, fromFormat, toFormat, publicData);
                case 15:
                case 16:
                    return Impedance.Impedance.ConvertData(dataType, fromFormat, toFormat, publicData);
                case 129:
                case 130:
                    return HearInstSelect.HearInstSelect.ConvertData(dataType, fromFormat, toFormat, publicData);
                case 131:
                case 132:
                    return HearInstFit.HearInstFit.ConvertData(dataType, fromFormat, toFormat, publicData);
                case 133:
                    return RemoteControlSelect.RemoteControlSelect.ConvertData(dataType, fromFormat, toFormat, publicData);
                // An unregistered data type throws ArgumentOutOfRangeException instead of
                // returning null.
                default:
                    throw new ArgumentOutOfRangeException(string.Format("Wrong dataType format: {0}", dataType));
            }
        }
    }
}
