// The converters' interface: a converter class implements IConvert and carries one NoahActionConverterInstall
// attribute per data type and format pair it converts; the host (004 ActionConverterHost) finds both by reflection.
using System;

namespace NoahDataInterfaces
{
    public interface IConvert
    {
        byte[] ConvertData(short dataType, short fromFormat, short toFormat, byte[] data);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class NoahActionConverterInstallAttribute : Attribute
    {
        public NoahActionConverterInstallAttribute(short[] dataTypes, short fromFormat, short toFormat, bool validate)
        {
            DataTypes = dataTypes;
            FromFormat = fromFormat;
            ToFormat = toFormat;
            Validate = validate;
        }

        public short[] DataTypes { get; }

        public short FromFormat { get; }

        public short ToFormat { get; }

        public bool Validate { get; }
    }
}
